/*
 * Tests whether one sheet column fits normal, lognormal, exponential and Weibull distributions,
 * using the engine web client, and turns the results into a chart and a report. When the window
 * loads, the left list is filled with the sheet's columns. The user moves one column into the
 * variable text box, ticks distributions and presses OK. okButton_Click checks the column and the
 * ticks, reads the column values as strings, and sends one engine request per ticked distribution
 * in a fixed order. It then builds chart parameters, writes an HTML report file, registers an
 * EngineResult with MainWindow and closes. The checkbox states live in the shared configElement
 * node, which the options window also reads and writes.
 */
using CommonQILibrary.Models;
using Newtonsoft.Json;
using NLog;
using QI4A.Classes;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace QI4A
{
    /// <summary>
    /// ProbabilityDistributionTestingWindow.xaml에 대한 상호 작용 논리
    /// 선택한 열의 데이터가 정규, 대수정규, 지수, 와이블 분포에 적합한지 검정합니다.
    /// </summary>
    public partial class ProbabilityDistributionTestingWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Resolved by Single() when the window is created, so exactly one MainWindow must be open
        /// or construction throws; it supplies the owner, the WebClient and the result list.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Holds the column entries in the same order as itemListBox, so a list index maps straight
        /// to an entry; it is replaced only when a read finds at least one column.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();

        /// <summary>
        /// 분포 적합성 검정 옵션 (ProbabilityDistributionTestingOptionsWindow가 읽고 씁니다.)
        /// </summary>
        public ProbabilityDistributionTesting configElement { get; set; } = ProjectManager.Config.Qda.BasicStatistics.ProbabilityDistributionTesting;

        public ProbabilityDistributionTestingWindow()
        {
            InitializeComponent();
            Owner = mainWindow;

            // Labels are set first, then the checkbox states are copied from configElement, and
            // only then are the text boxes given error handling.
            InitLangugeResource();
            initConfigValues();
            TextboxErrorControl.MakeTextboxErrorControl(this);

            // The list is read at Loaded priority, so the controls already exist when it runs; if
            // no columns are found, OK (disabled inside readItemListBox) and Select are both
            // disabled and a message is shown.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if (readItemListBox() == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    selectButton.IsEnabled = false;
                }
            }));
        }

        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("menuProbabilityDistributionTesting");
            textBlock.Text = ResourceManager.resources.GetString("textBlockVariables");
            normalCheckBox.Content = ResourceManager.resources.GetString("menuNormal");
            lognormalCheckBox.Content = ResourceManager.resources.GetString("menuLognormal");
            exponentialCheckBox.Content = ResourceManager.resources.GetString("menuExponential");
            weibullCheckBox.Content = ResourceManager.resources.GetString("menuWeibull");
            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// Copies the stored checkbox states into the UI; setConfigValues does the reverse on OK
        /// and on closing, so the ticks persist whether or not a test runs.
        /// </summary>
        private void initConfigValues()
        {
            normalCheckBox.IsChecked = configElement.Normal.IsChecked;
            lognormalCheckBox.IsChecked = configElement.Lognormal.IsChecked;
            exponentialCheckBox.IsChecked = configElement.Exponential.IsChecked;
            weibullCheckBox.IsChecked = configElement.Weibull.IsChecked;
        }

        private void setConfigValues()
        {
            configElement.Normal.IsChecked = normalCheckBox.IsChecked;
            configElement.Lognormal.IsChecked = lognormalCheckBox.IsChecked;
            configElement.Exponential.IsChecked = exponentialCheckBox.IsChecked;
            configElement.Weibull.IsChecked = weibullCheckBox.IsChecked;
        }

        /// <summary>
        /// 좌측의 ListBox를 읽어 들입니다.
        /// </summary>
        private int readItemListBox()
        {
            // Cleared first so a repeated call doesn't add the same columns twice.
            itemListBox.Items.Clear();

            List<SheetManager.ColumnItemForList> container = new List<SheetManager.ColumnItemForList>();
            // Reads into a fresh list, so listItemContainer keeps its earlier contents when the
            // sheet has no valid cells.
            if (SheetManager.readColumnItemForLists(ref container) == 0)
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                okButton.IsEnabled = false;
                return 0;
            }
            listItemContainer = container;

            foreach (SheetManager.ColumnItemForList columnItem in listItemContainer)
            {
                ListBoxItem item = new ListBoxItem();
                // The name is padded to six characters and followed by the header text, e.g. name
                // "A" with header "Weight" shows as "A     Weight".
                item.Content = columnItem.columnName.PadRight(6) + columnItem.columnData;
                itemListBox.Items.Add(item);
            }

            return listItemContainer.Count;
        }

        /// <summary>
        /// 검정할 분포 (차트 화면이 결과를 읽는 순서: Normal, Lognormal, Exponential, Weibull)
        /// </summary>
        private IList<string> getCheckedDistributions()
        {
            IList<string> distributions = new List<string>();
            if (normalCheckBox.IsChecked == true) distributions.Add("Normal");
            if (lognormalCheckBox.IsChecked == true) distributions.Add("Lognormal");
            if (exponentialCheckBox.IsChecked == true) distributions.Add("Exponential");
            if (weibullCheckBox.IsChecked == true) distributions.Add("Weibull");
            return distributions;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing to test when the sheet gave no columns.
            if (listItemContainer.Count == 0)
            {
                return;
            }

            // The text must be accepted by TextboxTool.isColumnItem against the listed columns;
            // otherwise the box is marked as an error and the run stops.
            if (!TextboxTool.isColumnItem(listItemContainer, variableTextBox.Text))
            {
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                TextboxTool.setErrorTextBox(variableTextBox);
                return;
            }

            // Saved before the distribution check, so the ticks persist even when the run stops at
            // the next step.
            setConfigValues();
            IList<string> distributions = getCheckedDistributions();
            if (distributions.Count == 0)
            {
                alertTextBlockState(true, "검정할 분포를 하나 이상 선택해야 합니다.");
                return;
            }

            List<string> dataStrArray = new List<string>();
            // The current sheet's valid contents are refreshed before the chosen column's values
            // are read by index.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, variableTextBox.Text), ref dataStrArray);
            // An empty column, or any value that IsConvertToDouble rejects, stops the run before
            // any engine request.
            if (dataStrArray.Count == 0 || CommonLibrary.Utils.CommonUtils.IsConvertToDouble(dataStrArray) == false)
            {
                alertTextBlockState(true, "입력된 시트의 데이터가 올바르지 않습니다.");
                return;
            }

            alertTextBlockState(false);

            // The same confidence level string and estimation mode go with every distribution
            // request.
            string confidenceLevel = configElement.ConfidenceLevel.Value;
            int estimatedMode = Convert.ToInt32(configElement.ProbabilityEstimatedMethod.Value);

            try
            {
                DistributionTestNormalOutputContents normalResults = null;
                DistributionTestExponentialOutputContents exponentialResults = null;
                DistributionTestLognormalOutputContents lognormalResults = null;
                DistributionTestWeibullOutputContents weibullResults = null;

                // Each ticked distribution gets its own blocking engine request. The first
                // response without QI_SUCCESS shows its message and returns, which keeps the
                // window open and drops any results already received. Unticked distributions keep
                // null results.
                if (distributions.Contains("Normal"))
                {
                    DistributionTestNormalInput input = new DistributionTestNormalInput { DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL, ConfidenceLevel = confidenceLevel, EstimatedMode = estimatedMode, Values = dataStrArray };
                    DistributionTestNormalOutput output = mainWindow.WebClient.DistributionTestNormalAsync(input).Result;
                    if (!isEngineSucceeded(output)) return;
                    normalResults = output.Contents;
                }
                if (distributions.Contains("Lognormal"))
                {
                    DistributionTestLognormalInput input = new DistributionTestLognormalInput { DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_LOGNORMAL, ConfidenceLevel = confidenceLevel, EstimatedMode = estimatedMode, Values = dataStrArray };
                    DistributionTestLognormalOutput output = mainWindow.WebClient.DistributionTestLognormalAsync(input).Result;
                    if (!isEngineSucceeded(output)) return;
                    lognormalResults = output.Contents;
                }
                if (distributions.Contains("Exponential"))
                {
                    DistributionTestExponentialInput input = new DistributionTestExponentialInput { DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_EXPONENTIAL, ConfidenceLevel = confidenceLevel, EstimatedMode = estimatedMode, Values = dataStrArray };
                    DistributionTestExponentialOutput output = mainWindow.WebClient.DistributionTestExponentialAsync(input).Result;
                    if (!isEngineSucceeded(output)) return;
                    exponentialResults = output.Contents;
                }
                if (distributions.Contains("Weibull"))
                {
                    DistributionTestWeibullInput input = new DistributionTestWeibullInput { DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_WEIBULL, ConfidenceLevel = confidenceLevel, EstimatedMode = estimatedMode, Values = dataStrArray };
                    DistributionTestWeibullOutput output = mainWindow.WebClient.DistributionTestWeibullAsync(input).Result;
                    if (!isEngineSucceeded(output)) return;
                    weibullResults = output.Contents;
                }

                // 특성 항목 이름이 있으면 열 이름보다 우선한다.
                string inputDataColumn = string.IsNullOrEmpty(configElement.CharacteristicItem.Value) ? variableTextBox.Text : configElement.CharacteristicItem.Value;

                // One id is used for both the report file name and the EngineResult, which ties
                // the two together.
                int id = ProjectManager.GetNewId();
                EngineFunctionType functionType = EngineFunctionType.NORMALITY_TEST;
                // The constructor takes the results in the order normal, exponential, lognormal,
                // Weibull, which is not the order the requests run in; the checked names go in
                // too.
                ProbabilityDistributionTestingChartParams chartParams = new ProbabilityDistributionTestingChartParams(normalResults, exponentialResults, lognormalResults, weibullResults, inputDataColumn, distributions);
                ProbabilityDistributionTestingChartWindow chartWindow = new ProbabilityDistributionTestingChartWindow(chartParams);

                string reportPath = ProjectManager.GetReportFileName(functionType, id, HTMLManager.REPORT_FILE_RESULT);
                // The chart window renders the results as HTML through SetChartResults, and that
                // text becomes the report file.
                File.WriteAllText(reportPath, chartWindow.SetChartResults());

                // Alongside the report path, the result stores the params type name and the params
                // serialized to JSON.
                EngineResult engineResult = new EngineResult
                {
                    Id = id,
                    EngineFunctionType = functionType,
                    ReportFilePaths = new List<string> { reportPath },
                    Title = chartWindow.titleTextBlock.Text,
                    JsonKey = chartParams.GetType().Name,
                    JsonString = JsonConvert.SerializeObject(chartParams)
                };

                mainWindow.EngineResultAdd(engineResult, chartWindow);
            }
            catch (QdaEngineException ex)
            {
                // Only QdaEngineException is caught here; its message is shown in a message box
                // and the window stays open.
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
                return;
            }

            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 차트를 표시합니다.");
            ResponseManager.SetStateTextAsync("Probability Distribution Testing Chart를 표시합니다.", StateTextType.NORMAL);
            // Closing raises Window_Closing, which saves the checkbox states once more.
            this.Close();
        }

        /// <summary>
        /// Any code other than QI_SUCCESS counts as failure; the engine's message goes to the log
        /// and to the alert line.
        /// </summary>
        private bool isEngineSucceeded(RootOutput output)
        {
            if (output.Code == Constant.QI_SUCCESS)
            {
                return true;
            }
            log.Error(output.Message);
            alertTextBlockState(true, output.Message);
            return false;
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens modally and passes this window, so the options window works on this window's
            // configElement.
            new ProbabilityDistributionTestingOptionsWindow(this).ShowDialog();
        }

        private void selectVariable()
        {
            // An index of -1 means no column is selected.
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            SheetManager.ColumnItemForList columnItem = listItemContainer[itemListBox.SelectedIndex];
            // The header text is used when present, and the column name when the header is empty.
            variableTextBox.Text = columnItem.columnData != string.Empty ? columnItem.columnData : columnItem.columnName;

            alertTextBlockState(false);
        }

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            selectVariable();
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            selectVariable();
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the alert line keeps its layout space when empty.
        /// </summary>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            if (isVisible)
            {
                alertTextBlock.Visibility = Visibility.Visible;
                alertTextBlock.Text = message;
            }
            else
            {
                alertTextBlock.Visibility = Visibility.Hidden;
                alertTextBlock.Text = string.Empty;
            }
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        /// <summary>
        /// Saves the checkbox states whenever the window closes, including by Cancel or the X
        /// button.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            setConfigValues();
        }
    }
}
