/*
 * Runs a two-sample attribute test (non-conformity counts or proportions) through the main
 * window's engine web client and publishes the result as an HTML report. The test type given to
 * the constructor selects the settings section, engine endpoint, labels and report layout, and
 * saved settings are copied into the controls. Input comes either from worksheet columns, which
 * the user picks from a list into two sample text boxes that take turns as target, or from typed
 * event and trial counts. OK validates, writes the controls back into the shared settings object,
 * sends the request built from those settings, fills an HTML template section by section, saves it
 * as a report file and registers it with the main window. Closing the window also writes the
 * controls back into the settings.
 */
using CommonQILibrary.Models;
using NLog;
using OxyPlot;
using QIEngineWrapper;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace QI4A
{
    public partial class TestEstimationTwoPopulationAttributeWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set once in initValues. It picks the settings section, labels, table columns and wording
        /// of the result sentence.
        /// </summary>
        public TestEstimationTestType type { get; private set; }
        /// <summary>
        /// The settings section chosen in initValues. It is both the source of the controls'
        /// starting values and the store that the engine requests and report builders read. It
        /// stays null when the type matches neither handled case.
        /// </summary>
        public TwoSampleNonconformityProportionTest configElement { get; set; } = null;
        /// <summary>
        /// Chooses which pair of engine calls okButton_Click uses: raw column data or summarized
        /// counts.
        /// </summary>
        public QI4AEngineType engineType { get; private set; }
        /// <summary>
        /// One entry per worksheet column that holds valid cells, sorted by column index. Entry i
        /// describes itemListBox item i, and addColumnFromListBox depends on that alignment.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();
        /// <summary>
        /// Single() throws unless exactly one MainWindow is open when this window is created. The
        /// window supplies the web client and receives the finished result.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single() as MainWindow;
        public HelpDocumentKeyType HelpDocumentKeyType { get; set; } = HelpDocumentKeyType.HELP_MENU_CONTENTS_TWO_POPULATION_ATTRIBUTE;

        /// <summary>
        /// The front of this queue is the sample text box that receives the next column picked from
        /// the list. Rotating it alternates between sample 1 and sample 2.
        /// </summary>
        Queue<TextBox> targetTextBox = new Queue<TextBox>();
        /// <summary>
        /// Original look of sample1TextBox, captured before any highlighting, so target and error
        /// styling can be undone.
        /// </summary>
        public Brush inpuTextBoxOrigBorderBrush;
        public Thickness inpuTextBoxOrigBorderThickness;
        public Brush inputTextBoxOrigBackGroundBrush;

        private string htmlName = string.Empty;

        /// <summary>
        /// initValues must run first because it sets type and configElement, which the label and
        /// option setup read. optionValueInit sets the combo box index before initUIElement lays
        /// out the grids for that index.
        /// </summary>
        public TestEstimationTwoPopulationAttributeWindow(TestEstimationTestType _type)
        {
            InitializeComponent();

            initValues(_type);
            InitLangugeResource();
            optionValueInit();
            initUIElement();
            Classes.TextboxErrorControl.MakeTextboxErrorControl(this);
        }

        /// <summary>
        /// Captures the text boxes' original brushes before anything changes them, queues sample 1
        /// ahead of sample 2 as the first target, then binds the per-test settings, engine type and
        /// help key.
        /// </summary>
        private void initValues(TestEstimationTestType _type)
        {
            type = _type;

            inpuTextBoxOrigBorderBrush = sample1TextBox.BorderBrush;
            inpuTextBoxOrigBorderThickness = sample1TextBox.BorderThickness;
            inputTextBoxOrigBackGroundBrush = sample1TextBox.Background;

            targetTextBox.Enqueue(sample1TextBox);
            targetTextBox.Enqueue(sample2TextBox);

            // For any other test type, configElement stays null and engineType keeps its default
            // value.
            switch (type)
            {
                case TestEstimationTestType.TwoPopulationNonConformity:
                    this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleNonconformity;
                    htmlName = "twoSampleNonconformity_result.html";
                    this.engineType = QI4AEngineType.TestEstimation2PopNonconformity;
                    this.HelpDocumentKeyType = HelpDocumentKeyType.HELP_MENU_CONTENTS_TWO_POPULATION_NON_CONFORMING;
                    break;
                case TestEstimationTestType.TwoPopulationProportion:
                    this.configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleProportion;
                    htmlName = "twoSampleProportion_result.html";
                    this.engineType = QI4AEngineType.TestEstimation2PopProportion;
                    this.HelpDocumentKeyType = HelpDocumentKeyType.HELP_MENU_CONTENTS_TWO_POPULATION_PROPORTION;
                    break;
                default:
                    break;
            }
        }

        private void InitLangugeResource()
        {
            eachSampleComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemEachSampleIsInItsOwnColumn");
            summarizedDataComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedData");
            sample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSample1");
            sample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSample2");
            summarizedDataSample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample1");
            summarizedDataSample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample2");
            hypothesisTestCheckBox.Content = ResourceManager.resources.GetString("checkBoxHypothesisTest");

            // Only the title and the hypothesized-difference label depend on the test type: a size
            // difference for non-conformity, a ratio difference for proportion.
            switch (type)
            {
                case TestEstimationTestType.TwoPopulationNonConformity:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectiveTestNP");
                    hypothesizedDataDifferenceTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedSizeDifference");
                    break;
                case TestEstimationTestType.TwoPopulationProportion:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectRateTestP");
                    hypothesizedDataDifferenceTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedRatioDifference");
                    break;
                default:
                    break;
            }

            numberOfEventsTextBlock.Text = ResourceManager.resources.GetString("textBlockNumberOfEvents");
            numberOfTrialsTextBlock.Text = ResourceManager.resources.GetString("textBlockNumberOfTrials");
            sampleEventValue1TextBlock.Text = ResourceManager.resources.GetString("textBlockSampleEventValue1");
            sampleEventValue2TextBlock.Text = ResourceManager.resources.GetString("textBlockSampleEventValue2");

            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// Hides the summarized grid, then applies the layout for the index restored from settings.
        /// In worksheet mode, if no column has valid data, it shows an alert and disables OK and
        /// Select so nothing can run on an empty sheet.
        /// </summary>
        private void initUIElement()
        {
            eachSampleComboBoxItem.Visibility = Visibility.Visible;
            summarizedDataInputGird.Visibility = Visibility.Collapsed;

            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);

            if ( inputTypeSelectionComboBox.SelectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET )
            {
                if ( inputColumnreadItemListBox() == 0 )
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    okButton.IsEnabled = false;
                    selectButton.IsEnabled = false;
                }
            }
        }


            /// <summary>
            /// Switches between the two input layouts. Worksheet mode shows the column and
            /// event-value grids and rebuilds the column list, disabling OK and Select when the
            /// list comes back empty. User-input mode shows the count fields, enables OK and clears
            /// any alert.
            /// </summary>
            private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            switch (selectedIndex)
            {
                case (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET:
                        eachSampleDataInputGird.Visibility = Visibility.Visible;
                        summarizedDataInputGird.Visibility = Visibility.Collapsed;
                        eventValueGrid.Visibility = Visibility.Visible;

                        if (inputColumnreadItemListBox() == 0)
                        {
                            alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                            okButton.IsEnabled = false;
                            selectButton.IsEnabled = false;
                        }
                    break;
                case (int)TestEstimationColumnUserInputType.USER_INPUT:
                        eachSampleDataInputGird.Visibility = Visibility.Collapsed;
                        summarizedDataInputGird.Visibility = Visibility.Visible;
                        eventValueGrid.Visibility = Visibility.Collapsed;
                        okButton.IsEnabled = true;
                        alertTextBlockState(false, "");
                    break;
                default:
                    // An index outside the two modes only logs and leaves the layout as it was.
                    log.Error("비 정상적인 인덱스입니다.");
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the column list from the current sheet and returns how many columns it lists.
        /// Returns 0 and disables OK if the sheet has no valid cells. Each valid cell's column is
        /// added once, with row 0 as its header text. If any lookup throws, it logs and returns 0
        /// and leaves the list box empty.
        /// </summary>
        private int inputColumnreadItemListBox()
        {
            listItemContainer.Clear();
            itemListBox.Items.Clear();

            var sheet = SheetManager.getCurSheet();

            if (!SheetManager.setCurrentAllValidContents(sheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                okButton.IsEnabled = false;
                return 0;
            }

            foreach (var cell in SheetManager.sheetAllValidCells)
            {
                var curCol = cell.Column;

                //라인리스트 조건.
                var isContinue = false;
                // Skips a column already listed, so a column with many valid cells still gives one
                // entry.
                foreach (var item in listItemContainer)
                {
                    if (item.index == curCol) { isContinue = true; }
                }
                if (isContinue) { continue; }

                //데이터 정의
                string header_data = string.Empty;

                try
                {
                    // Row 0 is read as the column header. A null cell leaves the header empty.
                    if (sheet.Cells[0, curCol].Data != null)
                    {
                        //해당 col의 데이터
                        header_data = sheet.Cells[0, curCol].Data.ToString();
                    }

                    // Single() throws when sheetColumns has no entry or several entries for this
                    // column index. The catch below then ends the rebuild with 0.
                    var column = new SheetManager.ColumnItemForList(curCol, SheetManager.sheetColumns.Where(z => z.Item1 == curCol).Single().Item2, header_data);
                    listItemContainer.Add(column);
                }
                catch (Exception Ex)
                {
                    log.Error(Ex);
                    return 0;
                }
            }

            //정렬
            listItemContainer = listItemContainer.OrderBy(x => x.index).ToList();

            //사용된 Sets을 이용하여 ListBox 설정
            foreach (var item in listItemContainer)
            {
                // Items are added in the sorted order of listItemContainer, which keeps list
                // position and container position equal.
                var temp = new ListBoxItem();
                // The column name is padded to six characters before the header. For example, name
                // "A" and header "Weight" display as "A     Weight".
                temp.Content = item.columnName.PadRight(6) + item.columnData.ToString();
                itemListBox.Items.Add(temp);
            }

            return listItemContainer.Count;
        }

        /// <summary>
        /// Copies saved settings into the controls. It returns false and logs if any read throws,
        /// for example when configElement is null. Assignments after the failing one are skipped.
        /// </summary>
        private bool optionValueInit()
        {
            try
            {
                // This index decides which layout initUIElement applies right after.
                inputTypeSelectionComboBox.SelectedIndex = configElement.ComboBoxSelectedIndex.Value;
                hypothesisTestCheckBox.IsChecked = configElement.HypothesisTestIsChecked.IsChecked;

                hypothesizedDataDifferenceTextBox.Text = configElement.HypothesizedDataDifference.Value;

                numberOfTrials1TextBox.Text = configElement.SampleCount.Value;
                numberOfTrials2TextBox.Text = configElement.SampleCount2.Value;
                numberOfEvents1TextBox.Text = configElement.EventCount.Value;
                numberOfEvents2TextBox.Text = configElement.EventCount2.Value;
                sampleEventValue1TextBox.Text = configElement.EventText.Value;
                sampleEventValue2TextBox.Text = configElement.EventText2.Value;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves the front box to the back, restores its background and highlights the new front.
        /// With the two boxes, a front of sample 1 becomes sample 2. Returns the box that was at
        /// the front.
        /// </summary>
        private TextBox targetTextBoxGoNext()
        {
            var tempTB = targetTextBox.Dequeue();
            targetTextBox.Enqueue(tempTB);
            tempTB.Background = inputTextBoxOrigBackGroundBrush;
            targetTextBox.Peek().Background = ResourceManager.TargetTextBoxBackGroundBrush;

            return tempTB;
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the alert's layout space reserved, so the other
        /// controls do not shift when it appears.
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

        /// <summary>
        /// Lets the user drag the window by pressing the left button anywhere on it.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// Writes the controls back into configElement. The mode index, check box and hypothesized
        /// difference are always stored. Worksheet mode stores only the event texts and summarized
        /// mode only the counts, so the other mode's saved values are kept.
        /// </summary>
        private void setConfig()
        {
            var cellValidData = inputTypeSelectedSheetData();

            configElement.ComboBoxSelectedIndex.Value = inputTypeSelectionComboBox.SelectedIndex;
            configElement.HypothesisTestIsChecked.IsChecked = hypothesisTestCheckBox.IsChecked;

            configElement.HypothesizedDataDifference.Value = hypothesizedDataDifferenceTextBox.Text;

            if (cellValidData)
            {
                configElement.EventText.Value = sampleEventValue1TextBox.Text;
                configElement.EventText2.Value = sampleEventValue2TextBox.Text;
            }
            else
            {
                configElement.SampleCount.Value = numberOfTrials1TextBox.Text;
                configElement.SampleCount2.Value = numberOfTrials2TextBox.Text;
                configElement.EventCount.Value = numberOfEvents1TextBox.Text;
                configElement.EventCount2.Value = numberOfEvents2TextBox.Text;
            }
        }

        /// <summary>
        /// Runs on every close, including Cancel, the X button and the Close() at the end of a
        /// successful OK, so settings persist either way.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.setConfig();
        }

        /// <summary>
        /// 옵션 버튼을 누를 시에 새로운 윈도우를 띄웁니다.
        /// </summary>
        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // Modal, so control returns only after the options window closes. EstimationMode,
            // ConfidenceLevel and CharacteristicItem, which the request and report use, are never
            // set by this window itself and are only read from configElement.
            TestEstimationOptionsWindow optionsWindow = new TestEstimationOptionsWindow(this, this.type);
            optionsWindow.ShowDialog();
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            if (itemListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            // Select and a list double-click share the same path to fill the current target box.
            addColumnFromListBox();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        { 
            // On failure, this generic alert replaces whatever alert checkValidation showed.
            if (!checkValidation())
            {
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }

            alertTextBlockState(false, "");

            var listCharAndData1 = new List<string>();
            var listCharAndData2 = new List<string>();

            // True selects the raw-column requests, false the summarized-count requests.
            var useCellInputLogic = inputTypeSelectedSheetData();

            if (useCellInputLogic)
            {
                var sheet = SheetManager.getCurSheet();
                // Reloads the sheet's valid contents so the column data reflects the sheet as it
                // is now. Each sample box's text, a header or column name, is mapped back to a
                // column index through listItemContainer.
                SheetManager.setCurrentAllValidContents(sheet);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sample1TextBox.Text), ref listCharAndData1);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sample2TextBox.Text), ref listCharAndData2);
            }

            // Must come before the requests are built, because every request field is read from
            // configElement and not from the controls.
            this.setConfig();

            // The template carries an "@{title}" marker and a next-section div. Regex.Replace
            // substitutes every match of the marker, so sections land in call order only when each
            // inserted fragment brings a new next-section div with it.
            string htmlTXT = HTMLManager.GetHtmlForResultTable();

            try
            {
                // Each test type has two endpoints: one takes the raw column strings plus the
                // event values to count, the other takes the four typed counts. The hypothesized
                // difference text goes to a count field for non-conformity and to a ratio field
                // for proportion.
                switch (engineType)
                {
                    case QI4AEngineType.TestEstimation2PopNonconformity:
                        if (useCellInputLogic)
                        {
                            var apiParam_2PopNonConf = new TestEstimation2POPNONCONFORMINGInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_NON_CONFORMING,
                                Text = listCharAndData1,
                                Text2 = listCharAndData2,
                                EventText = configElement.EventText.Value,
                                EventText2 = configElement.EventText2.Value,
                                HypothesizedCountDifference = configElement.HypothesizedDataDifference.Value,
                                HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked ?? false ? 1:0,
                                EstimationMode = configElement.EstimationMode.Value,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value
                            };

                            // .Result blocks the UI thread until the engine answers. A non-success
                            // code logs the message, shows it in the alert and keeps the window
                            // open.
                            var res_2PopNonConf = mainWindow.WebClient.TestEstimation2POPNONCONFORMINGAsync(apiParam_2PopNonConf).Result;
                            if (res_2PopNonConf.Code != Constant.QI_SUCCESS) {

                                log.Error(res_2PopNonConf.Message);
                                alertTextBlockState(true, res_2PopNonConf.Message);
                                return; 
                            }

                            // The statistics table must be inserted before the interval table,
                            // because each fills the next-section marker in turn.
                            createResultTableAndText(res_2PopNonConf.Contents, ref htmlTXT);
                            createConfidenceIntervalsAndTestsTableAndMakeResult(res_2PopNonConf.Contents, ref htmlTXT);
                        }
                        else
                        {
                            var apiParam_2PopNonConfSummary = new TestEstimation2POPNONCONFORMINGSUMMARYInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_NON_CONFORMING,
                                SampleCount = configElement.SampleCount.Value,
                                SampleCount2 = configElement.SampleCount2.Value,
                                EventCount = configElement.EventCount.Value,
                                EventCount2 = configElement.EventCount2.Value,
                                HypothesizedCountDifference = configElement.HypothesizedDataDifference.Value,
                                HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked ?? false ? 1 : 0,
                                EstimationMode = configElement.EstimationMode.Value,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value
                            };

                            // In every branch, the null check box state counts as unchecked,
                            // because ?? binds tighter than ?: and gives (IsChecked ?? false) ? 1
                            // : 0.
                            var res_2PopNonConfSummary = mainWindow.WebClient.TestEstimation2POPNONCONFORMINGSUMMARYAsync(apiParam_2PopNonConfSummary).Result;
                            if (res_2PopNonConfSummary.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(res_2PopNonConfSummary.Message);
                                alertTextBlockState(true, res_2PopNonConfSummary.Message);
                                return;
                            }

                            createResultTableAndText(res_2PopNonConfSummary.Contents, ref htmlTXT);
                            createConfidenceIntervalsAndTestsTableAndMakeResult(res_2PopNonConfSummary.Contents, ref htmlTXT);
                        }
                        break;
                    case QI4AEngineType.TestEstimation2PopProportion:
                        if (useCellInputLogic)
                        {
                            var apiParam_2PopProp = new TestEstimation2POPPROPORTIONInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_PROPORTION,
                                Text = listCharAndData1,
                                Text2 = listCharAndData2,
                                EventText = configElement.EventText.Value,
                                EventText2 = configElement.EventText2.Value,
                                HypothesizedRatioDifference = configElement.HypothesizedDataDifference.Value,
                                HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked ?? false ? 1 : 0,
                                EstimationMode = configElement.EstimationMode.Value,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value
                            };

                            var res_2PopProp = mainWindow.WebClient.TestEstimation2POPPROPORTIONAsync(apiParam_2PopProp).Result;
                            if (res_2PopProp.Code != Constant.QI_SUCCESS) 
                            {
                                log.Error(res_2PopProp.Message);
                                alertTextBlockState(true, res_2PopProp.Message);
                                return;
                            }

                            createResultTableAndText(res_2PopProp.Contents, ref htmlTXT);
                            createConfidenceIntervalsAndTestsTableAndMakeResult(res_2PopProp.Contents, ref htmlTXT);
                        }
                        else
                        {
                            var apiParam_2PopPropSummary = new TestEstimation2POPPROPORTIONSUMMARYInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_PROPORTION,
                                SampleCount = configElement.SampleCount.Value,
                                SampleCount2 = configElement.SampleCount2.Value,
                                EventCount = configElement.EventCount.Value,
                                EventCount2 = configElement.EventCount2.Value,
                                HypothesizedRatioDifference = configElement.HypothesizedDataDifference.Value,
                                HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked ?? false ? 1 : 0,
                                EstimationMode = configElement.EstimationMode.Value,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value
                            };

                            var res_2PopPropSummary = mainWindow.WebClient.TestEstimation2POPPROPORTIONSUMMARYAsync(apiParam_2PopPropSummary).Result;
                            if (res_2PopPropSummary.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(res_2PopPropSummary.Message);
                                alertTextBlockState(true, res_2PopPropSummary.Message);
                                return;
                            }

                            createResultTableAndText(res_2PopPropSummary.Contents, ref htmlTXT);
                            createConfidenceIntervalsAndTestsTableAndMakeResult(res_2PopPropSummary.Contents, ref htmlTXT);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (QdaEngineException ex)
            {
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
                return;
            }

            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");

            string name = string.Empty;
            // The same display name serves as the status message and as the title of the
            // registered result.
            switch (type)
            {
                case TestEstimationTestType.TwoPopulationNonConformity:
                    name = "Test and CI for Two non-conformity";
                    break;
                case TestEstimationTestType.TwoPopulationProportion:
                    name = "Test and CI for Two Proportion";
                    break;
            }

            var message = name + "를 표시합니다.";
            log.Debug(message);
            ResponseManager.SetStateTextAsync(message, StateTextType.NORMAL);

            // The one id names the report file and identifies the EngineResult, which links the
            // two.
            var id = ProjectManager.GetNewId();
            EngineFunctionType functionType = EngineFunctionType.TEST_ESTIMATION_TWO_POPULATION_ATTRIBUTE;
            string reportFilePath = ProjectManager.GetReportFileName(functionType, id, HTMLManager.REPORT_FILE_RESULT);
            // Writes the finished HTML, replacing any existing file at that path.
            System.IO.File.WriteAllText(reportFilePath, htmlTXT);

            var reEngine = new EngineResult()
            {
                Id = id,
                EngineFunctionType = functionType,
                ReportFilePaths = new List<string>() { reportFilePath },
                Title = name,
            };
            // After the result is handed to the main window, Close() raises Window_Closing, which
            // saves the settings again.
            mainWindow.EngineResultAdd(reEngine);

            Close();
        }

        /// <summary>
        /// Builds the "Statistics" table, one row per sample labelled with its characteristic name,
        /// and the result-text line, then fills the template title and next two sections. Values on
        /// results are bound at run time, and each (string) cast throws if the member is missing or
        /// is not a string.
        /// </summary>
        private void createResultTableAndText(dynamic results, ref string htmlTXT)
        {
            var useCellInputLogic = inputTypeSelectedSheetData();
            var characteristicItemName = setCharacteristicItemName();

            var header = new List<string>();
            var firstFiledString = new List<string>();
            var bodyString = new List<string>();
            
            switch (type)
            {
                // The non-conformity row is X (events) and Sample p (event rate). The proportion
                // row below adds N (count). bodyString is flat and row-major, so proportion gives
                // [E1, N1, p1, E2, N2, p2] under a four-column header whose first column comes
                // from firstFiledString.
                case TestEstimationTestType.TwoPopulationNonConformity:
                    header.Add("Sample");
                    header.Add("X");
                    header.Add("Sample p");

                    for (int i = 0; i < 2; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                firstFiledString.Add(characteristicItemName[0]);
                                bodyString.Add((string)results.Sample1.Event);
                                bodyString.Add((string)results.Sample1.EventRate);
                                break;
                            case 1:
                                firstFiledString.Add(characteristicItemName[1]);
                                bodyString.Add((string)results.Sample2.Event);
                                bodyString.Add((string)results.Sample2.EventRate);
                                break;
                        }
                    }
                    break;
                case TestEstimationTestType.TwoPopulationProportion:
                    header.Add("Sample");
                    header.Add("X");
                    header.Add("N");
                    header.Add("Sample p");

                    for (int i = 0; i < 2; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                firstFiledString.Add(characteristicItemName[0]);
                                bodyString.Add((string)results.Sample1.Event);
                                bodyString.Add((string)results.Sample1.Count);
                                bodyString.Add((string)results.Sample1.EventRate);
                                break;
                            case 1:
                                firstFiledString.Add(characteristicItemName[1]);
                                bodyString.Add((string)results.Sample2.Event);
                                bodyString.Add((string)results.Sample2.Count);
                                bodyString.Add((string)results.Sample2.EventRate);
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
            
            string name = string.Empty;
            switch (type)
            {
                case TestEstimationTestType.TwoPopulationNonConformity:
                    name = "N";
                    break;
                case TestEstimationTestType.TwoPopulationProportion:
                    name = "P";
                    break;
            }

            // For example, with names "Line A" and "Line B", proportion gives "P(Line A) - P(Line
            // B)".
            var title = name + "(" + characteristicItemName[0] + ") - "
                + name + "(" + characteristicItemName[1] + ")";

            var resultText = new List<string>();
            string appendTitle = string.Empty;
            switch (type)
            {
                case TestEstimationTestType.TwoPopulationNonConformity:
                    appendTitle = "Test and CI for Two non-conformity";
                    // Only non-conformity reports a sample size, taken from results.Count.
                    resultText.Add(string.Format("Sample Size = {0}, Difference = {1}", results.Count, title));
                    break;
                case TestEstimationTestType.TwoPopulationProportion:
                    appendTitle = "Test and CI for Two Proportion";
                    resultText.Add("Difference = " + title);
                    break;
            }

            // For example, "Test and CI for Two Proportion: Line A, Line B".
            appendTitle = appendTitle + ": " + characteristicItemName[0] + ", " + characteristicItemName[1];

            string table1 = HTMLManager.CreateIncludeThTableHTML(header, firstFiledString, bodyString, null, "Statistics").ToString();

            htmlTXT = Regex.Replace(htmlTXT, "@{title}", appendTitle);
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", HTMLManager.CreateResultTextHTML(resultText).ToString());
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", table1);
        }

        /// <summary>
        /// Builds the one-row "difference" table: the estimate, then interval columns chosen by
        /// estimation mode, then Z and P-Value when a hypothesis test ran. It also adds a sentence
        /// giving the test decision.
        /// </summary>
        private void createConfidenceIntervalsAndTestsTableAndMakeResult(dynamic results, ref string htmlTXT)
        {
            var characteristicItemName = setCharacteristicItemName();

            var header = new List<string>();
            var firstFiledString = new List<string>();
            var bodyString = new List<string>();

            var estimationMode = configElement.EstimationMode.Value;
            // The level is stored as a fraction. For "0.95", this gives 95 for labels such as "95%
            // CI", and alpha below becomes 1 − 0.95 = 0.05.
            double confidenceLevel = Double.Parse(configElement.ConfidenceLevel.Value) * 100;
            var hypothesizedDataDifference = configElement.HypothesizedDataDifference.Value;

            double alpha = 1 - Convert.ToDouble(configElement.ConfidenceLevel.Value);

            var confidenceIntervanlTableTitle = string.Format("{0}% Confidence Intervals", confidenceLevel);

            header.Add("");
            firstFiledString.Add("difference");
            header.Add("Estimated");
            switch (type)
            {
                case TestEstimationTestType.TwoPopulationNonConformity:
                    bodyString.Add(string.Format("{0}", results.EstimatedCountDifference));
                    break;
                case TestEstimationTestType.TwoPopulationProportion:
                    bodyString.Add(string.Format("{0}", results.EstimatedRatioDifference));
                    break;
            }

            // Mode 1 shows a two-sided interval, mode 2 only the upper bound and mode 3 only the
            // lower bound. Any other value adds no interval column.
            switch (estimationMode)
            {
                case 1:
                    header.Add(string.Format("{0}% CI", confidenceLevel));
                    bodyString.Add(string.Format("({0}, {1})", results.ConfidenceInterval.LowerBound, results.ConfidenceInterval.UpperBound));
                    break;
                case 2:
                    header.Add(string.Format("{0}% Upper Bound", confidenceLevel));
                    bodyString.Add(string.Format("{0}", results.ConfidenceInterval.UpperBound));
                    break;
                case 3:
                    header.Add(string.Format("{0}% Lower Bound", confidenceLevel));
                    bodyString.Add(string.Format("{0}", results.ConfidenceInterval.LowerBound));
                    break;
                default:
                    break;
            }

            var testCoditionTitle = new List<string>();
            Double P = 0;

            // The test columns and the decision appear only when the box is checked and the
            // engine's P text parses as a number. For example, P = 0.032 with alpha 0.05 rejects
            // the null hypothesis, and P = 0.2 retains it.
            if ((hypothesisTestCheckBox.IsChecked ?? false) && Double.TryParse(results.P, out P))
            {
                header.Add("Z");
                header.Add("P-Value");
                bodyString.Add(string.Format("{0}", results.Z));
                bodyString.Add(string.Format("{0}", results.P));

                string testCondiction = "";
                // The conclusion wording follows the same mode as the interval: mode 1 says the
                // two differ or not, mode 2 says smaller or not, mode 3 says larger or not.
                switch (configElement.EstimationMode.Value)
                {
                    case 1:
                        if (P < alpha)
                        {
                            testCondiction = "(와)과 차이가 있다.";
                        }
                        else
                        {
                            testCondiction = "(와)과 차이가 없다.";
                        }
                        break;
                    case 2:
                        if (P < alpha)
                        {
                            testCondiction = "보다 작아졌다.";
                        }
                        else
                        {
                            testCondiction = "보다 작아지지 않았다.";
                        }
                        break;
                    case 3:
                        if (P < alpha)
                        {
                            testCondiction = "보다 커졌다.";
                        }
                        else
                        {
                            testCondiction = "보다 커지지 않았다.";
                        }
                        break;
                }

                string reject;
                // The word inserted as the decision is chosen by P < alpha. Equality counts as not
                // rejecting.
                if (P < alpha) { reject = "기각"; }
                else { reject = "채택"; }

                string sign = "";
                // The sign describes the alternative hypothesis shown in the table title and
                // matches the estimation mode.
                switch (configElement.EstimationMode.Value)
                {
                    case 1:
                        sign = "≠";
                        break;
                    case 2:
                        sign = "<;";
                        break;
                    case 3:
                        sign = ">";
                        break;
                }

                confidenceIntervanlTableTitle = confidenceIntervanlTableTitle + "and Test for difference = "
                    + hypothesizedDataDifference + " (vs " + sign + " " + hypothesizedDataDifference + ")";

                switch (type)
                {
                    case TestEstimationTestType.TwoPopulationNonConformity:
                        // The sentence names both samples, quotes P as the engine returned it, and
                        // compares population non-conforming counts here or population defect
                        // rates in the proportion case.
                        testCoditionTitle.Add(string.Format("{0}, {1}(은)는 P={2}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {3}, {4}의 모부적합품수는 {5}의 모부적합품수{6}"
                            , characteristicItemName[0], characteristicItemName[1], (string)results.P, reject, characteristicItemName[0], characteristicItemName[1], testCondiction));
                        break;
                    case TestEstimationTestType.TwoPopulationProportion:
                        testCoditionTitle.Add(string.Format("{0}, {1}(은)는 P={2}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {3}, {4}의 모불량률은 {5}의 모불량률{6}"
                            , characteristicItemName[0], characteristicItemName[1], (string)results.P, reject, characteristicItemName[0], characteristicItemName[1], testCondiction));
                        break;
                }
            }

            string table1 = HTMLManager.CreateIncludeThTableHTML(header, firstFiledString, bodyString, null, confidenceIntervanlTableTitle).ToString();

            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", table1);

            // Repeats the earlier condition, so the conclusion section is inserted only when
            // testCoditionTitle was filled.
            if ((hypothesisTestCheckBox.IsChecked ?? false) && Double.TryParse(results.P, out P))
            {
                htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", HTMLManager.CreateResultsTableHTML(testCoditionTitle, 20));
            }
        }

        /// <summary>
        /// Always returns exactly two names, so callers can read [0] and [1]. In worksheet mode, a
        /// non-empty configured characteristic name wins over the sample box text. User-input mode
        /// uses two fixed labels.
        /// </summary>
        private IList<string> setCharacteristicItemName()
        {
            var name = new List<string>();

            if (inputTypeSelectionComboBox.SelectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
            {
                name.Add(string.IsNullOrEmpty(configElement.CharacteristicItem.Value) ?  $"{sample1TextBox.Text}" : $"{configElement.CharacteristicItem.Value}" );
                name.Add(string.IsNullOrEmpty(configElement.CharacteristicItem2.Value) ?  $"{sample2TextBox.Text}" : $"{configElement.CharacteristicItem2.Value}" );
            }
            else
            {
                name.Add("측정 항목 1");
                name.Add("측정 항목 2");
            }

            return name;
        }

        /// <summary>
        /// Checks the active mode's inputs and returns false on the first problem. Summarized-mode
        /// failures set their own alert. Worksheet mode needs at least one listed column and both
        /// event values, but does not check the sample boxes. A checked hypothesis test needs a
        /// difference in either mode.
        /// </summary>
        private bool checkValidation()
        {
            var cellValidData = inputTypeSelectedSheetData();

            if (cellValidData)
            {
                if (listItemContainer.Count == 0 || sampleEventValue1TextBox.Text == "" || sampleEventValue2TextBox.Text == "")
                {
                    return false;
                }
            }
            else
            {
                int parsed;
                double parsedDifference;
                if (numberOfEvents1TextBox.Text == "" || numberOfEvents2TextBox.Text == "")
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }
                else if (numberOfTrials1TextBox.Text == "" || numberOfTrials2TextBox.Text == "")
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }
                else if (!int.TryParse(numberOfEvents1TextBox.Text, out parsed) || !int.TryParse(numberOfTrials1TextBox.Text, out parsed)
                    || !int.TryParse(numberOfEvents2TextBox.Text, out parsed) || !int.TryParse(numberOfTrials2TextBox.Text, out parsed))
                {
                    alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                    return false;
                }
                else if (int.Parse(numberOfEvents1TextBox.Text) > int.Parse(numberOfTrials1TextBox.Text)
                    || int.Parse(numberOfEvents2TextBox.Text) > int.Parse(numberOfTrials2TextBox.Text))
                {
                    alertTextBlockState(true, "사건 발생 횟수는 시행 횟수보다 작거나 같아야 합니다.");
                    return false;
                }
                else
                {
                    switch (type)
                    {
                        case TestEstimationTestType.TwoPopulationNonConformity:
                            // Non-conformity needs equal trial counts, so 50 and 60 are rejected.
                            if (int.Parse(numberOfTrials1TextBox.Text) != int.Parse(numberOfTrials2TextBox.Text))
                            {
                                alertTextBlockState(true, "두 표본의 시행 횟수는 동일해야 합니다.");
                                return false;
                            }
                            break;
                        case TestEstimationTestType.TwoPopulationProportion:
                            // A parseable difference must lie strictly between -1 and 1, so 1 and
                            // -1 both fail. Text that does not parse passes this check.
                            if (double.TryParse(hypothesizedDataDifferenceTextBox.Text, out parsedDifference) && (parsedDifference <= -1 || parsedDifference >= 1))
                            {
                                alertTextBlockState(true, "귀무 가설에서의 비율 차이는 -1보다 크고 1보다 작아야 합니다.");
                                return false;
                            }
                            break;
                        default:
                            break;
                    }
                    
                }
            }

            
            
            if (hypothesisTestCheckBox.IsChecked ?? false)
            {
                if (hypothesizedDataDifferenceTextBox.Text == "")
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True only for the worksheet index. An unrecognized index logs and is treated as typed
        /// input.
        /// </summary>
        private bool inputTypeSelectedSheetData()
        {
            switch (inputTypeSelectionComboBox.SelectedIndex)
            {
                case (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET:
                    return true;
                case (int)TestEstimationColumnUserInputType.USER_INPUT:
                    return false;
                default:
                    log.Error("인풋 데이터 타입이 올바르게 선택되지 않았습니다.");
                    return false;
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The handler works only when raised by a ListBox. The pick itself always reads
            // itemListBox.
            ListBox itemListBoxHost = sender as ListBox;
            if (itemListBoxHost == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            addColumnFromListBox();
        }

        /// <summary>
        /// Puts the selected column into the current target box, showing the header or the column
        /// name when the header is empty. It clears any error styling on that box and moves the
        /// target to the other box. For example, picking "Weight" fills sample 1, and the next pick
        /// goes to sample 2.
        /// </summary>
        private void addColumnFromListBox()
        {
            if (itemListBox.SelectedIndex == -1) { alertTextBlockState(true, "컬럼이 선택되지 않았습니다."); return; }

            // Valid only because list position and container position match after
            // inputColumnreadItemListBox.
            var item = listItemContainer[itemListBox.SelectedIndex];

            if (itemListBox.SelectedIndex == -1) { alertTextBlockState(true, "컬럼이 선택되지 않았습니다."); return; }

            var tempTextBox = targetTextBox.Peek();
            
            if (item.columnData == string.Empty)
            {
                tempTextBox.Text = item.columnName;
            }
            else
            {
                tempTextBox.Text = item.columnData;
            }

            // Restores the original border so a previous validation highlight disappears once a
            // value is filled in.
            TextboxTool.resetTextBox(tempTextBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
            targetTextBoxGoNext();
        }

        /// <summary>
        /// Disables the hypothesized-difference input while no test is requested. checkValidation
        /// ignores that field in this state.
        /// </summary>
        private void hypothesisTestCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            hypothesizedDataDifferenceTextBlock.Foreground = Brushes.Gray;
            hypothesizedDataDifferenceTextBlock.IsEnabled = false;
            hypothesizedDataDifferenceTextBox.IsEnabled = false;
        }

        private void hypothesisTestCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            hypothesizedDataDifferenceTextBlock.Foreground = Brushes.Black;
            hypothesizedDataDifferenceTextBlock.IsEnabled = true;
            hypothesizedDataDifferenceTextBox.IsEnabled = true;
        }

        private void inputTypeSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns when the grid field is not yet assigned, as happens if the event fires while
            // InitializeComponent is still building the window.
            if (eachSampleDataInputGird == null) { return; }

            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
        }

        /// <summary>
        /// Rotates the queue until the focused box is at the front, so the next pick fills the box
        /// the user clicked. The loop is bounded by the queue length. A text box outside the queue
        /// rotates it a full cycle, back to the same front.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null) { return; }

            for (int i = 0; i < targetTextBox.Count(); i++)
            {
                if (textBox.Equals(targetTextBox.Peek())) { break; }
                else { targetTextBoxGoNext(); }
            }
        }

        /// <summary>
        /// Highlights the current target box only while the pointer is over a list item, and
        /// restores its normal background otherwise. This also replaces the highlight set by
        /// targetTextBoxGoNext as soon as the mouse moves away.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            var targetTB = targetTextBox.Peek();

            foreach (ListBoxItem lbitem in itemListBox.Items)
            {
                if (lbitem.IsMouseOver)
                {
                    targetTB.Background = ResourceManager.TargetTextBoxBackGroundBrush;
                    return;
                }
            }

            targetTB.Background = inputTextBoxOrigBackGroundBrush;
        }
    }
}
