/*
 * Runs a two-sample test with confidence intervals for either defect counts or defect rates, and
 * turns the engine's answer into an HTML report. The TestEstimationTestType given to the
 * constructor picks which one. Input comes either from columns of the current worksheet or from
 * four typed counts, and the input-type combo box index decides which. Worksheet columns are
 * picked from a list box into a rotating queue of four target text boxes. Settings live in
 * configElement: they are loaded into the controls at construction and written back by setConfig
 * on OK and on close. okButton_Click validates, gathers data, calls the matching web client
 * method, and runs createResultTableAndText and then
 * createConfidenceIntervalsAndTestsTableAndMakeResult on the template before the report file is
 * written and handed to the main window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonQILibrary.Models;
using NLog;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using QI4A.Classes;
using QIEngineWrapper;

namespace QI4A
{
    /// <summary>
    /// TestEstimationTwoPopulationDefectsAndRateWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TestEstimationTwoPopulationDefectsAndRateWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set once in initValues; it selects the config section, the engine call, the labels, the
        /// table layout and the report title used everywhere in the window.
        /// </summary>
        public TestEstimationTestType type { get; private set; }
        /// <summary>
        /// Settings section for this test. Controls are filled from it at construction and written
        /// back by setConfig. okButton_Click builds every engine request from it rather than from
        /// the controls, so setConfig has to run before a request is built.
        /// </summary>
        public TwoSampleDefectsRateTest configElement { get; set; }
        /// <summary>
        /// Decides which pair of web client calls okButton_Click uses; initValues sets it in the
        /// same switch case as type, so the two always match.
        /// </summary>
        public QI4AEngineType engineType { get; private set; }
        /// <summary>
        /// One entry per distinct worksheet column, sorted by column index. The rows of itemListBox
        /// are added in this same order, so a list box SelectedIndex indexes this list directly.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();


        /// <summary>
        /// Resolved by the field initializer before the constructor body runs; Single throws unless
        /// exactly one MainWindow is open. It supplies the web client and receives the finished
        /// result.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// OPTION holds only until initValues replaces it with the help key for the chosen test
        /// type.
        /// </summary>
        public HelpDocumentKeyType HelpDocumentKeyType { get; set; } = HelpDocumentKeyType.OPTION;

        /// <summary>
        /// Border and background of sample1TextBox captured in initValues before any highlighting;
        /// they restore target boxes after highlighting or error marking.
        /// </summary>
        public Brush inpuTextBoxOrigBorderBrush;
        public Thickness inpuTextBoxOrigBorderThickness;
        public Brush inputTextBoxOrigBackGroundBrush;
        /// <summary>
        /// Rotating queue of the four column-target text boxes. The head is the box the next list
        /// pick fills and the one that gets highlighted. Rotation dequeues and re-enqueues, so the
        /// count stays four.
        /// </summary>
        private Queue<TextBox> targetTextBox = new Queue<TextBox>();
        private string htmlName = string.Empty;

        /// <summary>
        /// Order matters: initValues sets type and configElement, which the next two calls read.
        /// optionValueInit restores the saved combo box index before initUIElement lays out panels
        /// for that index.
        /// </summary>
        public TestEstimationTwoPopulationDefectsAndRateWindow(TestEstimationTestType _type)
        {
            InitializeComponent();

            initValues(_type);
            InitLangugeResource();
            optionValueInit();
            initUIElement();

            // Attached only after every control holds its initial value.
            TextboxErrorControl.MakeTextboxErrorControl(this);
        }

        private void initValues(TestEstimationTestType _type)
        {
            type = _type;
            // Taken before any highlight is applied, so these values stand for the plain look
            // shared by all target boxes.
            inpuTextBoxOrigBorderBrush = sample1TextBox.BorderBrush;
            inpuTextBoxOrigBorderThickness = sample1TextBox.BorderThickness;
            inputTextBoxOrigBackGroundBrush = sample1TextBox.Background;

            // Enqueue order is the fill order for list picks: sample 1, sample 2, frequencies 1,
            // frequencies 2.
            targetTextBox.Enqueue(sample1TextBox);
            targetTextBox.Enqueue(sample2TextBox);
            targetTextBox.Enqueue(frequencies1TextBox);
            targetTextBox.Enqueue(frequencies2TextBox);

            // Only these two types set configElement, htmlName, engineType and the help key, which
            // later methods read.
            switch (type)
            {
                case TestEstimationTestType.TwoPopulationDefects:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleDefects;
                    htmlName = "twoSampleDefects_result.html";
                    engineType = QI4AEngineType.TestEstimation2PopDefects;
                    this.HelpDocumentKeyType = HelpDocumentKeyType.TestingAndEstimation_TWO_Z;
                    break;

                case TestEstimationTestType.TwoPopulationRate:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleRate;
                    htmlName = "twoSampleRate_result.html";
                    engineType = QI4AEngineType.TestEstimation2PopRate;
                    this.HelpDocumentKeyType = HelpDocumentKeyType.TestingAndEstimation_TWO_RATE;
                    break;
            }
        }

        /// <summary>
        /// Fills control captions from the shared resource table. Only the title and the
        /// hypothesized-difference label depend on type, so initValues must have run first.
        /// </summary>
        private void InitLangugeResource()
        {

            eachSampleComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemEachSampleIsInItsOwnColumn");
            summarizedDataComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedData");

            sample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSample1");
            sample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSample2");

            summarizedDataSample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample1");
            summarizedDataSample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample2");

            hypothesisTestCheckBox.Content = ResourceManager.resources.GetString("checkBoxHypothesisTest");

            switch (type)
            {
                case TestEstimationTestType.TwoPopulationDefects:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectsC");
                    hypothesizedDataDifferenceTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedSizeDifference");
                    break;

                case TestEstimationTestType.TwoPopulationRate:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationDefectsPerUnitU");
                    hypothesizedDataDifferenceTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedRatioDifference");
                    break;
            }

            numberOfEventsTextBlock.Text = ResourceManager.resources.GetString("textBlockNumberOfEvents");
            numberOfTrialsTextBlock.Text = ResourceManager.resources.GetString("textBlockNumberOfTrials");

            frequencies1TextBlock.Text = ResourceManager.resources.GetString("textBlockFrequencies1");
            frequencies2TextBlock.Text = ResourceManager.resources.GetString("textBlockFrequencies2");

            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");

        }

        /// <summary>
        /// Hides the typed-count grid first; setSelectionChangedComboBoxUI then recomputes all
        /// panel visibility for the restored index.
        /// </summary>
        private void initUIElement()
        {
            eachSampleComboBoxItem.Visibility = Visibility.Visible;
            summarizedDataInputGird.Visibility = Visibility.Collapsed;

            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);

            // inputColumnreadItemListBox clears before filling, so reading the sheet again here
            // rebuilds the list rather than duplicating it.
            if (inputTypeSelectionComboBox.SelectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
            {  
                if (inputColumnreadItemListBox() == 0)
                {
                    // With no readable columns, both OK and Select are disabled, so nothing can be
                    // picked or run.
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");

                    okButton.IsEnabled = false;
                    selectButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Switches between the worksheet panels (samples plus frequencies) and the typed-count
        /// panel, keyed on the combo box index.
        /// </summary>
        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            switch (selectedIndex)
            {
                case (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET:
                    eachSampleDataInputGird.Visibility = Visibility.Visible;
                    summarizedDataInputGird.Visibility = Visibility.Collapsed;
                    frequenciesGrid.Visibility = Visibility.Visible;

                    // Each switch into sheet mode rereads the current sheet, so the list shows the
                    // sheet as it is at that moment.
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
                    frequenciesGrid.Visibility = Visibility.Collapsed;

                    // Typed counts need no sheet, so OK is enabled and any earlier no-data alert
                    // is cleared.
                    okButton.IsEnabled = true;
                    alertTextBlockState(false, "");
                    break;

                default:
                    // Any other index only logs; the panels keep their previous visibility.
                    log.Error("비 정상적인 인덱스입니다.");
                    break;
            }
        }

        //리스트 박스에 미리 오픈했던 워크시트의 컬럼을 넣어준다.
        private int inputColumnreadItemListBox()
        {
            listItemContainer.Clear();
            itemListBox.Items.Clear();

            var tempWs = SheetManager.getCurSheet();

            // Loads the sheet's valid cells into SheetManager.sheetAllValidCells, which the loop
            // below walks; false means there are no valid cells.
            if (!SheetManager.setCurrentAllValidContents(tempWs))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                okButton.IsEnabled = false;
                return 0;
            }

            // Cells arrive one per filled cell, so a column appears once per filled cell; the
            // inner scan keeps only its first occurrence. Example: cells in columns 2, 0, 2 yield
            // entries for 2 and 0.
            foreach (var cell in SheetManager.sheetAllValidCells)
            {
                int cellCol = cell.Column;
                bool isPass = false;

                // Cell의 Column이 중복되지 않도록 스킵하기 위해서.
                foreach (var item in listItemContainer)
                {
                    if (item.index == cellCol)
                    {
                        isPass = true;
                    }
                }
                if (isPass == false)
                {


                    //중복되는건 스킵한다 계속
                    var cellDataString = string.Empty;
                    try
                    {
                        // Row 0 of the column is treated as its header. A null header cell leaves
                        // the string empty, which addColumnFromListBox later checks.
                        if (tempWs.Cells[0, cellCol].Data != null)
                        {
                            cellDataString = tempWs.Cells[0, cellCol].Data.ToString();
                        }

                        //실제로 listbox에 넣을 객체를 만든다.
                        var name = SheetManager.sheetColumns.Where(z => z.Item1 == cellCol).Single().Item2;
                        var listItem = new SheetManager.ColumnItemForList(cellCol, name, cellDataString);

                        //리스트 박스에 넣을 컨테이터에 만들어진 객체를 넣는다.
                        listItemContainer.Add(listItem);


                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                        return 0;
                    }
                }
            }

            //인덱스 순서대로 리스트 박스에 들어가도록 정렬한다.
            listItemContainer = listItemContainer.OrderBy(x => x.index).ToList();

            //리스트 박스에 항목을 넣는다.
            foreach (var item in listItemContainer)
            {
                var listBoxItem = new ListBoxItem();
                // The name is padded to six characters and the header follows. Example: name A
                // with header Weight shows as A, five spaces, then Weight.
                listBoxItem.Content = item.columnName.PadRight(6) + item.columnData.ToString();
                itemListBox.Items.Add(listBoxItem);
            }

            return listItemContainer.Count;
        }

        /// <summary>
        /// Copies saved settings into the controls and returns false if any read throws, leaving
        /// the later controls unfilled. Setting SelectedIndex first can raise SelectionChanged,
        /// which lays out the panels before the other values arrive.
        /// </summary>
        private bool optionValueInit()
        {
            try
            {
                inputTypeSelectionComboBox.SelectedIndex = configElement.ComboBoxSelectedIndex.Value;

                hypothesisTestCheckBox.IsChecked = configElement.HypothesisTestIsChecked.IsChecked;
                hypothesizedDataDifferenceTextBox.Text = configElement.HypothesizedDataDifference.Value;
                
                numberOfTrials1TextBox.Text = configElement.SampleCount.Value;
                numberOfTrials2TextBox.Text = configElement.SampleCount2.Value;
                numberOfEvents1TextBox.Text = configElement.EventCount.Value;
                numberOfEvents2TextBox.Text = configElement.EventCount2.Value;

                frequencies1TextBox.Text = configElement.Frequencies1.Value;
                frequencies2TextBox.Text = configElement.Frequencies2.Value;

            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves the head to the tail, restores that box's background and highlights the new head,
        /// then returns the former head. Example: from sample1, sample2, freq1, freq2, the head
        /// becomes sample2 and sample1 loses its highlight.
        /// </summary>
        private TextBox targetTextBoxGoNext()
        {
            var curTextBox = targetTextBox.Dequeue();

            targetTextBox.Enqueue(curTextBox);

            curTextBox.Background = inputTextBoxOrigBackGroundBrush;
            targetTextBox.Peek().Background = ResourceManager.TargetTextBoxBackGroundBrush;

            return curTextBox;
        }

        /// <summary>
        /// Hidden, rather than Collapsed, keeps the alert's layout space while no message is shown.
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
        /// A left-button press anywhere on the window starts dragging it.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {

            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// Always stores the mode, the checkbox and the hypothesized difference, but only the
        /// inputs of the active mode, so the other mode's saved values carry over untouched. Runs
        /// on OK before the request is built and again on close.
        /// </summary>
        private void setConfig()
        {
            configElement.ComboBoxSelectedIndex.Value = inputTypeSelectionComboBox.SelectedIndex;

            configElement.HypothesisTestIsChecked.IsChecked = hypothesisTestCheckBox.IsChecked;
            configElement.HypothesizedDataDifference.Value = hypothesizedDataDifferenceTextBox.Text;

            switch (inputTypeSelectionComboBox.SelectedIndex)
            {
                case (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET:
                    configElement.Frequencies1.Value = frequencies1TextBox.Text;
                    configElement.Frequencies2.Value = frequencies2TextBox.Text;
                    break;

                case (int)TestEstimationColumnUserInputType.USER_INPUT:
                    configElement.SampleCount.Value = numberOfTrials1TextBox.Text;
                    configElement.SampleCount2.Value = numberOfTrials2TextBox.Text;
                    configElement.EventCount.Value = numberOfEvents1TextBox.Text;
                    configElement.EventCount2.Value = numberOfEvents2TextBox.Text;
                    break;
            }
        }

        /// <summary>
        /// Saving here means Cancel and the close button also keep the current entries in the
        /// config.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            setConfig();
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // Modal, so this window waits until the options dialog closes. ConfidenceLevel,
            // EstimationMode and the characteristic names are only read in this window, never set.
            var win = new TestEstimationOptionsWindow(this, type, 0);

            win.ShowDialog();
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            if (itemListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            addColumnFromListBox();
        }

        /// <summary>
        /// Validates, collects sheet columns in sheet mode, saves settings, calls the engine,
        /// builds the report HTML, saves it as a report file, hands it to the main window and
        /// closes. An engine failure returns early and leaves the window open.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!checkValidation())
            {
                // This generic text replaces whichever more specific alert checkValidation has
                // just shown.
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }

            alertTextBlockState(false, "");

            var sample1Data = new List<string>();
            var sample2Data = new List<string>();
            var frequencies1Data = new List<string>();
            var frequencies2Data = new List<string>();

            var isSheetDataType = inputTypeSelectedSheetData();

            if (isSheetDataType)
            {
                // Reloads the valid cells so the column reads below see the sheet's current
                // contents, not those from when the list was built.
                SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());

                // Each target box holds a header or a column name. TextboxTool.getColumnIndex
                // resolves that text against listItemContainer to a column index, and the column's
                // valid cells are copied as strings into the list.
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sample1TextBox.Text), ref sample1Data);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sample2TextBox.Text), ref sample2Data);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, frequencies1TextBox.Text), ref frequencies1Data);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, frequencies2TextBox.Text), ref frequencies2Data);
            }

            // Must come before the request objects, which take the hypothesized difference and the
            // counts from configElement rather than from the text boxes.
            setConfig();

            // Template whose placeholders the two create methods fill, in the order they are
            // called.
            var html = HTMLManager.GetHtmlForResultTable();

            try
            {
                switch (engineType)
                {
                    case QI4AEngineType.TestEstimation2PopDefects:
                        if (isSheetDataType)
                        {
                            // Sheet-mode request carrying the raw values and frequencies of both
                            // samples; the checkbox is sent as 1 when checked and 0 otherwise.
                            var input = new TestEstimation2POPDEFECTInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_DEFECT, 
                                Measures = sample1Data,
                                Measures2 = sample2Data,
                                Frequencies = frequencies1Data,
                                Frequencies2 = frequencies2Data,
                                HypothesizedCountDifference = configElement.HypothesizedDataDifference.Value,
                                HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked == true ? 1 : 0,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value,
                                EstimationMode = configElement.EstimationMode.Value
                            };

                            // .Result waits synchronously for the reply, so the window cannot
                            // respond until the engine answers.
                            var output = mainWindow.WebClient.TestEstimation2POPDEFECTAsync(input).Result;

                            // A non-success code shows the engine's message in the alert and
                            // leaves the window open for correction.
                            if (output.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(output.Message);
                                alertTextBlockState(true, output.Message);
                                return;
                            }

                            // Result table first, then intervals and tests; the second method
                            // fills placeholders left in the HTML by the first.
                            createResultTableAndText(output.Contents, ref html);
                            createConfidenceIntervalsAndTestsTableAndMakeResult(output.Contents, ref html);
                        }

                        else
                        {
                            // Typed-count request. The counts come from configElement, which
                            // setConfig has just filled from the text boxes.
                            var input = new TestEstimation2POPDEFECTSUMMARYInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_DEFECT,
                                SampleCount = configElement.SampleCount.Value,
                                SampleCount2 = configElement.SampleCount2.Value,
                                EventCount = configElement.EventCount.Value,
                                EventCount2 = configElement.EventCount2.Value,
                                HypothesizedCountDifference = configElement.HypothesizedDataDifference.Value,
                                HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked == true ? 1 : 0,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value,
                                EstimationMode = configElement.EstimationMode.Value
                            };

                            var output = mainWindow.WebClient.TestEstimation2POPDEFECTSUMMARYAsync(input).Result;

                            if (output.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(output.Message);
                                alertTextBlockState(true, output.Message);
                                return;
                            }

                            createResultTableAndText(output.Contents, ref html);
                            createConfidenceIntervalsAndTestsTableAndMakeResult(output.Contents, ref html);
                        }

                        break;

                    case QI4AEngineType.TestEstimation2PopRate:
                        if (isSheetDataType)
                        {
                            // Same shape as the defect request, but sent in the rate test mode
                            // with the difference as a ratio difference.
                            var input = new TestEstimation2POPDEFECTRATEInput()
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_DEFECT_RATE,
                                Measures = sample1Data,
                                Measures2 = sample2Data,
                                Frequencies = frequencies1Data,
                                Frequencies2 = frequencies2Data,
                                HypothesizedRatioDifference = configElement.HypothesizedDataDifference.Value,
                                HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked == true ? 1 : 0,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value,
                                EstimationMode = configElement.EstimationMode.Value
                            };

                            var output = mainWindow.WebClient.TestEstimation2POPDEFECTRATEAsync(input).Result;

                            if (output.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(output.Message);
                                alertTextBlockState(true, output.Message);
                                return;
                            }

                            createResultTableAndText(output.Contents, ref html);
                            createConfidenceIntervalsAndTestsTableAndMakeResult(output.Contents, ref html);
                        }

                        else
                        {
                            var input = new TestEstimation2POPDEFECTRATESUMMARYInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_DEFECT_RATE,
                                SampleCount = configElement.SampleCount.Value,
                                SampleCount2 = configElement.SampleCount2.Value,
                                EventCount = configElement.EventCount.Value,
                                EventCount2 = configElement.EventCount2.Value,
                                HypothesizedRatioDifference = configElement.HypothesizedDataDifference.Value,
                                HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked == true ? 1 : 0,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value,
                                EstimationMode = configElement.EstimationMode.Value
                            };

                            var output = mainWindow.WebClient.TestEstimation2POPDEFECTRATESUMMARYAsync(input).Result;

                            if (output.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(output.Message);
                                alertTextBlockState(true, output.Message);
                                return;
                            }

                            createResultTableAndText(output.Contents, ref html);
                            createConfidenceIntervalsAndTestsTableAndMakeResult(output.Contents, ref html);
                        }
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

            // This title goes to the status text and the result entry; unlike the report heading
            // it carries no characteristic names.
            var title = string.Empty;

            switch (type)
            {
                case TestEstimationTestType.TwoPopulationDefects:
                    title = "Test and CI for Two Defect";
                    break;

                case TestEstimationTestType.TwoPopulationRate:
                    title = "Test and CI for Two Rate";
                    break;
            }

            var message = title + "를 표시합니다.";

            log.Debug(message);
            ResponseManager.SetStateTextAsync(message, StateTextType.NORMAL);

            //결과를 파일로 저장하기 위한 코드
            var id = ProjectManager.GetNewId();
            var functionType = EngineFunctionType.TEST_ESTIMATION;
            var reportFilePath = ProjectManager.GetReportFileName(functionType, id, HTMLManager.REPORT_FILE_RESULT);
            System.IO.File.WriteAllText(reportFilePath, html);
            //파일로 저장하기 위한 코드 끝

            //파일을 추가하기 위해서 객체를 생성
            var result = new EngineResult
            {
                Id = id,
                EngineFunctionType = functionType,
                ReportFilePaths = new List<string>() { reportFilePath },
                Title = title
            };           

            // Closing after registering the result runs Window_Closing, so setConfig runs a second
            // time.
            mainWindow.EngineResultAdd(result, null);
            Close();
        }

        /// <summary>
        /// createResultTableAndText
        /// </summary>
        /// <param name="results"></param>
        /// <param name="htmlTXT"></param>
        private void createResultTableAndText(dynamic results, ref string htmlTXT)
        {
            inputTypeSelectedSheetData();
            var characteristicNames = setCharacteristicItemName();

            var xTableTitle = new List<string>();
            IList<string> xTableSampleNames = new List<string>();
            IList<string> xTableData = new List<string>();

            switch (type)
            {
                // Defects: columns Sample and X, with one row per sample holding its event count,
                // so the data reads event1, event2.
                case TestEstimationTestType.TwoPopulationDefects:
                    xTableTitle.Add("Sample");
                    xTableTitle.Add("X");

                    for (int i = 0; i < 2; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                xTableSampleNames.Add(characteristicNames[0]);
                                xTableData.Add((string)results.Sample1.Event);
                                break;

                            case 1:
                                xTableSampleNames.Add(characteristicNames[1]);
                                xTableData.Add((string)results.Sample2.Event);
                                break;
                        }
                    }

                    break;

                case TestEstimationTestType.TwoPopulationRate:
                    xTableTitle.Add("Sample");

                    // Typed-count mode adds the entered counts as Total Occurrences and N; sheet
                    // mode shows only the rate the engine returns.
                    if (inputTypeSelectionComboBox.SelectedIndex != (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
                    {
                        xTableTitle.Add("Total Occurrences");
                        xTableTitle.Add("N");
                    }

                    xTableTitle.Add("Rate of Occurrence");

                    // Data is appended row by row. In typed-count mode it reads events1, trials1,
                    // ratio1, events2, trials2, ratio2: three cells per sample under the three
                    // headers after Sample.
                    for (int i = 0; i < 2; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                xTableSampleNames.Add(characteristicNames[0]);

                                if (inputTypeSelectionComboBox.SelectedIndex != (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
                                {
                                    xTableData.Add(configElement.EventCount.Value);
                                    xTableData.Add(configElement.SampleCount.Value);
                                }

                                xTableData.Add((string)results.Sample1.Ratio);
                                break;

                            case 1:
                                xTableSampleNames.Add(characteristicNames[1]);

                                if (inputTypeSelectionComboBox.SelectedIndex != (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
                                {
                                    xTableData.Add(configElement.EventCount2.Value);
                                    xTableData.Add(configElement.SampleCount2.Value);
                                }

                                xTableData.Add((string)results.Sample2.Ratio);
                                break;
                        }
                    }

                    break;
            }

            string symbolOfDifference = null;

            switch (type)
            {
                case TestEstimationTestType.TwoPopulationDefects:
                    symbolOfDifference = "d";
                    break;

                case TestEstimationTestType.TwoPopulationRate:
                    symbolOfDifference = "rate";
                    break;
            }

            // Example: names A and B give d(A) - d(B) for defects and rate(A) - rate(B) for rates.
            var xTableDifference = symbolOfDifference + "(" + characteristicNames[0] + ") - " + symbolOfDifference + "(" + characteristicNames[1] + ")";

            var shortResultData = new List<string>();
            var title = string.Empty;
            switch (type)
            {
                case TestEstimationTestType.TwoPopulationDefects:
                    title = "Test and CI for Two Defect";
                    // The cast to object keeps this Format call statically bound, so its result is
                    // a plain string rather than dynamic.
                    shortResultData.Add(string.Format("Sample Size = {0}, Difference = {1}", (object)results.Count, xTableDifference));
                    break;

                case TestEstimationTestType.TwoPopulationRate:
                    title = "Test and CI for Two Rate";
                    shortResultData.Add("Difference = " + xTableDifference);
                    break;
            }

            // Example heading: Test and CI for Two Rate: A, B.
            title = title + ": " + characteristicNames[0] + ", " + characteristicNames[1];

            var html1 = HTMLManager.CreateIncludeThTableHTML(xTableTitle, xTableSampleNames, xTableData, null, "Statistics", null);
            // Regex.Replace substitutes every match present at that moment. The summary therefore
            // goes into each placeholder div, and the table lands only where the summary's HTML
            // leaves a new placeholder.
            htmlTXT = Regex.Replace(htmlTXT, "@{title}", title);
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", HTMLManager.CreateResultTextHTML(shortResultData).ToString());
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", html1.ToString());
        }

        /// <summary>
        /// createConfidenceIntervalsAndTestsTableAndMakeResult
        /// </summary>
        /// <param name="results"></param>
        /// <param name="htmlTXT"></param>
        private void createConfidenceIntervalsAndTestsTableAndMakeResult(dynamic results, ref string htmlTXT)
        {
            var tableTitle = new List<string>();
            IList<string> temp1 = new List<string>();
            IList<string> tableData = new List<string>();
            var estimationMode = configElement.EstimationMode.Value;
            var confidenceLevelRate = double.Parse(configElement.ConfidenceLevel.Value) * 100;
            var hypothesizedDiff = configElement.HypothesizedDataDifference.Value;
            var characteristicNames = setCharacteristicItemName();

            double alpha = 1 - System.Convert.ToDouble(configElement.ConfidenceLevel.Value);

            var tableTitle1 = string.Format("{0}% Confidence Intervals", confidenceLevelRate);

            // The header row starts with an empty corner cell above the single row label,
            // difference.
            tableTitle.Add("");
            temp1.Add("difference");

            IList<string> resultText = new List<string>();

            if (type.Equals(TestEstimationTestType.TwoPopulationRate))
            {
                // Each ratio is converted to decimal before subtracting, so 0.12 and 0.08 print as
                // exactly 0.04.
                decimal estmation = (decimal)System.Convert.ToDouble(results.Sample1.Ratio) - (decimal)System.Convert.ToDouble(results.Sample2.Ratio);

                tableTitle.Add("Estimated");
                tableData.Add(string.Format("{0}", estmation));
            }

            // Mode 1 is two-sided and shows both bounds, 2 shows only the upper bound and 3 only
            // the lower bound. Any other value adds no interval column.
            switch (estimationMode)
            {
                case 1:
                    tableTitle.Add(string.Format("{0}% CI", confidenceLevelRate));
                    tableData.Add(string.Format("({0}, {1})", results.ConfidenceInterval.LowerBound, results.ConfidenceInterval.UpperBound));
                    break;
                case 2:
                    tableTitle.Add(string.Format("{0}% Upper Bound", confidenceLevelRate));
                    tableData.Add(string.Format("{0}", results.ConfidenceInterval.UpperBound));
                    break;
                case 3:
                    tableTitle.Add(string.Format("{0}% Lower Bound", confidenceLevelRate));
                    tableData.Add(string.Format("{0}", results.ConfidenceInterval.LowerBound));
                    break;

            }

            string eqString = null;

            double resultPValue = 0;
            // Test columns and the sentence appear only when the box is checked and P parses as a
            // number. P has to be a string at run time for this TryParse overload to bind.
            if (hypothesisTestCheckBox.IsChecked == true && double.TryParse(results.P, out resultPValue))                
            {
                tableTitle.Add("Z");
                tableTitle.Add("P-Value");

                tableData.Add(string.Format("{0}", results.Z));
                tableData.Add(string.Format("{0}", results.P));

                var pvalue_decision = "";

                // The estimation mode also fixes the alternative: 1 for a difference, 2 for
                // smaller, 3 for larger. The chosen phrase completes the sentence built below.
                switch (configElement.EstimationMode.Value)
                {
                    case 1:
                        // P below alpha means rejection. Example: alpha 0.05 with P 0.03 in mode 2
                        // picks the "became smaller" phrasing.
                        if (resultPValue < alpha)
                        {
                            pvalue_decision = "(와)과 차이가 있다.";
                        }
                        else
                        {
                            pvalue_decision = "(와)과 차이가 없다.";
                        }
                        break;

                    case 2:
                        if (resultPValue < alpha)
                        {
                            pvalue_decision = "보다 작아졌다.";
                        }
                        else
                        {
                            pvalue_decision = "보다 작아지지 않았다.";
                        }
                        break;

                    case 3:
                        if (resultPValue < alpha)
                        {
                            pvalue_decision = "보다 커졌다.";
                        }
                        else
                        {
                            pvalue_decision = "보다 커지지 않았다.";
                        }
                        break;
                }

                var is_hypothesis = "";

                // Same comparison, giving the reject or accept verdict for H0 used in the
                // sentence.
                if (resultPValue < alpha)
                {
                    is_hypothesis = "기각";
                }
                else
                {
                    is_hypothesis = "채택";
                }

                // Symbol for the alternative shown in the table title, matching the mode above.
                switch (configElement.EstimationMode.Value)
                {
                    case 1:
                        eqString = "≠";
                        break;
                    case 2:
                        eqString = "<;";
                        break;
                    case 3:
                        eqString = ">";
                        break;
                }

                // Example: level 95, difference 0 and mode 1 give 95% Confidence Intervals and
                // Test for difference = 0 (vs ≠ 0).
                tableTitle1 = tableTitle1 + " and Test for difference = " + hypothesizedDiff + " (vs " + eqString + " " + hypothesizedDiff + ")";

                // The sentence names both characteristics, P, the H0 verdict and the two sample
                // text box contents. The defect version speaks of the population nonconforming
                // count, the rate version of the population defect rate.
                switch (type)
                {
                    case TestEstimationTestType.TwoPopulationDefects:
                        resultText.Add(string.Format("{0}, {1}(은)는 P={2}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {3}, {4}의 모부적합품수는 {5}의 모부적합품수{6}",
                                    characteristicNames[0], characteristicNames[1], results.P, is_hypothesis, sample1TextBox.Text, sample2TextBox.Text, pvalue_decision));
                        break;

                    case TestEstimationTestType.TwoPopulationRate:
                        resultText.Add(string.Format("{0}, {1}(은)는 P={2}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {3}, {4}의 모불량률은 {5}의 모불량률{6}",
                                    characteristicNames[0], characteristicNames[1], results.P, is_hypothesis, sample1TextBox.Text, sample2TextBox.Text, pvalue_decision));
                        break;
                }

            }

            var html = HTMLManager.CreateIncludeThTableHTML(tableTitle, temp1, tableData, null, tableTitle1, null);
            // Fills every placeholder then present, which follows the statistics table inserted by
            // createResultTableAndText.
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", html.ToString());

            // Same condition re-evaluated, so the sentence table is added exactly when the test
            // columns were.
            if (hypothesisTestCheckBox.IsChecked == true && double.TryParse(results.P, out resultPValue))
            {
                htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", HTMLManager.CreateResultsTableHTML(resultText, 20d));
            }
        }

        /// <summary>
        /// Returns two names in every case. Sheet mode prefers the configured characteristic names
        /// and falls back to the sample text box contents; typed-count mode uses two fixed labels
        /// for measurement items 1 and 2.
        /// </summary>
        private IList<string> setCharacteristicItemName()
        {
            IList<string> characteristicNames = new List<string>();

            if (inputTypeSelectionComboBox.SelectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
            {
                characteristicNames.Add(string.IsNullOrEmpty(configElement.CharacteristicItem.Value) ? (sample1TextBox.Text ?? "") : configElement.CharacteristicItem.Value);
                characteristicNames.Add(string.IsNullOrEmpty(configElement.CharacteristicItem2.Value) ? (sample2TextBox.Text ?? "") : configElement.CharacteristicItem2.Value);
            }
            else
            {
                characteristicNames.Add("측정 항목 1");
                characteristicNames.Add("측정 항목 2");
            }

            return characteristicNames;
        }

        /// <summary>
        /// Sheet mode only requires at least one listed column; the target text boxes are not
        /// checked here. Typed-count mode needs four integers, with events not above trials for
        /// each sample.
        /// </summary>
        private bool checkValidation()
        {
            var isSheetDataType = inputTypeSelectedSheetData();

            // No alert is set on this path; okButton_Click shows its generic message.
            if (isSheetDataType && listItemContainer.Count == 0)
            {
                return false;
            }

            if (isSheetDataType == false)
            {
                if (numberOfEvents1TextBox.Text == "" || numberOfEvents2TextBox.Text == "")
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }

                if (numberOfTrials1TextBox.Text == "" || numberOfTrials2TextBox.Text == "")
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }

                int parsedCount;
                if (!int.TryParse(numberOfEvents1TextBox.Text, out parsedCount) || !int.TryParse(numberOfEvents2TextBox.Text, out parsedCount) ||
                    !int.TryParse(numberOfTrials1TextBox.Text, out parsedCount) || !int.TryParse(numberOfTrials2TextBox.Text, out parsedCount))
                {
                    alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                    return false;
                }

                // Both sides already passed TryParse, so these Parse calls succeed. Example:
                // events 5 with trials 3 fails, while 3 of 5 passes.
                if (int.Parse(numberOfEvents1TextBox.Text) > int.Parse(numberOfTrials1TextBox.Text) ||
                    int.Parse(numberOfEvents2TextBox.Text) > int.Parse(numberOfTrials2TextBox.Text))
                {
                    alertTextBlockState(true, "사건 발생 횟수는 시행 횟수보다 작거나 같아야 합니다.");
                    return false;
                }

                // Defects also need equal trial counts in both samples; for example, 50 and 60
                // fail.
                switch (type)
                {
                    case TestEstimationTestType.TwoPopulationDefects:
                        if (int.Parse(numberOfTrials1TextBox.Text) != int.Parse(numberOfTrials2TextBox.Text))
                        {
                            alertTextBlockState(true, "두 표본의 시행 횟수는 동일해야 합니다.");
                            return false;
                        }
                        break;

                    // Applies only when type is TwoPopulationProportion. The difference must lie
                    // strictly between -1 and 1, so -1 and 1 themselves fail.
                    case TestEstimationTestType.TwoPopulationProportion:
                        if (double.Parse(hypothesizedDataDifferenceTextBox.Text) <= -1 ||
                            double.Parse(hypothesizedDataDifferenceTextBox.Text) >= 1)
                        {
                            alertTextBlockState(true, "귀무 가설에서의 비율 차이는 -1보다 크고 1보다 작아야 합니다.");
                            return false;
                        }
                        break;
                }
            }

            // Applies in both modes: a checked test needs a hypothesized difference.
            if (hypothesisTestCheckBox.IsChecked == true && hypothesizedDataDifferenceTextBox.Text == "")
            {
                alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps the combo box index to sheet input (true) or typed counts (false). An unexpected
        /// index is logged and treated as typed counts.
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
            if (!(sender is ListBox))
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            addColumnFromListBox();
        }

        /// <summary>
        /// Fills the head target box from the selected list row, then advances the queue so the
        /// next pick goes to the following box. The header is preferred; a column with an empty
        /// header contributes its column name.
        /// </summary>
        private void addColumnFromListBox()
        {
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            // Indexing the container by the list box index works because both were filled in the
            // same sorted order.
            var curListItem = listItemContainer[itemListBox.SelectedIndex];

            var curTextBox = targetTextBox.Peek();

            if (curListItem.columnData == string.Empty)
            {
                curTextBox.Text = curListItem.columnName;
            }
            else
            {
                curTextBox.Text = curListItem.columnData;
            }

            // Clears any error marking on the box before moving on.
            TextboxTool.resetTextBox(curTextBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
            targetTextBoxGoNext();
        }

        /// <summary>
        /// Grays out and disables the difference input; its text stays and is still saved by
        /// setConfig and sent in the request.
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

        /// <summary>
        /// SelectionChanged can fire before the grid field is assigned; the null check skips that
        /// call until the grids exist.
        /// </summary>
        private void inputTypeSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (eachSampleDataInputGird == null)
            {
                return;
            }

            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
        }

        /// <summary>
        /// Rotates the queue until the focused box is at its head, so the next list pick fills the
        /// box the user clicked. At most Count rotations happen, so a box not in the queue cycles
        /// all four and leaves the head where it started.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var senderTextBox = sender as TextBox;

            if (senderTextBox == null)
            {
                return;
            }

            for (int i = 0; i < targetTextBox.Count(); i++)
            {
                if (senderTextBox.Equals(targetTextBox.Peek()))
                {
                    break;
                }
                else
                {
                    targetTextBoxGoNext();
                }
            }
        }

        /// <summary>
        /// Highlights the head target box only while the pointer is over a list row, and restores
        /// its original background otherwise. Moving elsewhere therefore also removes the highlight
        /// that targetTextBoxGoNext set.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            var curTextBox = targetTextBox.Peek();

            var isMouseOver = false;

            foreach (var item in itemListBox.Items)
            {
                // The cast holds because inputColumnreadItemListBox fills the list box only with
                // ListBoxItem objects.
                if (((ListBoxItem)item).IsMouseOver == true)
                {
                    isMouseOver = true;
                    break;
                }
            }

            if (isMouseOver)
            {
                curTextBox.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
            {
                curTextBox.Background = inputTextBoxOrigBackGroundBrush;
            }
        }
    }
}
