/*
 * Runs one-population tests and estimates through the engine web client: Z and t tests on a mean,
 * a chi-square test on a variance, and count (NP) and proportion (P) tests. The test type passed
 * to the constructor picks a configuration node (held in the dynamic configElement), the labels
 * and which inputs are visible. Input comes either from a sheet column or from summary values the
 * user types. okButton_Click checks the visible fields, saves them to configElement, and sends the
 * request that matches the type and input mode. It then builds an HTML report with descriptive
 * statistics, a confidence interval, and an optional test row and conclusion. The report is
 * registered on MainWindow; a distribution chart is added only for column-based mean tests that
 * return graph points.
 */
using NLog;
using QI4A.Classes;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static QI4A.SheetManager;

namespace QI4A
{
    /// <summary>
    /// 1 모집단 검정 추정 (Z 검정, t 검정, 분산 χ² 검정, 부적합품수 NP 검정, 불량률 P 검정)
    /// TestEstimationOnePopulationWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TestEstimationOnePopulationWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Resolved by Single() when the window is created, so exactly one MainWindow must be open;
        /// it supplies the WebClient and the result list.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        public TestEstimationTestType type { get; private set; }

        // 검정 종류에 따라 OneSampleZTTest, OneSampleVarianceTest, OneSampleNonconformityProportionTest 중 하나
        public dynamic configElement { get; set; }

        /// <summary>
        /// Filled from the sheet only in column mode, in the same order as itemListBox, so a list
        /// index maps straight to an entry.
        /// </summary>
        public List<ColumnItemForList> listItemContainer = new List<ColumnItemForList>();

        public HelpDocumentKeyType HelpDocumentKeyType { get; set; } = HelpDocumentKeyType.TEST_ESTIMATION;

        /// <summary>
        /// isMean covers Z and t, isAttribute covers NP and P, and OneVariance is neither; the
        /// helpers use these to pick which config fields and controls apply.
        /// </summary>
        private bool isMean => type == TestEstimationTestType.OneSampleZTest || type == TestEstimationTestType.OneSampleTTest;
        private bool isAttribute => type == TestEstimationTestType.OnePopulationNonConformity || type == TestEstimationTestType.OnePopulationProportion;

        public TestEstimationOnePopulationWindow(TestEstimationTestType _type)
        {
            InitializeComponent();

            // The order matters: initValues must set configElement before optionValueInit reads
            // it, and initUIElement runs after the stored combo index has been loaded.
            type = _type;
            initValues();
            InitLangugeResource();
            optionValueInit();
            initUIElement();

            TextboxErrorControl.MakeTextboxErrorControl(this);
        }

        private void initValues()
        {
            // Each type maps to its own node; Z and t use separate nodes even though they share
            // the same field names.
            switch (type)
            {
                case TestEstimationTestType.OneSampleZTest:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleZtest;
                    break;
                case TestEstimationTestType.OneSampleTTest:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleTtest;
                    break;
                case TestEstimationTestType.OneVariance:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneVariance;
                    break;
                case TestEstimationTestType.OnePopulationNonConformity:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleNonconformity;
                    break;
                case TestEstimationTestType.OnePopulationProportion:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleProportion;
                    break;
            }
        }

        private void InitLangugeResource()
        {
            switch (type)
            {
                case TestEstimationTestType.OneSampleZTest:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationZtestKnown");
                    hypothesizedDataTextBlock.Text = "가설 평균";
                    break;
                case TestEstimationTestType.OneSampleTTest:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationTtestUnknown");
                    hypothesizedDataTextBlock.Text = "가설 평균";
                    break;
                case TestEstimationTestType.OneVariance:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationX2test");
                    hypothesizedDataTextBlock.Text = "가설 값";
                    break;
                case TestEstimationTestType.OnePopulationNonConformity:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectiveTestNP");
                    hypothesizedDataTextBlock.Text = "가설 부적합품수";
                    break;
                case TestEstimationTestType.OnePopulationProportion:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectRateTestP");
                    hypothesizedDataTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedRatio");
                    break;
            }

            eachSampleComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemEachSampleIsInItsOwnColumn");
            summarizedDataComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedData");
            sampleTextBlock.Text = ResourceManager.resources.GetString("textBlockMeasures");
            sampleSizeTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleSize");
            sampleMeanTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleMean");
            sampleStandardDeviationTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleStandardDeviation");
            eventCountTextBlock.Text = ResourceManager.resources.GetString("textBlockNumberOfEvents");
            knownStandardDeviationTextBlock.Text = ResourceManager.resources.GetString("textBlockKnownStandardDeviation");
            hypothesisTestCheckBox.Content = ResourceManager.resources.GetString("checkBoxHypothesisTest");
            hypothesizedStandardDeviationComboBoxItem.Content = ResourceManager.resources.GetString("textBlockStandardDeviation");
            hypothesizedVarianceComboBoxItem.Content = ResourceManager.resources.GetString("textBlockVariance");
            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private void optionValueInit()
        {
            // configElement is dynamic, so a node without a field throws at run time; the catch
            // only logs, and the controls after the failing one keep their XAML values.
            try
            {
                inputTypeSelectionComboBox.SelectedIndex = configElement.ComboBoxSelectedIndex.Value;
                hypothesisTestCheckBox.IsChecked = configElement.HypothesisTestIsChecked.IsChecked;
                sampleSizeTextBox.Text = configElement.SampleCount.Value;

                if (isMean)
                {
                    hypothesizedDataTextBox.Text = configElement.HypothesizedMean.Value;
                    sampleMeanTextBox.Text = configElement.SampleMean.Value;
                    // The mean tests keep the sample standard deviation in SampleTTestData, and
                    // the variance test keeps it in SampleData; both fill the same text box.
                    sampleStandardDeviationTextBox.Text = configElement.SampleTTestData.Value;
                    knownStandardDeviationTextBox.Text = configElement.KnownStandardDeviation.Value;
                }
                else if (isAttribute)
                {
                    hypothesizedDataTextBox.Text = configElement.HypothesizedData.Value;
                    eventTextTextBox.Text = configElement.EventText.Value;
                    eventCountTextBox.Text = configElement.EventCount.Value;
                }
                else
                {
                    hypothesizedDataTextBox.Text = configElement.HypothesizedData.Value;
                    inputHypothesizedTypeSelectionComboBox.SelectedIndex = configElement.HypothesisTestComboBoxSelectedIndex.Value;
                    sampleStandardDeviationTextBox.Text = configElement.SampleData.Value;
                }
            }
            catch (Exception exc)
            {
                log.Error(exc);
            }
        }

        private void initUIElement()
        {
            // Mean boxes show for Z and t, the sample SD for t and variance, the known SD only for
            // Z, the event fields for NP and P, and the hypothesis-kind combo only for variance.
            Visibility meanVisibility = isMean ? Visibility.Visible : Visibility.Collapsed;
            Visibility zVisibility = type == TestEstimationTestType.OneSampleZTest ? Visibility.Visible : Visibility.Collapsed;
            Visibility attributeVisibility = isAttribute ? Visibility.Visible : Visibility.Collapsed;

            sampleMeanTextBlock.Visibility = sampleMeanTextBox.Visibility = meanVisibility;
            sampleStandardDeviationTextBlock.Visibility = sampleStandardDeviationTextBox.Visibility =
                (type == TestEstimationTestType.OneSampleTTest || type == TestEstimationTestType.OneVariance) ? Visibility.Visible : Visibility.Collapsed;
            knownStandardDeviationTextBlock.Visibility = knownStandardDeviationTextBox.Visibility = zVisibility;
            eventTextTextBlock.Visibility = eventTextTextBox.Visibility = attributeVisibility;
            eventCountTextBlock.Visibility = eventCountTextBox.Visibility = attributeVisibility;
            inputHypothesizedTypeSelectionComboBox.Visibility = type == TestEstimationTestType.OneVariance ? Visibility.Visible : Visibility.Collapsed;

            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
        }

        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            // The sheet index shows the column grid; any other index shows the summary grid.
            eachSampleDataInputGird.Visibility = selectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET ? Visibility.Visible : Visibility.Collapsed;
            summarizedDataInputGird.Visibility = selectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET ? Visibility.Collapsed : Visibility.Visible;
            // The buttons are re-enabled and the alert cleared on every call, so switching away
            // from an empty-sheet state undoes it.
            okButton.IsEnabled = true;
            selectButton.IsEnabled = true;
            alertTextBlockState(false);

            // The sheet is read only in column mode; && skips the read in summary mode.
            if (selectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET && inputColumnreadItemListBox() == 0)
            {
                alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                okButton.IsEnabled = false;
                selectButton.IsEnabled = false;
            }
        }

        private int inputColumnreadItemListBox()
        {
            itemListBox.Items.Clear();
            // The read fills listItemContainer by ref; on zero the list box stays empty and the
            // caller disables the buttons.
            if (SheetManager.readColumnItemForLists(ref listItemContainer) == 0)
            {
                return 0;
            }

            foreach (ColumnItemForList curItem in listItemContainer)
            {
                itemListBox.Items.Add(new ListBoxItem { Content = curItem.columnName.PadRight(6) + curItem.columnData });
            }
            return listItemContainer.Count;
        }

        private void inputTypeSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores changes raised before the window is loaded, such as optionValueInit setting
            // SelectedIndex; initUIElement applies the starting index itself.
            if (!IsLoaded) return;
            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            ColumnItemForList selected = listItemContainer[itemListBox.SelectedIndex];
            // The header text is used when present, and the column name when the header is empty.
            sampleTextBox.Text = selected.columnData == string.Empty ? selected.columnName : selected.columnData;
            alertTextBlockState(false);
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes the current hypothesis-kind index so the options window knows whether the
            // variance test uses SD or variance.
            new TestEstimationOptionsWindow(this, type, inputHypothesizedTypeSelectionComboBox.SelectedIndex).ShowDialog();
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

        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Hidden rather than Collapsed, so the alert line keeps its layout space.
            alertTextBlock.Visibility = isVisible ? Visibility.Visible : Visibility.Hidden;
            alertTextBlock.Text = isVisible ? message : string.Empty;
        }

        private bool checkValidation()
        {
            // Builds the list of required boxes from the input mode and the type, then checks them
            // in order and marks only the first invalid one. Example: a t test on summary data
            // needs the size, the mean and the SD, plus the hypothesized value when the test is
            // ticked.
            List<TextBox> required = new List<TextBox>();
            if (inputTypeSelectionComboBox.SelectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
            {
                // In column mode the text must be accepted by isColumnItem, and NP and P also need
                // the event text.
                if (!TextboxTool.isColumnItem(listItemContainer, sampleTextBox.Text))
                {
                    TextboxTool.setErrorTextBox(sampleTextBox);
                    return false;
                }
                if (isAttribute) required.Add(eventTextTextBox);
            }
            else
            {
                required.Add(sampleSizeTextBox);
                if (isMean) required.Add(sampleMeanTextBox);
                if (type == TestEstimationTestType.OneSampleTTest || type == TestEstimationTestType.OneVariance) required.Add(sampleStandardDeviationTextBox);
                if (isAttribute) required.Add(eventCountTextBox);
            }
            // The Z test needs the known SD in both input modes.
            if (type == TestEstimationTestType.OneSampleZTest) required.Add(knownStandardDeviationTextBox);
            if (hypothesisTestCheckBox.IsChecked == true) required.Add(hypothesizedDataTextBox);

            foreach (TextBox textBox in required)
            {
                // The event text only has to be non-empty; every other box must pass isDoubleText.
                bool valid = textBox == eventTextTextBox ? textBox.Text.Length > 0 : TextboxTool.isDoubleText(textBox.Text);
                if (!valid)
                {
                    TextboxTool.setErrorTextBox(textBox);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 화면의 입력 값을 설정에 저장한다.
        /// </summary>
        private void setConfig()
        {
            configElement.ComboBoxSelectedIndex.Value = inputTypeSelectionComboBox.SelectedIndex;
            configElement.HypothesisTestIsChecked.IsChecked = hypothesisTestCheckBox.IsChecked;
            configElement.SampleCount.Value = sampleSizeTextBox.Text;

            if (isMean)
            {
                configElement.HypothesizedMean.Value = hypothesizedDataTextBox.Text;
                configElement.SampleMean.Value = sampleMeanTextBox.Text;
                configElement.SampleTTestData.Value = sampleStandardDeviationTextBox.Text;
                configElement.KnownStandardDeviation.Value = knownStandardDeviationTextBox.Text;
            }
            else if (isAttribute)
            {
                configElement.HypothesizedData.Value = hypothesizedDataTextBox.Text;
                configElement.EventText.Value = eventTextTextBox.Text;
                configElement.EventCount.Value = eventCountTextBox.Text;
            }
            else
            {
                configElement.HypothesizedData.Value = hypothesizedDataTextBox.Text;
                configElement.HypothesisTestComboBoxSelectedIndex.Value = inputHypothesizedTypeSelectionComboBox.SelectedIndex;
                configElement.SampleData.Value = sampleStandardDeviationTextBox.Text;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!checkValidation())
            {
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }
            alertTextBlockState(false);
            // Saved once the checks pass and before the engine call, so the inputs persist even if
            // the request fails.
            setConfig();

            bool isSheetData = inputTypeSelectionComboBox.SelectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET;
            List<string> measures = new List<string>();
            if (isSheetData)
            {
                // Only column mode reads the sheet; summary mode sends the typed values instead.
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sampleTextBox.Text), ref measures);
            }

            string hypothesized = hypothesizedDataTextBox.Text;

            RootOutput output;
            // Stays null except for column-mode mean tests; later it decides whether a chart
            // window is created.
            TestEstimation1POPMEANInput meanInput = null;
            try
            {
                switch (type)
                {
                    case TestEstimationTestType.OneSampleZTest:
                    case TestEstimationTestType.OneSampleTTest:
                        // Z sends the known SD; t sends an empty string in its place.
                        string knownStandardDeviation = type == TestEstimationTestType.OneSampleZTest ? knownStandardDeviationTextBox.Text : "";
                        if (isSheetData)
                        {
                            meanInput = fillInput(new TestEstimation1POPMEANInput
                            {
                                Measures = measures,
                                KnownStandardDeviation = knownStandardDeviation,
                                HypothesizedMean = hypothesized
                            }, (int)QI_TEST_MODE.QI_TEST_1_POP_MEAN);
                            output = mainWindow.WebClient.TestEstimation1POPMEANAsync(meanInput).Result;
                        }
                        else
                        {
                            // Summary mean request: the sample SD is sent only for t, and Z sends
                            // an empty string there.
                            output = mainWindow.WebClient.TestEstimation1POPMEANSUMMARYAsync(fillInput(new TestEstimation1POPMEANSUMMARYInput
                            {
                                SampleCount = sampleSizeTextBox.Text,
                                SampleMean = sampleMeanTextBox.Text,
                                SampleStandardDeviation = type == TestEstimationTestType.OneSampleTTest ? sampleStandardDeviationTextBox.Text : "",
                                KnownStandardDeviation = knownStandardDeviation,
                                HypothesizedMean = hypothesized
                            }, (int)QI_TEST_MODE.QI_TEST_1_POP_MEAN)).Result;
                        }
                        break;

                    case TestEstimationTestType.OneVariance:
                        // 가설 값을 분산으로 입력한 경우 표준편차로 바꾸어 보낸다.
                        string hypothesizedStandardDeviation = inputHypothesizedTypeSelectionComboBox.SelectedIndex != 0 && hypothesisTestCheckBox.IsChecked == true ?
                            Math.Sqrt(Convert.ToDouble(hypothesized)).ToString() : hypothesized;
                        if (isSheetData)
                        {
                            output = mainWindow.WebClient.TestEstimation1POPVARIANCEAsync(fillInput(new TestEstimation1POPVARIANCEInput
                            {
                                Measures = measures,
                                HypothesizedStandardDeviation = hypothesizedStandardDeviation
                            }, (int)QI_TEST_MODE.QI_TEST_1_POP_VARIANCE)).Result;
                        }
                        else
                        {
                            output = mainWindow.WebClient.TestEstimation1POPVARIANCESUMMARYAsync(fillInput(new TestEstimation1POPVARIANCESUMMARYInput
                            {
                                SampleCount = sampleSizeTextBox.Text,
                                SampleStandardDeviation = sampleStandardDeviationTextBox.Text,
                                HypothesizedStandardDeviation = hypothesizedStandardDeviation
                            }, (int)QI_TEST_MODE.QI_TEST_1_POP_VARIANCE)).Result;
                        }
                        break;

                    case TestEstimationTestType.OnePopulationNonConformity:
                        if (isSheetData)
                        {
                            // Column mode for NP sends the column's strings as Text together with
                            // the entered event text and the hypothesized count.
                            output = mainWindow.WebClient.TestEstimation1POPNONCONFORMINGAsync(fillInput(new TestEstimation1POPNONCONFORMINGInput
                            {
                                Text = measures,
                                EventText = eventTextTextBox.Text,
                                HypothesizedCount = hypothesized
                            }, (int)QI_TEST_MODE.QI_TEST_1_POP_NON_CONFORMING)).Result;
                        }
                        else
                        {
                            output = mainWindow.WebClient.TestEstimation1POPNONCONFORMINGSUMMARYAsync(fillInput(new TestEstimation1POPNONCONFORMINGSUMMARYInput
                            {
                                SampleCount = sampleSizeTextBox.Text,
                                EventCount = eventCountTextBox.Text,
                                HypothesizedCount = hypothesized
                            }, (int)QI_TEST_MODE.QI_TEST_1_POP_NON_CONFORMING)).Result;
                        }
                        break;

                    case TestEstimationTestType.OnePopulationProportion:
                        if (isSheetData)
                        {
                            // Column mode for P sends the same Text and EventText as NP, but the
                            // hypothesis goes in HypothesizedRatio.
                            output = mainWindow.WebClient.TestEstimation1POPPROPORTIONAsync(fillInput(new TestEstimation1POPPROPORTIONInput
                            {
                                Text = measures,
                                EventText = eventTextTextBox.Text,
                                HypothesizedRatio = hypothesized
                            }, (int)QI_TEST_MODE.QI_TEST_1_POP_PROPORTION)).Result;
                        }
                        else
                        {
                            output = mainWindow.WebClient.TestEstimation1POPPROPORTIONSUMMARYAsync(fillInput(new TestEstimation1POPPROPORTIONSUMMARYInput
                            {
                                SampleCount = sampleSizeTextBox.Text,
                                EventCount = eventCountTextBox.Text,
                                HypothesizedRatio = hypothesized
                            }, (int)QI_TEST_MODE.QI_TEST_1_POP_PROPORTION)).Result;
                        }
                        break;

                    default:
                        // Reached only for a type outside the five; it returns without closing the
                        // window.
                        return;
                }
            }
            catch (QdaEngineException ex)
            {
                // An engine exception is shown in a message box and the window stays open.
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
                return;
            }
            catch (FormatException fe)
            {
                // A number that fails to convert is reported on the alert line instead.
                log.Error(fe);
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }

            // A non-success code shows the engine's message and keeps the window open.
            if (output.Code != Constant.QI_SUCCESS)
            {
                log.Error(output.Message);
                alertTextBlockState(true, output.Message);
                return;
            }
            // Read through dynamic because each request returns a different output type; every
            // property used below must exist on the returned Contents.
            dynamic results = ((dynamic)output).Contents;

            // The label is the configured characteristic item if set, else the column text in
            // column mode, else the fixed summary label.
            string characteristicItem = !string.IsNullOrEmpty(configElement.CharacteristicItem.Value) ? configElement.CharacteristicItem.Value
                : (isSheetData ? sampleTextBox.Text : "측정 항목");
            string title = titleTextBlock.Text + ": " + characteristicItem;
            string stateText = titleTextBlock.Text + "를 표시합니다.";
            log.Debug(stateText);
            ResponseManager.SetStateTextAsync(stateText, StateTextType.NORMAL);

            string htmlTXT = HTMLManager.GetHtmlForResultTable();
            // Puts the title into the report template's placeholder before the tables are added.
            htmlTXT = Regex.Replace(htmlTXT, "@{title}", title);
            appendResultTables(results, characteristicItem, ref htmlTXT);

            // One id names the report file and identifies the EngineResult.
            int reportId = ProjectManager.GetNewId();
            EngineFunctionType functionType = EngineFunctionType.TEST_ESTIMATION;
            string path = ProjectManager.GetReportFileName(functionType, reportId, HTMLManager.REPORT_FILE_RESULT);
            System.IO.File.WriteAllText(path, htmlTXT);

            EngineResult engineResult = new EngineResult
            {
                Id = reportId,
                EngineFunctionType = functionType,
                ReportFilePaths = new List<string>() { path },
                Title = title
            };

            // 평균 검정(열 입력)의 결과 분포 그래프
            if (meanInput != null && results.Graph != null && results.Graph.Points != null)
            {
                // A chart only when meanInput exists (column mean test) and the engine returned
                // graph points; otherwise the result is added without a chart window.
                TestEstimationChartParams chartParams = new TestEstimationChartParams(meanInput, results, title);
                engineResult.JsonKey = chartParams.GetType().Name;
                engineResult.JsonString = Newtonsoft.Json.JsonConvert.SerializeObject(chartParams);
                mainWindow.EngineResultAdd(engineResult, new TestEstimationChartWindow(chartParams));
            }
            else
            {
                mainWindow.EngineResultAdd(engineResult);
            }

            this.Close();
        }

        /// <summary>
        /// 엔진 입력의 공통 값(TestMode, 가설 검정 여부, 신뢰 수준, 추정 방식)을 채운다.
        /// </summary>
        private T fillInput<T>(T input, int testMode)
        {
            // Handled as dynamic so one helper can fill any of the eight input types; each must
            // have TestMode, HypothesisTest, ConfidenceLevel and EstimationMode, or a
            // RuntimeBinderException is thrown. It returns the same instance, so it can be used
            // inline.
            dynamic common = input;
            common.TestMode = testMode;
            // 1 when the hypothesis test is ticked, 0 otherwise.
            common.HypothesisTest = hypothesisTestCheckBox.IsChecked == true ? 1 : 0;
            common.ConfidenceLevel = configElement.ConfidenceLevel.Value;
            common.EstimationMode = configElement.EstimationMode.Value;
            return input;
        }

        /// <summary>
        /// 기술 통계 표, 신뢰 구간과 검정 표, 결론을 htmlTXT에 덧붙인다.
        /// </summary>
        private void appendResultTables(dynamic results, string characteristicItem, ref string htmlTXT)
        {
            // 기술 통계
            IList<string> header = new List<string>() { "" };
            // Each header starts with an empty cell for the row-label column; body and
            // estimatedNames hold the matching row data and labels.
            IList<string> body = new List<string>();
            IList<string> estimatedNames = new List<string>();
            IList<dynamic> intervals = new List<dynamic>();
            string statisticName = null;
            string statistic = null;
            string parameterName = null;

            switch (type)
            {
                case TestEstimationTestType.OneSampleZTest:
                case TestEstimationTestType.OneSampleTTest:
                    // Mean tests give one row (N, mean, SD, SE of mean) and one estimate with its
                    // interval; the statistic is Z or T depending on the type.
                    header = new List<string>() { "", "표본 개수", "평균", "표준편차", "평균의 표준 오차" };
                    body = new List<string>() { (string)results.N, (string)results.Mean, (string)results.StandardDeviation, (string)results.SEMean };
                    estimatedNames.Add("평균");
                    intervals.Add(results.ConfidenceInterval);
                    statisticName = type == TestEstimationTestType.OneSampleZTest ? "Z₀값" : "t₀값";
                    statistic = type == TestEstimationTestType.OneSampleZTest ? (string)results.Z : (string)results.T;
                    parameterName = "모평균";
                    break;

                case TestEstimationTestType.OneVariance:
                    header = new List<string>() { "", "표본 개수", "표준편차", "분산" };
                    // The variance test gives two estimates, SD and variance, each with its own
                    // interval, so the interval table gets two rows.
                    body = new List<string>() { (string)results.N, (string)results.StandardDeviation.Value, (string)results.Variance.Value };
                    estimatedNames.Add("표준편차");
                    estimatedNames.Add("분산");
                    intervals.Add(results.StandardDeviation.ConfidenceInterval);
                    intervals.Add(results.Variance.ConfidenceInterval);
                    statisticName = "χ²₀값";
                    statistic = (string)results.Chi;
                    // The parameter name follows the hypothesis-kind combo: index 0 is the
                    // population SD, any other index the population variance.
                    parameterName = inputHypothesizedTypeSelectionComboBox.SelectedIndex == 0 ? "모표준편차" : "모분산";
                    break;

                case TestEstimationTestType.OnePopulationNonConformity:
                case TestEstimationTestType.OnePopulationProportion:
                    header = new List<string>() { "", "X", "N", "표본 비율" };
                    // Attribute tests show the event count X, the sample size N and the sample
                    // ratio.
                    body = new List<string>() { (string)results.Event, (string)results.Count, (string)results.EventRate };
                    estimatedNames.Add(type == TestEstimationTestType.OnePopulationNonConformity ? "부적합품수" : "불량률");
                    intervals.Add(results.ConfidenceInterval);
                    statisticName = "Z₀값";
                    statistic = (string)results.Z;
                    parameterName = type == TestEstimationTestType.OnePopulationNonConformity ? "모부적합품수" : "모불량률";
                    break;
            }

            // Each section's table is put in place of the marker <div id="next"></div> in htmlTXT.
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>",
                HTMLManager.CreateIncludeThTableHTML(header, new List<string>() { characteristicItem }, body, null, "기술 통계").ToString());

            // 신뢰 구간과 검정
            double confidencePercent = double.Parse(configElement.ConfidenceLevel.Value) * 100.0d;
            int estimationMode = configElement.EstimationMode.Value;
            IList<string> intervalHeader = new List<string>() { "" };
            // Mode 1 is a two-sided interval, 2 only the upper bound and 3 only the lower bound;
            // any other value adds no interval column.
            switch (estimationMode)
            {
                case 1: intervalHeader.Add(string.Format("{0}% 신뢰 구간", confidencePercent)); break;
                case 2: intervalHeader.Add(string.Format("{0}% 신뢰 구간 상한", confidencePercent)); break;
                case 3: intervalHeader.Add(string.Format("{0}% 신뢰 구간 하한", confidencePercent)); break;
            }

            // Test columns appear only when the test is ticked and P parses as a number.
            bool showTest = hypothesisTestCheckBox.IsChecked == true && double.TryParse((string)results.P, out double pValue);
            if (showTest)
            {
                intervalHeader.Add(statisticName);
                intervalHeader.Add("유의 확률(p-값)");
            }

            IList<string> intervalBody = new List<string>();
            // One row per estimate: the bound cells, then the same statistic and P repeated on
            // every row when the test is shown.
            for (int i = 0; i < intervals.Count; i++)
            {
                switch (estimationMode)
                {
                    // Two-sided, e.g. a lower bound of 9.8 and an upper bound of 10.2 show as
                    // "(9.8, 10.2)".
                    case 1: intervalBody.Add(string.Format("({0}, {1})", intervals[i].LowerBound, intervals[i].UpperBound)); break;
                    case 2: intervalBody.Add(string.Format("{0}", intervals[i].UpperBound)); break;
                    case 3: intervalBody.Add(string.Format("{0}", intervals[i].LowerBound)); break;
                }
                if (showTest)
                {
                    intervalBody.Add(statistic);
                    intervalBody.Add((string)results.P);
                }
            }

            string intervalTitle = string.Format("{0}% 신뢰 구간", confidencePercent);
            // The alternative symbol is "<" for mode 2, ">" for mode 3 and "≠" otherwise. With the
            // test ticked, the title gains e.g. ", 모평균 = 10 (vs ≠ 10)"; this depends only on the
            // checkbox, even when P did not parse.
            string symbol = estimationMode == 2 ? "<" : (estimationMode == 3 ? ">" : "≠");
            if (hypothesisTestCheckBox.IsChecked == true)
            {
                intervalTitle += string.Format(", {0} = {1} (vs {2} {1})", parameterName, hypothesizedDataTextBox.Text, symbol);
            }
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>",
                HTMLManager.CreateIncludeThTableHTML(intervalHeader, estimatedNames, intervalBody, null, intervalTitle).ToString());

            // 결론
            if (showTest)
            {
                double.TryParse((string)results.P, out pValue);
                // alpha is 1 minus the confidence level, e.g. 0.95 gives 0.05; a P of 0.03 then
                // gives "기각" and, in two-sided mode, "변했다.".
                double alpha = 1 - Convert.ToDouble(configElement.ConfidenceLevel.Value);
                string decision = pValue < alpha ? "기각" : "채택";
                string testResult;
                switch (estimationMode)
                {
                    case 2: testResult = pValue < alpha ? "작아졌다." : "작아지지 않았다."; break;
                    case 3: testResult = pValue < alpha ? "커졌다." : "커지지 않았다."; break;
                    // Covers mode 1 and any other value with the two-sided wording.
                    default: testResult = pValue < alpha ? "변했다." : "변하지 않았다."; break;
                }
                IList<string> conclusion = new List<string>()
                {
                    string.Format("{0}(은)는 P={1}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {2}, {0}의 {3}(은)는 {4}", characteristicItem, results.P, decision, parameterName, testResult)
                };
                // The single conclusion sentence is added as the last section, through
                // CreateResultsTableHTML with 20d.
                htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", HTMLManager.CreateResultsTableHTML(conclusion, 20d));
            }
        }
    }
}
