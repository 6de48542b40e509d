/*
 * Dialog for a gage linearity and bias study. It reads part-number, reference-value and
 * measurement columns from the sheet and sends them to the engine. It then renders a linearity
 * table, a bias table and a conclusion into an HTML report file, builds a chart window and
 * registers both with the main window under one new id. Picking a list item fills the column box
 * that last had focus. Validation or engine errors show the alert and keep the dialog open.
 */
using CommonQILibrary.Models;
using Newtonsoft.Json;
using NLog;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace QI4A
{
    /// <summary>
    /// GageLinearityAndBiasWindow.xaml에 대한 상호 작용 논리 (측정시스템 선형성 및 편의)
    /// </summary>
    public partial class GageLinearityAndBiasWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Single() throws unless exactly one MainWindow is open.
        /// </summary>
        private readonly MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// configOptionsElement is the shared config object. The study variation written on OK and
        /// any option changes persist into it.
        /// </summary>
        public GageLinearityAndBias configOptionsElement { get; set; } = ProjectManager.Config.Qda.GageLinearityAndBias;

        private List<SheetManager.ColumnItemForList> listItemContainer = new List<SheetManager.ColumnItemForList>();
        private TextBox lastFocusedTextBox;

        public GageLinearityAndBiasWindow()
        {
            InitializeComponent();

            titleTextBlock.Text = "측정시스템 선형성 및 편의";
            studyVariationTextBox.Text = configOptionsElement.StudyVariation.Value;
            // The part-number box is the default target until another column box gains focus.
            lastFocusedTextBox = partnumbersTextBox;

            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                // This overload fills the list box itself and returns the column count. With zero
                // columns only Select is disabled.
                if (SheetManager.readColumnItemForLists(ref listItemContainer, itemListBox) == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    selectButton.IsEnabled = false;
                }
            }));
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            var samples = new List<string>();
            var references = new List<string>();
            var measures = new List<string>();

            // Loads the current sheet's valid contents before the three columns are read.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, partnumbersTextBox.Text), ref samples);
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, referenceValuesTextBox.Text), ref references);
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, measurementDataTextBox.Text), ref measures);

            // All three columns must have the same, non-zero length. References and measures must
            // be numeric; part numbers are not checked for numbers.
            if (measures.Count == 0 || samples.Count != measures.Count || references.Count != measures.Count
                || !SheetManager.checkDoubleValidation(references) || !SheetManager.checkDoubleValidation(measures))
            {
                alertTextBlockState(true, "입력된 시트의 데이터가 올바르지 않습니다.");
                return;
            }
            // A study variation that is not a number stops the run. The helper marks the box and
            // adds its tooltip.
            if (!TextboxTool.checkDoubleAndAddTooltip(studyVariationTextBox))
            {
                return;
            }
            configOptionsElement.StudyVariation.Value = studyVariationTextBox.Text;

            var input = new GageVariationLinearityInput
            {
                GageVariationMode = (int)QI_GAGEVARIATION_MODE.QI_GAGEVARIATION_LINEARITY,
                Samples = samples,
                References = references,
                Measures = measures,
                StudyVariation = configOptionsElement.StudyVariation.Value,
                ConfidenceLevel = configOptionsElement.ConfidenceLevel.Value,
                StandardDeviationEstimateMode = Convert.ToInt32(configOptionsElement.EstimatingRepeatabilityMode.Value)
            };

            try
            {
                // .Result blocks the UI thread until the engine replies.
                GageVariationLinearityOutput ret = mainWindow.WebClient.GageVariationLinearityAsync(input).Result;
                if (ret.Code != Constant.QI_SUCCESS)
                {
                    log.Error(ret.Message);
                    alertTextBlockState(true, ret.Message);
                    return;
                }

                var linearity = ret.Contents.GageLinearity;
                string columnName = measurementDataTextBox.Text;
                string title = columnName + " 선형성 및 편의";

                // The table has five column headers and two row headers, so the eight cells fill
                // two rows of four: constant, then slope.
                var linearityTable = HTMLManager.createIncludeThTableHTML(
                    new List<string> { "예측 변수", "계수", "SE 계수", "T", "P" },
                    new List<string> { "상수", "기울기" },
                    new List<string> { linearity.Constant.Value, linearity.Constant.SE, linearity.Constant.T, linearity.Constant.P,
                                       linearity.Slope.Value, linearity.Slope.SE, linearity.Slope.T, linearity.Slope.P },
                    "측정시스템 선형성", null,
                    new List<string> { $"S = {linearity.StandardDeviation}, R-Sq = {linearity.RSquare}, 선형성 = {linearity.Linearity}, %선형성 = {linearity.LinearityPercentage}" });

                var biasTh = new List<string>();
                var biasTd = new List<string>();
                // Each bias entry adds one row header, its reference, and four cells in header
                // order, so the row count follows the engine's bias list.
                foreach (var bias in ret.Contents.GageBias)
                {
                    biasTh.Add(bias.Reference);
                    biasTd.AddRange(new[] { bias.Bias, bias.BiasPercentage, bias.T, bias.P });
                }
                var biasTable = HTMLManager.createIncludeThTableHTML(
                    new List<string> { "기준값", "편의", "%편의", "T", "P" }, biasTh, biasTd, "측정시스템 편의");

                string conclusion = "선형성의 기울기 유의확률(P)은 " + linearity.Slope.P + "으로 ";
                // The slope P is compared with 1 minus the confidence level. At 0.95 the threshold
                // is 0.05, so P = 0.01 reports linearity and P = 0.20 does not. A P that does not
                // parse counts as not significant.
                conclusion += double.TryParse(linearity.Slope.P, out double slopeP) && slopeP < 1 - Convert.ToDouble(configOptionsElement.ConfidenceLevel.Value)
                    ? "측정 범위에 따라 편의가 달라지므로(선형성 있음) 개선이 필요하다." : "측정 범위에 따른 편의의 변화(선형성)는 유의하지 않다.";

                // Regex.Replace substitutes every match of the placeholder pattern. The three
                // calls run in this order: linearity table, bias table, conclusion.
                string html = Regex.Replace(HTMLManager.GetHtmlForResultTable(), "@{title}", title);
                html = Regex.Replace(html, "<div id=\"next\"></div>", linearityTable.ToString());
                html = Regex.Replace(html, "<div id=\"next\"></div>", biasTable.ToString());
                html = Regex.Replace(html, "<div id=\"next\"></div>", HTMLManager.createResultsTableHTML(conclusion, 20));

                // One id names the report file and the engine result, linking the saved HTML to
                // its entry.
                int id = ProjectManager.GetNewId();
                var engineFunctionType = EngineFunctionType.GageVariationBias;
                string path = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_RESULT);
                File.WriteAllText(path, html);

                // The chart params keep the validated references, measures and the config. They
                // are serialized as the result's JSON so the chart can be rebuilt from the stored
                // entry.
                var chartParams = new GageLinearityAndBiasChartParams(ret.Contents, configOptionsElement, references, measures, columnName);
                var chartWindow = new GageLinearityAndBiasChartWindow(chartParams);

                var result = new EngineResult
                {
                    Id = id,
                    EngineFunctionType = engineFunctionType,
                    ReportFilePaths = new List<string> { path },
                    Title = title,
                    JsonKey = chartParams.GetType().Name,
                    JsonString = JsonConvert.SerializeObject(chartParams)
                };
                mainWindow.EngineResultAdd(result, chartWindow);
                ResponseManager.SetStateTextAsync(title + "를 표시합니다.", StateTextType.NORMAL);
            }
            catch (QdaEngineException qdaex)
            {
                log.Error(qdaex);
                ResponseManager.popUpErrorUserMessageBox(qdaex.Message);
                return;
            }
            // The dialog closes only after the result is registered. Engine failures return
            // earlier and leave it open.
            Close();
        }

        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Hidden keeps the alert's layout space, so the dialog does not change size when a
            // message appears.
            alertTextBlock.Visibility = isVisible ? Visibility.Visible : Visibility.Hidden;
            alertTextBlock.Text = isVisible ? message : string.Empty;
        }

        private void addColumn()
        {
            // A null return means no list item is selected; the target box is then left unchanged.
            string text = SheetManager.getSelectedColumnText(itemListBox, listItemContainer);
            if (text == null)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }
            lastFocusedTextBox.Text = text;
            alertTextBlockState(false);
        }

        private void selectButton_Click(object sender, RoutedEventArgs e) => addColumn();

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e) => addColumn();

        private void columnTextBox_GotFocus(object sender, RoutedEventArgs e) => lastFocusedTextBox = sender as TextBox;

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            new GageLinearityAndBiasOptionsWindow(this).ShowDialog();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e) => Close();

        private void xButton_Click(object sender, RoutedEventArgs e) => Close();

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }
    }
}
