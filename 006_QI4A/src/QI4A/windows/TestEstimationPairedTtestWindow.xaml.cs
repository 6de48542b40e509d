/*
 * Runs a paired two-sample mean test and estimate from a dialog and files the result as an HTML
 * report. One window serves three input modes: two sheet columns, one column of differences, or
 * typed summary values (size, mean, standard deviation). inputTypeSelectionComboBox picks the mode
 * and setSelectionChangedComboBoxUI applies it. Sheet columns are listed in itemListBox and
 * copied, by Select or double-click, into whichever text box is at the front of the targetTextBox
 * queue, which then rotates. On OK the inputs are validated, saved into configElement, sent to the
 * engine through mainWindow.WebClient, rendered into the report template and registered with the
 * main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows.Media;
using unvell.ReoGrid;
using CommonQILibrary.Models;
using NLog;
using QIEngineWrapper;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using QI4A.Classes;
using Newtonsoft.Json;

namespace QI4A
{
    /// <summary>
    /// TestEstimationPairedTtestWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TestEstimationPairedTtestWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Single() throws unless exactly one MainWindow is open when this dialog is constructed,
        /// so the dialog can only be created from inside the running main window.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// The front of this queue is the text box that the next column picked from itemListBox is
        /// written into. Mode 0 holds sample1 and sample2, and mode 1 holds sample1 only.
        /// Window_MouseMove peeks it, so it must never be empty; initValues fills it before any
        /// event can fire.
        /// </summary>
        Queue<TextBox> targetTextBox = new Queue<TextBox>();
        /// <summary>
        /// These three values are captured from sample1TextBox in initValues and used to put any
        /// input box back to its normal look after highlighting or error marking.
        /// </summary>
        public Brush inpuTextBoxOrigBorderBrush;
        public Thickness inpuTextBoxOrigBorderThickness;
        public Brush inputTextBoxOrigBackGroundBrush;

        // XML 설정 정보를 조합한 리스트 컨테이너.
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();

        /// <summary>
        /// Starts as the shared project configuration entry for this test. optionValueInit fills
        /// the controls from it, and okButton_Click writes the dialog values back into it. The
        /// engine requests are then built from these config values rather than from the controls
        /// directly.
        /// </summary>
        public PairedTtest configElement { get; set; } = ProjectManager.Config.Qda.TestingAndEstimation.PairedTtest;

        private string htmlName = string.Empty;

        public TestEstimationPairedTtestWindow()
        {
            // The order matters. initValues must capture the original text box look and seed the
            // queue first. optionValueInit sets the combo index, which can raise SelectionChanged
            // and rebuild the column list. initUIElement then applies the mode layout last, so its
            // mode-1 label overrides the one set by InitLangugeResource.
            InitializeComponent();
            initValues();
            InitLangugeResource();
            optionValueInit();
            initUIElement();

            TextboxErrorControl.MakeTextboxErrorControl(this);
        }

        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("menuPairedTtestUnknown");
            eachSampleComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemEachSampleIsInItsOwnColumn");
            differenceSampleComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemDifferenceSampleIsInItsOneColumn");
            summarizedDataComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedDataStandardDeviation");
            sample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSample1");
            sample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSample2");
            hypothesisTestCheckBox.Content = ResourceManager.resources.GetString("checkBoxHypothesisTest");
            hypothesizedMeanDifferenceTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedMeanDifference");
            sampleSizeTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleSize");
            sampleMeanTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleMean");
            sampleStandardDeviationTextBlock.Text = ResourceManager.resources.GetString("textBlockStandardDeviation");
            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private void initValues()
        {
            htmlName = "testEstimationPariedTtest_result.html";

            //인풋 텍스트 속성을 백업한다.
            inpuTextBoxOrigBorderBrush = sample1TextBox.BorderBrush;
            // Only sample1TextBox is sampled, on the assumption that every input box shares its
            // border and background styling.
            inpuTextBoxOrigBorderThickness = sample1TextBox.BorderThickness;
            inputTextBoxOrigBackGroundBrush = sample1TextBox.Background;

            targetTextBox.Enqueue(sample1TextBox);
            targetTextBox.Enqueue(sample2TextBox);
        }

        private void initUIElement()
        {
            eachSampleDataInputGird.Visibility = Visibility.Visible;
            summarizedDataInputGird.Visibility = Visibility.Collapsed;
            // setSelectionChangedComboBoxUI already rereads the sheet for modes 0 and 1. The check
            // below repeats it for mode 0 and disables both OK and Select when no column could be
            // listed, so a run cannot start without sheet data.
            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
            if (inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                if (inputColumnreadItemListBox() == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    okButton.IsEnabled = false;
                    selectButton.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Switches the visible input area for the chosen mode and refills the target queue. Index
        /// 0 shows two column boxes, 1 shows one box relabelled as variables, and 2 shows the
        /// summary fields. Cases 0 and 1 can only turn OK off; only case 2 turns it back on, and it
        /// also clears the alert. Any other index is only logged, leaving the UI as it was.
        /// </summary>
        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            switch (selectedIndex)
            {
                case 0:
                    eachSampleDataInputGird.Visibility = Visibility.Visible;
                    sample1Grid.Visibility = Visibility.Visible;
                    sample2Grid.Visibility = Visibility.Visible;
                    sample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSample1");
                    summarizedDataInputGird.Visibility = Visibility.Collapsed;

                    // Clearing before enqueueing resets the rotation, so after a mode change the
                    // next selected column always goes into sample1TextBox first.
                    targetTextBox.Clear();
                    targetTextBox.Enqueue(sample1TextBox);
                    targetTextBox.Enqueue(sample2TextBox);

                    if (inputColumnreadItemListBox() == 0)
                    {
                        alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                        okButton.IsEnabled = false;
                        selectButton.IsEnabled = false;
                    }
                    break;
                case 1:
                    eachSampleDataInputGird.Visibility = Visibility.Visible;
                    sample1Grid.Visibility = Visibility.Visible;
                    sample2Grid.Visibility = Visibility.Collapsed;
                    sample1TextBlock.Text = ResourceManager.resources.GetString("textBlockVariables");
                    summarizedDataInputGird.Visibility = Visibility.Collapsed;

                    // With one entry the queue rotates onto itself, so every selected column
                    // replaces the text in sample1TextBox.
                    targetTextBox.Clear();
                    targetTextBox.Enqueue(sample1TextBox);

                    if (inputColumnreadItemListBox() == 0)
                    {
                        alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                        okButton.IsEnabled = false;
                        selectButton.IsEnabled = false;
                    }
                    break;
                case 2:
                    eachSampleDataInputGird.Visibility = Visibility.Collapsed;
                    summarizedDataInputGird.Visibility = Visibility.Visible;
                    okButton.IsEnabled = true;
                    alertTextBlockState(false, "");
                    break;
                default:
                    log.Error("비 정상적인 인덱스입니다.");
                    break;
            }

        }

        /// <summary>
        /// Rebuilds listItemContainer and itemListBox from the current sheet and returns how many
        /// distinct columns were found. It returns 0 either when the sheet has no valid cells (OK
        /// is also disabled) or when reading any column throws. In the throwing case both lists are
        /// left partly filled and unsorted.
        /// </summary>
        private int inputColumnreadItemListBox()
        {
            listItemContainer.Clear();
            itemListBox.Items.Clear();

            Worksheet sheet = SheetManager.getCurSheet();
            if (!SheetManager.setCurrentAllValidContents(sheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                okButton.IsEnabled = false;
                return 0;
            }

            foreach (Cell data in SheetManager.sheetAllValidCells)
            {
                int col = data.Column;

                //중복 아이템 삽입 검사
                bool skip = false;
                // Valid cells arrive cell by cell, so one column appears many times. This scan
                // keeps only the first cell per column index, making the container hold one entry
                // per column.
                foreach (SheetManager.ColumnItemForList listContainer in listItemContainer)
                {
                    if (listContainer.index == col)
                    {
                        skip = true;
                    }
                }
                if (skip) continue;

                string headerCellValue = string.Empty;
                try
                {
                    // Row 0 is treated as the header row, and an empty header cell leaves
                    // headerCellValue as an empty string.
                    if (sheet.Cells[0, col].Data != null)
                    {
                        headerCellValue = sheet.Cells[0, col].Data.ToString();
                    }

                    // Single() throws unless SheetManager.sheetColumns has exactly one entry for
                    // this column index. The catch below turns that into a return of 0.
                    listItemContainer.Add(new SheetManager.ColumnItemForList(col, SheetManager.sheetColumns.Where(z => z.Item1 == col).Single().Item2, headerCellValue));
                }
                catch (Exception e)
                {
                    log.Error(e);
                    return 0;
                }
            }
            // Sorting by column index before filling itemListBox keeps ListBox positions and
            // container positions identical. addColumnFromListBox relies on this when it uses
            // SelectedIndex to index listItemContainer.
            listItemContainer = listItemContainer.OrderBy(x => x.index).ToList();

            foreach(SheetManager.ColumnItemForList column in listItemContainer)
            {
                ListBoxItem lstItem = new ListBoxItem();
                // Pads the column name to six characters so the header text lines up. For example,
                // name "B" with header "Weight" shows as "B     Weight".
                lstItem.Content =  column.columnName.PadRight(6) + column.columnData.ToString();
                itemListBox.Items.Add(lstItem);
            }

            return listItemContainer.Count;
        }

        /// <summary>
        /// Copies the saved settings into the controls and returns false if any config entry throws
        /// while being read. Any settings after the failing one are then not applied.
        /// </summary>
        private bool optionValueInit()
        {
            try
            {
                // Assigning SelectedIndex can fire inputTypeSelectionComboBox_SelectionChanged, so
                // the mode layout and column list may already be rebuilt here.
                inputTypeSelectionComboBox.SelectedIndex = configElement.ComboBoxSelectedIndex.Value;
                hypothesisTestCheckBox.IsChecked = configElement.HypothesisTestIsChecked.IsChecked;
                hypothesizedMeanDifferenceTextBox.Text = configElement.HypothesizedMeanDifference.Value;
                sampleSizeTextBox.Text = configElement.SampleCount.Value;
                sampleMeanTextBox.Text = configElement.SampleMean.Value;
                sampleStandardDeviationTextBox.Text = configElement.SampleStandardDeviation.Value;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rotates the queue one step and returns the box that was at the front. The returned box
        /// gets its normal background back and the new front is highlighted. For example, [sample1,
        /// sample2] becomes [sample2, sample1], with sample2 now highlighted.
        /// </summary>
        private TextBox targetTextBoxGoNext()
        {
            TextBox topTextBox = targetTextBox.Dequeue();
            targetTextBox.Enqueue(topTextBox);

            topTextBox.Background = inputTextBoxOrigBackGroundBrush;
            targetTextBox.Peek().Background = ResourceManager.TargetTextBoxBackGroundBrush;

            return topTextBox;
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox currentBox = sender as TextBox;

            if (currentBox == null)
            {
                return;
            }

            // Typing into a box clears any error border on it, using the border brush and
            // thickness saved in initValues.
            TextboxTool.resetTextBox(currentBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox currentBox = sender as TextBox;

            if (currentBox == null)
            {
                return;
            }

            // Rotates until the focused box is at the front, so a clicked box becomes the next
            // target for column selection. A box not in the queue, such as the hypothesized mean
            // box, causes Count rotations, which leaves the queue in its original order.
            for (int i = 0; i < targetTextBox.Count(); i++)
            {
                if (currentBox.Equals(targetTextBox.Peek())) break;
                targetTextBoxGoNext();
            }
        }

        private void alertTextBlockState(bool isVisible, string message = "")
        {
            if (isVisible)
            {
                alertTextBlock.Visibility = Visibility.Visible;
                alertTextBlock.Text = message;
            }
            else
            {
                // Hidden rather than Collapsed keeps the alert's layout space, so showing a
                // message later does not shift the rest of the dialog.
                alertTextBlock.Visibility = Visibility.Hidden;
                alertTextBlock.Text = string.Empty;
            }
        }

        #region Section for Window event handling.

        /// <summary>
        /// Window에서 MouseDown이 발생시 호출되어 창을 이동한다.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        #endregion

        #region Section to handling various buttons event

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the options window closes. The window is handed this dialog
            // and the paired t-test type.
            TestEstimationOptionsWindow optionsWindow = new TestEstimationOptionsWindow(this, TestEstimationTestType.PairedTTest);
            optionsWindow.ShowDialog();
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.itemListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            // Select and a double-click on the list share addColumnFromListBox, so both fill the
            // current target box and advance the queue.
            addColumnFromListBox();
        }

        /// <summary>
        /// Validates the input, stores it in configElement, and calls the engine synchronously for
        /// the selected mode. It builds the HTML report from the reply, writes it to a new report
        /// file and registers it with the main window. Every early return (bad input, engine error
        /// code, QdaEngineException) keeps the dialog open with a message. Only a completed run
        /// closes it.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // checkValidation may set its own alert text, but this generic message then replaces
            // it whenever validation fails.
            if (!checkValidation())
            {
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }
            alertTextBlockState(false, "");

            List<string> gr1 = new List<string>();
            List<string> gr2 = new List<string>();
            // Reloads the current sheet's valid cells before the column reads below, so the values
            // sent to the engine reflect the sheet as it is now.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            // Each box's text is resolved back to a column index through listItemContainer. Both
            // lists are read in every mode, even when only gr1 or neither list is sent.
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sample1TextBox.Text), ref gr1);
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sample2TextBox.Text), ref gr2);

            configElement.ComboBoxSelectedIndex.Value = inputTypeSelectionComboBox.SelectedIndex;
            configElement.HypothesisTestIsChecked.IsChecked = hypothesisTestCheckBox.IsChecked;
            configElement.HypothesizedMeanDifference.Value = hypothesizedMeanDifferenceTextBox.Text;
            // The three summary values are only saved in mode 2. In the column modes their
            // previously saved values stay in the config.
            if (inputTypeSelectionComboBox.SelectedIndex == 2)
            {
                configElement.SampleCount.Value = sampleSizeTextBox.Text;
                configElement.SampleMean.Value = sampleMeanTextBox.Text;
                configElement.SampleStandardDeviation.Value = sampleStandardDeviationTextBox.Text;
            }

            string resultTitle = "대응되는 두 조의 모평균 차이 검정 추정";

            IList<string> characteristicItemNameList = setCharacteristicItemName();
            // setCharacteristicItemName always returns two names. With configured names "Before"
            // and "After", for example, the title becomes the Korean test name followed by ":
            // Before, After".
            resultTitle += ": " + characteristicItemNameList[0] + ", " + characteristicItemNameList[1];

            String baseHtmlTXT = HTMLManager.GetHtmlForResultTable();
            // Regex.Replace fills the @{title} marker in the template. The title text is inserted
            // as the replacement string.
            baseHtmlTXT = Regex.Replace(baseHtmlTXT, "@{title}", resultTitle);

            string stateName;
            try
            {
                switch (inputTypeSelectionComboBox.SelectedIndex)
                {
                    case 0:
                        // "?? false" binds tighter than the conditional operator, so an
                        // indeterminate (null) checkbox counts as unchecked. The request then gets
                        // HypothesisTest 0 and an empty hypothesized difference.
                        TestEstimation1POP2MEANInput rootInput1 = new TestEstimation1POP2MEANInput
                        {
                            TestMode = (int)QI_TEST_MODE.QI_TEST_1_POP_2MEAN,
                            Measures = gr1,
                            Measures2 = gr2,
                            ConfidenceLevel = configElement.ConfidenceLevel.Value,
                            HypothesisTest = (configElement.HypothesisTestIsChecked.IsChecked ?? false ? 1 : 0),
                            HypothesizedMeanDifference = (configElement.HypothesisTestIsChecked.IsChecked ?? false ? configElement.HypothesizedMeanDifference.Value : ""),
                            EstimationMode = configElement.EstimationMode.Value
                        };

                        // .Result waits on the async call, so the UI thread is held until the
                        // engine replies.
                        TestEstimation1POP2MEANOutput rootOutput1 = mainWindow.WebClient.TestEstimation1POP2MEANAsync(rootInput1).Result;
                        if (rootOutput1.Code != Constant.QI_SUCCESS)
                        {
                            log.Error(rootOutput1.Message);
                            alertTextBlockState(true, rootOutput1.Message);
                            return;
                        }
                        appendResultTableAndText(rootOutput1.Contents, ref baseHtmlTXT);
                        // rst only serves the parse test. The test table is added only when the
                        // hypothesis test is checked and the engine's P text parses as a number,
                        // so a non-numeric P gives a report with the summary table alone.
                        if(( hypothesisTestCheckBox.IsChecked ?? false ) && double.TryParse(rootOutput1.Contents.P, out double rst ))
                        {
                            createConfidenceIntervalsAndTestsTableAndMakeResult(rootOutput1.Contents, ref baseHtmlTXT);
                        }

                        break;
                    case 1:
                        // Mode 1 sends only gr1, which is read from the single selected column and
                        // treated as already holding the paired differences.
                        TestEstimation1POP2MEANDIFFERECEInput rootInput2 = new TestEstimation1POP2MEANDIFFERECEInput
                        {
                            TestMode = (int)QI_TEST_MODE.QI_TEST_1_POP_2MEAN,
                            Measures = gr1,
                            ConfidenceLevel = configElement.ConfidenceLevel.Value,
                            HypothesisTest = (configElement.HypothesisTestIsChecked.IsChecked ?? false ? 1 : 0),
                            HypothesizedMeanDifference = (configElement.HypothesisTestIsChecked.IsChecked ?? false ? configElement.HypothesizedMeanDifference.Value : ""),
                            EstimationMode = configElement.EstimationMode.Value
                        };

                        TestEstimation1POP2MEANDIFFERECEOutput rootOutput2 = mainWindow.WebClient.TestEstimation1POP2MEANDIFFERECEAsync(rootInput2).Result;
                        if (rootOutput2.Code != Constant.QI_SUCCESS)
                        {
                            log.Error(rootOutput2.Message);
                            alertTextBlockState(true, rootOutput2.Message);
                            return;
                        }
                        appendResultTableAndText(rootOutput2.Contents, ref baseHtmlTXT);
                        if ((hypothesisTestCheckBox.IsChecked ?? false) && double.TryParse(rootOutput2.Contents.P, out rst))
                        {
                            createConfidenceIntervalsAndTestsTableAndMakeResult(rootOutput2.Contents, ref baseHtmlTXT);
                        }
                        break;
                    case 2:
                        // Mode 2 sends no sheet data. The sample size, mean and standard deviation
                        // entered by hand are sent as the difference statistics.
                        TestEstimation1POP2MEANSUMMARYInput rootInput3 = new TestEstimation1POP2MEANSUMMARYInput
                        {
                            TestMode = (int)QI_TEST_MODE.QI_TEST_1_POP_2MEAN,
                            SampleCount = configElement.SampleCount.Value,
                            SampleDifferenceMean = configElement.SampleMean.Value,
                            SampleDifferenceStandardDeviation = configElement.SampleStandardDeviation.Value,
                            ConfidenceLevel = configElement.ConfidenceLevel.Value,
                            HypothesisTest = (configElement.HypothesisTestIsChecked.IsChecked ?? false ? 1 : 0),
                            HypothesizedMeanDifference = (configElement.HypothesisTestIsChecked.IsChecked ?? false ? configElement.HypothesizedMeanDifference.Value : ""),
                            EstimationMode = configElement.EstimationMode.Value
                        };

                        TestEstimation1POP2MEANSUMMARYOutput rootOutput3 = mainWindow.WebClient.TestEstimation1POP2MEANSUMMARYAsync(rootInput3).Result;
                        if (rootOutput3.Code != Constant.QI_SUCCESS)
                        {
                            log.Error(rootOutput3.Message);
                            alertTextBlockState(true, rootOutput3.Message);
                            return;
                        }
                        appendResultTableAndText(rootOutput3.Contents, ref baseHtmlTXT);
                        if ((hypothesisTestCheckBox.IsChecked ?? false) && double.TryParse(rootOutput3.Contents.P, out rst))
                        {
                            createConfidenceIntervalsAndTestsTableAndMakeResult(rootOutput3.Contents, ref baseHtmlTXT);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (QdaEngineException exception)
            {
                log.Error(exception);
                ResponseManager.popUpErrorUserMessageBox(exception.Message);
                return;
            }

            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");
            stateName = "대응되는 두 조의 모평균 차이 검정 추정을 표시합니다.";
            log.Debug(stateName);
            ResponseManager.SetStateTextAsync(stateName);

            // This index was set from the combo box at the start of the handler, so it matches the
            // mode just run. Only mode 0 has both raw columns to pair.
            if (configElement.ComboBoxSelectedIndex.Value == 0)
            {
                // double.Parse throws on any non-numeric value, and this code is outside the try
                // block, so such an exception is not caught here.
                List<double> lst1 = gr1.Select(x => double.Parse(x)).ToList();
                List<double> lst2 = gr2.Select(x => double.Parse(x)).ToList();
                List<double> diff = new List<double>();
                // Differences are paired by position and only lst1.Count pairs are formed. For
                // example, lst1 {5, 7} and lst2 {4, 9} give diff {1, -2}. Extra values in lst2 are
                // ignored, while a shorter lst2 throws ArgumentOutOfRangeException.
                for (int i = 0; i < lst1.Count; i++)
                {
                    diff.Add(lst1[i] - lst2[i]);
                }
                IList<List<string>> arrD = new List<List<string>>();
                arrD.Add(diff.Select(x => x.ToString()).ToList());
                var id = ProjectManager.GetNewId();
                var efType = EngineFunctionType.GRAPH_AT_DIFF;
                string path = ProjectManager.GetReportFileName(efType, id, HTMLManager.REPORT_FILE_RESULT);
                File.WriteAllText(path, baseHtmlTXT);
                // One box-chart series labelled with both item names plus the word for difference.
                // arrD holds exactly one list, the differences as strings.
                MultiDataBoxChartParams multiDataChartParam = new MultiDataBoxChartParams(new List<string>() {characteristicItemNameList[0] + ", " + characteristicItemNameList[1] + " 차이" }, arrD, null);
                var multiDataBoxWindow = new MultiDataBoxChartWindow(multiDataChartParam);
                // Besides the report file, the chart parameters are stored as JSON under the name
                // of their type, so the chart can be rebuilt from the result entry.
                var engineResult = new EngineResult
                {
                    Id = id,
                    EngineFunctionType = efType,
                    ReportFilePaths = new List<string>() { path },
                    Title = resultTitle,
                    JsonKey = multiDataChartParam.GetType().Name,
                    JsonString = JsonConvert.SerializeObject(multiDataChartParam)
                };

                mainWindow.EngineResultAdd(engineResult, multiDataBoxWindow);
            }
            else
            {
                // Modes 1 and 2 register the same report file type but no chart window or chart
                // JSON.
                var id = ProjectManager.GetNewId();
                var efType = EngineFunctionType.GRAPH_AT_DIFF;
                string path = ProjectManager.GetReportFileName(efType, id, HTMLManager.REPORT_FILE_RESULT);
                File.WriteAllText(path, baseHtmlTXT);
                var engineResult = new EngineResult
                {
                    Id = id,
                    EngineFunctionType = efType,
                    ReportFilePaths = new List<string>() { path },
                    Title = resultTitle
                };
                mainWindow.EngineResultAdd(engineResult);
            }


            this.Close();
        }

        /// <summary>
        /// Adds the descriptive statistics table to the report. Mode 0 gives three rows (sample1,
        /// sample2, difference) and the other modes give only the difference row. colvalue is
        /// filled row by row with four values per row, matching the four data column names. The
        /// null first column name is the row-label column.
        /// </summary>
        private void appendResultTableAndText(dynamic results, ref string htmlTXT)
        {
            IList<string> colname = new List<string>() { null, "표본 개수", "평균", "표준편차", "평균의 표준 오차" };
            IList<string> rowname = new List<string>();
            IList<string> colvalue = new List<string>();
            StringBuilder strBuilder;
            for (int j = 0; j < 3; j++)
            {
                switch (j)
                {
                    case 0:
                        // continue skips the row for the non-column modes, because the engine
                        // reply is only read for Group1 and Group2 in mode 0.
                        if (inputTypeSelectionComboBox.SelectedIndex != 0) continue;
                        rowname.Add(sample1TextBox.Text);
                        colvalue.Add((string)results.Group1.N);
                        colvalue.Add((string)results.Group1.Mean);
                        colvalue.Add((string)results.Group1.StandardDeviation);
                        colvalue.Add((string)results.Group1.SEMean);
                        break;
                    case 1:
                        if (inputTypeSelectionComboBox.SelectedIndex != 0) continue;
                        rowname.Add(sample2TextBox.Text);
                        colvalue.Add((string)results.Group2.N);
                        colvalue.Add((string)results.Group2.Mean);
                        colvalue.Add((string)results.Group2.StandardDeviation);
                        colvalue.Add((string)results.Group2.SEMean);
                        break;
                    case 2:
                        rowname.Add("차이");
                        colvalue.Add((string)results.Difference.N);
                        colvalue.Add((string)results.Difference.Mean);
                        colvalue.Add((string)results.Difference.StandardDeviation);
                        colvalue.Add((string)results.Difference.SEMean);
                        break;
                    default:
                        break;
                }
            }
            // Every entry of results is cast to string, so each statistic must come back from the
            // engine as text.
            strBuilder = HTMLManager.CreateIncludeThTfootTableHTML(colname, rowname, colvalue, null, "", (IList<string>)null);
            // Regex.Replace substitutes every occurrence of the marker. A later section can only
            // be inserted if the HTML put in here carries the marker again.
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", strBuilder.ToString());
        }

        /// <summary>
        /// Adds the interval-and-test table and, when the hypothesis test is checked, a verdict
        /// sentence. EstimationMode picks the form. 1 is two-sided with a full interval and the
        /// alternative ≠. 2 shows only the upper bound with the alternative &lt;. 3 shows only the
        /// lower bound with the alternative &gt;. Any other mode adds no interval column, no
        /// comparison sign and no verdict text.
        /// </summary>
        private void createConfidenceIntervalsAndTestsTableAndMakeResult(dynamic results, ref string htmlTXT)
        {
            IList<string> colname = new List<string>() { "" };
            IList<string> rowname = new List<string>();
            IList<string> colvalue = new List<string>();
            IList<string> resulttable = new List<string>(); //결과 파일을 위한

            double confidenceT = ((double.Parse(configElement.ConfidenceLevel.Value)) * 100.0d); //e.g., 95
            int capacity = configElement.EstimationMode.Value;
            // This string becomes the table caption, not a column name. With confidence 0.95 and a
            // hypothesized difference of 0, it ends up as the 95% interval label followed by ",
            // 모평균 차이 = 0 (vs ≠ 0)" in mode 1.
            string colvalueName = string.Format("{0}% 신뢰 구간", confidenceT);
            rowname.Add("평균 차이");

            //capacity : 결과 테이블 구성 방식
            switch (capacity)
            {
                case 1:
                    colname.Add(string.Format("{0}% 신뢰 구간", confidenceT));
                    // Renders the two-sided interval as "(lower, upper)", for example "(-1.2,
                    // 3.4)", using the engine's strings as they are.
                    colvalue.Add(string.Format("({0}, {1})", results.Difference.ConfidenceInterval.LowerBound, results.Difference.ConfidenceInterval.UpperBound));
                    break;
                case 2:
                    colname.Add(string.Format("{0}% 신뢰 구간 상한", confidenceT));
                    colvalue.Add(string.Format("{0}", results.Difference.ConfidenceInterval.UpperBound));
                    break;
                case 3:
                    colname.Add(string.Format("{0}% 신뢰 구간 하한", confidenceT));
                    colvalue.Add(string.Format("{0}", results.Difference.ConfidenceInterval.LowerBound));
                    break;
            }

            string strMSequ = null;
            IList<string> charSummary = setCharacteristicItemName();

            double alpha = 1 - Convert.ToDouble(configElement.ConfidenceLevel.Value);//#2022_03_16 modified to more flexible a regerdinc confidence
            string testResult = "";
            switch (configElement.EstimationMode.Value)
            {
                case 1:
                    strMSequ = @"≠";
                    break;
                case 2:
                    strMSequ = @"<";
                    break;
                case 3:
                    strMSequ = @">";
                    break;
            }
            colvalueName += ", 모평균 차이 = " + configElement.HypothesizedMeanDifference.Value + " (vs " + strMSequ + " " + configElement.HypothesizedMeanDifference.Value + ")";

            colname.Add("t₀값");
            colname.Add("유의 확률(p-값)");
            colvalue.Add(string.Format("{0}", results.T));
            colvalue.Add(string.Format("{0}", results.P));

            // The caller has already confirmed that P parses with double.TryParse, so this
            // conversion is expected to succeed. pValue is dynamic, so the comparisons below are
            // resolved at run time.
            dynamic pValue = Convert.ToDouble(results.P);
            switch (configElement.EstimationMode.Value)
            {
                case 1:
                    // H0 is rejected only when p is strictly below alpha. With confidence 0.95,
                    // alpha is 0.05: p = 0.03 gives "there is a difference", while p = 0.05
                    // exactly gives "no difference can be said".
                    if (pValue < alpha)
                    {
                        testResult = charSummary[0] + "(와)과 " + charSummary[1] + "의 모평균간에는 차이가 있다.";
                    }
                    else
                    {
                        testResult = charSummary[0] + "(와)과 " + charSummary[1] + "의 모평균간에는 차이가 있다고 할 수 없다.";
                    }
                    break;

                case 2:
                    if (pValue < alpha)
                    {
                        testResult = charSummary[0] + "의 모평균은 " + charSummary[1] + "의 모평균보다 작아졌다.";
                    }
                    else
                    {
                        testResult = charSummary[0] + "의 모평균은 " + charSummary[1] + "의 모평균보다 작아지지 않았다.";
                    }
                    break;

                case 3:
                    if (pValue < alpha)
                    {
                        testResult = charSummary[0] + "의 모평균은 " + charSummary[1] + "의 모평균보다 커졌다.";
                    }
                    else
                    {
                        testResult = charSummary[0] + "의 모평균은 " + charSummary[1] + "의 모평균보다 커지지 않았다.";
                    }
                    break;
            }

            // 기각 means H0 is rejected and 채택 means it is retained. The rule is the same p < alpha
            // used for testResult, so the two parts of the sentence agree.
            string tValueAndPValue = (pValue < alpha) ? "기각" : "채택";
            // The sentence names both items, the p-value and the decision on H0 (the 0 shown as a
            // small subscript), followed by testResult.
            resulttable.Add($"{charSummary[0]}, {charSummary[1]}(은)는 P={results.P}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {tValueAndPValue}, {testResult}");

            StringBuilder strBuilder;
            // Unlike the statistics table, this uses the builder without a tfoot and passes
            // colvalueName as the caption.
            strBuilder = HTMLManager.CreateIncludeThTableHTML(colname, rowname, colvalue, null, colvalueName);
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", strBuilder.ToString());
            // The verdict block goes after the interval table only when the hypothesis test is
            // checked. It is inserted at the same marker as the interval table just placed.
            if ((hypothesisTestCheckBox.IsChecked ?? false) && (resulttable.Count != 0))
            {
                htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", HTMLManager.CreateResultsTableHTML(resulttable, 20d));
            }
        }

        /// <summary>
        /// Checks that the fields needed by the current mode are non-empty. Mode 0 needs listed
        /// columns and both boxes, mode 1 needs sample1, and mode 2 needs all three summary fields.
        /// In every mode a checked hypothesis test needs a hypothesized difference. Only emptiness
        /// is checked here, not whether the text is a number.
        /// </summary>
        private bool checkValidation()
        {
            if (inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                // An empty column list fails without setting a message of its own, so the caller's
                // generic alert is what the user sees.
                if (listItemContainer.Count == 0) return false;
                if (sample1TextBox.Text.Length == 0 || sample2TextBox.Text.Length == 0)
                {
                    alertTextBlockState(true, "실행하기 전에 열(column)이 입력되어야 합니다.");
                    return false;
                }
            }
            else if (inputTypeSelectionComboBox.SelectedIndex == 1)
            {
                if (sample1TextBox.Text.Length == 0)
                {
                    alertTextBlockState(true, "실행하기 전에 열(column)이 입력되어야 합니다.");
                    return false;
                }
            }
            else
            {
                if(sampleSizeTextBox.Text == string.Empty)
                {
                    alertTextBlockState(true, "실행하기 전에 열(column)이 입력되어야 합니다.");
                    return false;
                }
                if (sampleMeanTextBox.Text == string.Empty)
                {
                    alertTextBlockState(true, "실행하기 전에 열(column)이 입력되어야 합니다.");
                    return false;
                }
                if (sampleStandardDeviationTextBox.Text == string.Empty)
                {
                    alertTextBlockState(true, "실행하기 전에 열(column)이 입력되어야 합니다.");
                    return false;
                }
            }
            if ((hypothesisTestCheckBox.IsChecked ?? false) && (hypothesizedMeanDifferenceTextBox.Text == ""))
            {
                alertTextBlockState(true, "실행하기 전에 열(column)이 입력되어야 합니다.");
                return false;
            }

            return true;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Section to handling mouse event

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender as ListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            addColumnFromListBox();
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // Highlights the current target box only while the pointer is over one of the list
            // entries, hinting where a selected column will go. The cast holds because
            // inputColumnreadItemListBox only adds ListBoxItem objects.
            TextBox currentTargetBox = targetTextBox.Peek();
            bool isOverListBox = false;

            foreach (var item in itemListBox.Items)
            {
                if (((ListBoxItem)item).IsMouseOver == true)
                {
                    isOverListBox = true;
                    break;
                }
            }

            if (isOverListBox)
            {
                currentTargetBox.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
            {
                currentTargetBox.Background = inputTextBoxOrigBackGroundBrush;
            }
        }

        #endregion

        #region Section for utility function.

        bool inputTypeSelectedSheetData()
        {
            if (inputTypeSelectionComboBox.SelectedIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Returns exactly two display names, so callers can always index [0] and [1]. Mode 0 uses
        /// the configured characteristic names, falling back to each box's column text when a name
        /// is empty. The other modes use the fixed labels for measurement item 1 and 2.
        /// </summary>
        private IList<string> setCharacteristicItemName()
        {

            IList<string> characteristicItemName = new List<string>();
            inputTypeSelectedSheetData();
            if(inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                characteristicItemName.Add(string.IsNullOrEmpty(configElement.CharacteristicItem.Value) ? sample1TextBox.Text : configElement.CharacteristicItem.Value); //20190821, 설정값이 없는 경우 열 인덱스 이름으로 출력.
                characteristicItemName.Add(string.IsNullOrEmpty(configElement.CharacteristicItem2.Value) ? sample2TextBox.Text : configElement.CharacteristicItem2.Value); //20190821, 설정값이 없는 경우 열 인덱스 이름으로 출력.
            }
            else
            {
                characteristicItemName.Add("측정 항목 1");
                characteristicItemName.Add("측정 항목 2");
            }

            return characteristicItemName;
        }

        /// <summary>
        /// Copies the selected column into the front target box and rotates the queue, so repeated
        /// selections fill sample1, then sample2, then sample1 again. SelectedIndex is used
        /// directly as an index into listItemContainer, which holds because both lists are built in
        /// the same sorted order. The header text is preferred, and the column name is used when
        /// the header is empty.
        /// </summary>
        private void addColumnFromListBox()
        {
            ListBox itemList = itemListBox;

            if (itemList.SelectedIndex == -1)
            {
                alertTextBlockState(true, "열(column)이 선택되지 않았습니다.");
                return;
            }

            SheetManager.ColumnItemForList targetIndexItem = listItemContainer[itemList.SelectedIndex];

            TextBox currentBox = targetTextBox.Peek();

            if (targetIndexItem.columnData == string.Empty)
                currentBox.Text = targetIndexItem.columnName;
            else
                currentBox.Text = targetIndexItem.columnData;

            // Clears any error border left on the box, since it now holds a value.
            TextboxTool.resetTextBox(currentBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
            targetTextBoxGoNext();
        }

        /// <summary>
        /// Greys out and disables the hypothesized difference input. checkValidation only demands
        /// that value when the box is checked, and the engine request sends an empty value in that
        /// case.
        /// </summary>
        private void hypothesisTestCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            hypothesizedMeanDifferenceTextBlock.Foreground = Brushes.Gray;
            hypothesizedMeanDifferenceTextBlock.IsEnabled = false;
            hypothesizedMeanDifferenceTextBox.IsEnabled = false;
        }

        private void hypothesisTestCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            hypothesizedMeanDifferenceTextBlock.Foreground = Brushes.Black;
            hypothesizedMeanDifferenceTextBlock.IsEnabled = true;
            hypothesizedMeanDifferenceTextBox.IsEnabled = true;
        }

        #endregion
        private void inputTypeSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early while the grid field is still null, as when SelectionChanged fires
            // during InitializeComponent before the named elements exist.
            if (eachSampleDataInputGird == null) return;
            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
        }
    }
}
