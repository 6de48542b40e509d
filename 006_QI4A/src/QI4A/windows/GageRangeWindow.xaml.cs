/*
 * Dialog for a gage R&R study by the range method. It reads two measurement columns, checks them
 * and the tolerance and study-variation settings, and sends them to the engine. It then writes a
 * one-table HTML report with a pass/fail conclusion and registers it with the main window as a
 * report-only result, with no chart. Picking a list item fills the column box that last had focus.
 * Errors show the alert and keep the dialog open.
 */
using CommonQILibrary.Models;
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
    /// GageRangeWindow.xaml에 대한 상호 작용 논리 (측정시스템 범위법)
    /// </summary>
    public partial class GageRangeWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Single() throws unless exactly one MainWindow is open.
        /// </summary>
        private readonly MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        public GageRange configOptionsElement { get; set; } = ProjectManager.Config.Qda.GageRange;

        private List<SheetManager.ColumnItemForList> listItemContainer = new List<SheetManager.ColumnItemForList>();
        private TextBox lastFocusedTextBox;

        public GageRangeWindow()
        {
            InitializeComponent();

            titleTextBlock.Text = "측정시스템 범위법";
            toleranceTextBox.Text = configOptionsElement.Tolerance.Value;
            studyVariationTextBox.Text = configOptionsElement.StudyVariation.Value;
            // The first measurement box is the default target until another column box gains
            // focus.
            lastFocusedTextBox = measurement1TextBox;

            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                // This overload fills the list box and returns the column count. With zero columns
                // only Select is disabled.
                if (SheetManager.readColumnItemForLists(ref listItemContainer, itemListBox) == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    selectButton.IsEnabled = false;
                }
            }));
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            var measures = new List<string>();
            var measures2 = new List<string>();

            // Loads the current sheet's valid contents before the two columns are read.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, measurement1TextBox.Text), ref measures);
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, measurement2TextBox.Text), ref measures2);

            // The two trials must be paired: both columns need the same non-zero length and only
            // numeric values.
            if (measures.Count == 0 || measures.Count != measures2.Count
                || !SheetManager.checkDoubleValidation(measures) || !SheetManager.checkDoubleValidation(measures2))
            {
                alertTextBlockState(true, "입력된 시트의 데이터가 올바르지 않습니다.");
                return;
            }
            // Both settings must be numbers. Short-circuiting means only the first bad box gets
            // its tooltip.
            if (!TextboxTool.checkDoubleAndAddTooltip(toleranceTextBox) || !TextboxTool.checkDoubleAndAddTooltip(studyVariationTextBox))
            {
                return;
            }
            // The settings are saved only after they pass, and they are kept even if the engine
            // call then fails.
            configOptionsElement.Tolerance.Value = toleranceTextBox.Text;
            configOptionsElement.StudyVariation.Value = studyVariationTextBox.Text;

            var input = new GageVariationRangeInput
            {
                GageVariationMode = (int)QI_GAGEVARIATION_MODE.QI_GAGEVARIATION_RANGE,
                Measures = measures,
                Measures2 = measures2,
                Tolerance = configOptionsElement.Tolerance.Value,
                StudyVariation = configOptionsElement.StudyVariation.Value
            };

            try
            {
                // .Result blocks the UI thread until the engine replies. A non-success code shows
                // the engine message.
                GageVariationRangeOutput ret = mainWindow.WebClient.GageVariationRangeAsync(input).Result;
                if (ret.Code != Constant.QI_SUCCESS)
                {
                    log.Error(ret.Message);
                    alertTextBlockState(true, ret.Message);
                    return;
                }

                string title = "측정시스템 범위법 (" + measurement1TextBox.Text + ", " + measurement2TextBox.Text + ")";
                // One header row and one data row. The footnote reports the part count, which is
                // the length of the first column.
                var table = HTMLManager.createUnincludeThTableHTML(
                    new List<string> { "평균 범위", "Gage R&R", "%공차대비 R&R" },
                    new List<string> { ret.Contents.MeanRange, ret.Contents.GageRNR, ret.Contents.GageRNRPercentage + "%" },
                    null, $"부품 수 {measures.Count}, 공차 {configOptionsElement.Tolerance.Value}, 연구 변동 {configOptionsElement.StudyVariation.Value}");

                double.TryParse(ret.Contents.GageRNRPercentage, out double gageRnR);
                // The percentage of tolerance is banded as follows: under 10 gives 적합, under 30
                // gives 조건부 합격 and anything else gives 부적합. For example, 25 gives 조건부 합격.
                string conclusion = "측정 항목의 R&R은 공차대비 " + ret.Contents.GageRNRPercentage + "% 으로 "
                    + (gageRnR < 10 ? "적합." : gageRnR < 30 ? "조건부 합격." : "부적합.");

                // Regex.Replace substitutes every match of the placeholder pattern. The table is
                // inserted first, then the conclusion.
                string html = Regex.Replace(HTMLManager.GetHtmlForResultTable(), "@{title}", title);
                html = Regex.Replace(html, "<div id=\"next\"></div>", table.ToString());
                html = Regex.Replace(html, "<div id=\"next\"></div>", HTMLManager.createResultsTableHTML(conclusion, 20));

                // One id names the report file and the engine result.
                int id = ProjectManager.GetNewId();
                var engineFunctionType = EngineFunctionType.GAGE_STUDY;
                string path = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_RESULT);
                File.WriteAllText(path, html);

                var result = new EngineResult
                {
                    Id = id,
                    EngineFunctionType = engineFunctionType,
                    ReportFilePaths = new List<string> { path },
                    Title = title
                };
                // A null control registers the result with the report file only.
                mainWindow.EngineResultAdd(result, null);
                ResponseManager.SetStateTextAsync(title + "를 표시합니다.", StateTextType.NORMAL);
            }
            catch (QdaEngineException qdaex)
            {
                log.Error(qdaex);
                ResponseManager.popUpErrorUserMessageBox(qdaex.Message);
                return;
            }
            Close();
        }

        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Hidden keeps the alert's layout space when no message is shown.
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
            // The options dialog is modal and receives this window, so it can change the shared
            // settings before OK.
            new GageRangeOptionsWindow(this).ShowDialog();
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
