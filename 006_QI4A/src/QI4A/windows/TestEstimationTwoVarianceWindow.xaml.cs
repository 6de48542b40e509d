/*
 * Runs a dialog for a two-population variance-ratio F test. The two samples come either from
 * worksheet columns or from typed summary values (sample size plus standard deviation or
 * variance). Settings go into the shared project config object on OK and again on every close. The
 * OK handler builds its engine request from that config rather than from the controls, waits for
 * the web client's result, and fills an HTML template by repeatedly replacing a `<div
 * id="next"></div>` placeholder. It then writes the report file, registers it with the main window
 * and closes. A two-box queue decides which sample box receives the next column picked from the
 * list box.
 */
using CommonQILibrary.Models;
using MahApps.Metro.IconPacks;
using NLog;
using QI4A.Classes;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using static QI4A.SheetManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using unvell.ReoGrid;

namespace QI4A
{
    /// <summary>
    /// TestEstimationTwoVarianceWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TestEstimationTwoVarianceWindow : Window
    {
        /// <summary>
        /// Holds one entry per distinct worksheet column that has valid cells, sorted by column
        /// index. Its order matches the items in itemListBox, so the list box's SelectedIndex can
        /// be used directly as an index into this list.
        /// </summary>
        public List<ColumnItemForList> listItemContainer { get; private set; } = new List<ColumnItemForList>();

        /// <summary>
        /// Resolved while the window is being constructed; Single throws unless exactly one
        /// MainWindow is open. It is used later for the engine web client and to register the
        /// finished report.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Holds sample1TextBox and sample2TextBox. The box at the front (Peek) receives the next
        /// column chosen from the list box, and rotating the queue moves that role to the other
        /// box.
        /// </summary>
        private Queue<TextBox> targetTextBox = new Queue<TextBox>();

        /// <summary>
        /// Refers to the project's shared settings object rather than a copy made here. Every write
        /// in setConfig therefore persists beyond this window, and the OK flow reads its inputs
        /// back from it.
        /// </summary>
        public TwoSampleVarianceTest configElement { get; set; } = ProjectManager.Config.Qda.TestingAndEstimation.TwoVariance;

        /// <summary>
        /// Border brush captured from sample1TextBox before any error styling, used to reset a box
        /// after it was flagged.
        /// </summary>
        public Brush inpuTextBoxOrigBorderBrush;

        public Thickness inpuTextBoxOrigBorderThickness;

        public Brush inputTextBoxOrigBackGroundBrush;

        /// <summary>
        /// Set in initValues to the report file name for this test.
        /// </summary>
        string htmlName = string.Empty;


        Logger log = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// The order matters. initValues captures the untouched brushes and fills the queue, then
        /// optionValueInit restores saved settings. Setting the combo box index there can raise
        /// SelectionChanged, so initUIElement runs afterwards to apply the layout for whichever
        /// index ended up selected.
        /// </summary>
        public TestEstimationTwoVarianceWindow()
        {
            InitializeComponent();
            
            initValues();
            InitLangugeResource();
            
            optionValueInit();
            initUIElement();

            TextboxErrorControl.MakeTextboxErrorControl(this);
        }
        /// <summary>
        /// Replaces the captions of labels, combo box items and buttons with localized strings
        /// looked up by key.
        /// </summary>
        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationFtest");
            eachSampleComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemEachSampleIsInItsOwnColumn");
            summarizedDataComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemSampleStandardDeviation");
            summarizedDataComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemSampleVariance");
            sample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSample1");
            sample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSample2");
            sampleSizeTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleSize");
            summarizedDataSample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample1");
            summarizedDataSample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample2");
            hypothesisTestCheckBox.Content = ResourceManager.resources.GetString("checkBoxHypothesisTest");
            hypothesizedRatioStandardDeviationComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemHypothesizedRatioStandardDeviation");
            hypothesizedRatioVarianceComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemHypothesizedRatioVariance");
            ratioTextBlock.Text = ResourceManager.resources.GetString("textBlockRatio");
            hypothesizedRatioTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedRatio");
            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");



        }
        /// <summary>
        /// Must run before any box is highlighted, because the background stored here is what later
        /// highlights restore to. The enqueue order makes sample1TextBox the first target.
        /// </summary>
        private void initValues()
        {
            htmlName = "testEstimationTwoVariance_result.html";
            inpuTextBoxOrigBorderBrush = sample1TextBox.BorderBrush;
            inpuTextBoxOrigBorderThickness = sample1TextBox.BorderThickness;
            inputTextBoxOrigBackGroundBrush = sample1TextBox.Background;
            targetTextBox.Enqueue(sample1TextBox);
            targetTextBox.Enqueue(sample2TextBox);
        }

        /// <summary>
        /// In sheet-column mode, the column list is loaded a second time after
        /// setSelectionChangedComboBoxUI has already loaded it. Both loads clear the list first, so
        /// no duplicates appear. When no column is found, OK and Select stay disabled and the
        /// no-data alert is shown.
        /// </summary>
        private void initUIElement()
        {
            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);

            if (inputTypeSelectionComboBox.SelectedIndex == 0 && inputColumnreadItemListBox() == 0)
            {
                alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");

                okButton.IsEnabled = false;
                selectButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Index 0 shows the column-picking grid and needs sheet data. Index 1 and index 2 show the
        /// summary grid, labelled for standard deviation or variance respectively, and enable OK
        /// without reading the sheet. Any other index is only logged.
        /// </summary>
        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            switch (selectedIndex)
            {
                case 0:
                    //"각 표본이 각각의 열에 입력"
                    eachsampleDataInputGird.Visibility = Visibility.Visible;
                    summarizedDataInputGird.Visibility = Visibility.Collapsed;
                    if (inputColumnreadItemListBox() == 0)
                    {
                        alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");

                        okButton.IsEnabled = false;
                        selectButton.IsEnabled = false;
                    }
                    break;
                case 1:
                    //"표본 표준편차를 사용하여요약 데이터 입력"
                    sampleDataTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleStandardDeviation");
                    eachsampleDataInputGird.Visibility = Visibility.Collapsed;
                    summarizedDataInputGird.Visibility = Visibility.Visible;

                    okButton.IsEnabled = true;
                    alertTextBlockState(false, "");
                    break;
                case 2:
                    //"표본 분산을 사용하여 요약 데이터 입력"
                    sampleDataTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleVariance");
                    eachsampleDataInputGird.Visibility = Visibility.Collapsed;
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
        /// Rebuilds the column list from the current worksheet and returns how many columns were
        /// found. It returns 0 when the sheet has no valid cell, or when building an entry throws.
        /// In the throw case it returns before the list box is filled.
        /// </summary>
        private int inputColumnreadItemListBox()
        {
            listItemContainer.Clear();
            itemListBox.Items.Clear();
            unvell.ReoGrid.Worksheet worksheet = SheetManager.getCurSheet();

            // Besides reporting success, this call refreshes SheetManager.sheetAllValidCells,
            // which the loop below reads.
            if (!SheetManager.setCurrentAllValidContents(worksheet))
            {

                log.Debug("현재 시트에 유효한 셀이 없습니다.");

                okButton.IsEnabled = false;

                return 0;
            }

            // Cells arrive one by one, so the same column can appear many times. The inner scan
            // keeps only the first cell of each column, giving one entry per column.
            foreach (Cell curCell in SheetManager.sheetAllValidCells)
            {
                var curCol = curCell.Column;
                bool isExist = false;
                foreach (var curListItem in listItemContainer)
                {
                    if (curListItem.index == curCol)
                    {
                        isExist = true;
                    }
                }

                if (!isExist)
                {
                    string headerCellValue = string.Empty;

                    try
                    {
                        // Row 0 is treated as the header. An empty row-0 cell leaves the header as
                        // an empty string, and addColumnFromListBox then shows the column name
                        // instead.
                        if (worksheet.Cells[0, curCol].Data != null)
                        {
                            headerCellValue = worksheet.Cells[0, curCol].Data.ToString();
                        }

                        // Single throws if sheetColumns does not hold exactly one entry for this
                        // column. The catch below turns that into a return value of 0.
                        var item = new ColumnItemForList(curCol,
                            SheetManager.sheetColumns.Where(z => z.Item1 == curCol).Single().Item2,
                            headerCellValue);

                        listItemContainer.Add(item);
                    }
                    catch (Exception exception)
                    {
                        log.Error(exception);
                        return 0;
                    }

                }
            }

            //render item addded in list box.
            listItemContainer = (from x in listItemContainer orderby x.index ascending select x).ToList();


            foreach (ColumnItemForList curItem in listItemContainer)
            {
                ListBoxItem curItemListBox = new ListBoxItem();
                // Pads the column name to six characters before the header. For example, name "B"
                // with header "Weight" becomes "B     Weight".
                curItemListBox.Content = curItem.columnName.PadRight(6) + curItem.columnData;
                itemListBox.Items.Add(curItemListBox);
            }
            return listItemContainer.Count;
        }
        /// <summary>
        /// Copies saved settings into the controls. If any config value throws while being read,
        /// the error is logged and false is returned, and the controls not yet set keep their XAML
        /// defaults. Assigning SelectedIndex here can raise the SelectionChanged handler before the
        /// rest is restored.
        /// </summary>
        private bool optionValueInit()
        {
            try
            {
                inputTypeSelectionComboBox.SelectedIndex = configElement.ComboBoxSelectedIndex.Value;
                hypothesisTestCheckBox.IsChecked = configElement.HypothesisTestIsChecked.IsChecked;
                inputHypothesizedTypeSelectionComboBox.SelectedIndex = configElement.HypothesisTestComboBoxSelectedIndex.Value;
                hypothesizedRatioTextBox.Text = configElement.HypothesizedData.Value;
                sampleSize1TextBox.Text = configElement.SampleCount.Value;
                sampleSize2TextBox.Text = configElement.SampleCount2.Value;

                sampleData1TextBox.Text = configElement.SampleData.Value;
                sampleData2TextBox.Text = configElement.SampleData2.Value;
            }
            catch (Exception exc)
            {
                log.Error(exc);
                return false;
            }
            return true;
        }

        /// <summary>
        /// target 텍스트박스를 Queue방식으로 순환시킨다. 현재를 첫번째로 감추고 두번째를 강조한다.
        /// </summary>
        /// <returns>새롭게 기존 텍스트 박스에서 나온 값을 대입해온다.</returns>
        private TextBox targetTextBoxGoNext()
        {
            // Rotates the two-box queue. With [s1, s2], s1 is dequeued and re-enqueued, giving
            // [s2, s1]. s1 loses its highlight, s2 becomes the highlighted target, and s1 (the box
            // just filled) is returned.
            TextBox curFirst = targetTextBox.Dequeue();
            targetTextBox.Enqueue(curFirst);

            curFirst.Background = this.inputTextBoxOrigBackGroundBrush;
            targetTextBox.Peek().Background = ResourceManager.TargetTextBoxBackGroundBrush;
            return curFirst;
        }
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typing into a box clears any error border set on it earlier, so a flagged box looks
            // normal again as soon as the user edits it.
            var textBox = sender as TextBox;
            if (textBox == null) return;

            TextboxTool.resetTextBox(textBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox == null) return;

            // Rotates until the focused box is at the front, so the next list-box pick fills the
            // box the user clicked. The loop is bounded by the queue size. A box not in the queue
            // therefore causes one full cycle, which leaves the original order in place.
            for (int i = 0; i < targetTextBox.Count(); i++)
            {
                if (textBox.Equals(targetTextBox.Peek()))
                {
                    break;
                }
                else
                    targetTextBoxGoNext();
            }
        }
        /// <summary>
        /// Hidden is used rather than Collapsed, so the alert keeps its layout space and the dialog
        /// does not shift when a message appears.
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
                alertTextBlock.Text = String.Empty;
            }
        }
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {

            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        /// <summary>
        /// While the pointer is over any list-box item, the current target box is highlighted to
        /// show where a pick will go. Otherwise its original background is restored, which also
        /// removes the highlight set by targetTextBoxGoNext.
        /// </summary>
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            TextBox curFirst = targetTextBox.Peek();
            bool isMouseOverListBoxItem = false;

            foreach (ListBoxItem listBoxItem in itemListBox.Items)
            {
                if (listBoxItem.IsMouseOver == true)
                {
                    isMouseOverListBoxItem = true;
                    break;
                }
            }
            if (isMouseOverListBoxItem)
            {
                curFirst.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
                curFirst.Background = inputTextBoxOrigBackGroundBrush;
        }
        /// <summary>
        /// Summary sizes and values are written only in summary mode. In sheet-column mode the
        /// previously saved summary values stay as they were. The chosen column names themselves
        /// are never stored.
        /// </summary>
        private void setConfig()
        {
            configElement.ComboBoxSelectedIndex.Value = inputTypeSelectionComboBox.SelectedIndex;
            configElement.HypothesisTestIsChecked.IsChecked = hypothesisTestCheckBox.IsChecked;
            configElement.HypothesisTestComboBoxSelectedIndex.Value = inputHypothesizedTypeSelectionComboBox.SelectedIndex;
            configElement.HypothesizedData.Value = hypothesizedRatioTextBox.Text;
            if (inputTypeSelectionComboBox.SelectedIndex != 0)
            {
                configElement.SampleCount.Value = sampleSize1TextBox.Text;
                configElement.SampleCount2.Value = sampleSize2TextBox.Text;
                configElement.SampleData.Value = sampleData1TextBox.Text;
                configElement.SampleData2.Value = sampleData2TextBox.Text;
            }
        }
        /// <summary>
        /// Runs on every close, including Cancel and the X button, so edits are saved even when the
        /// test is not run. After OK this runs a second time, writing the same values.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            setConfig();
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // Passes this window and the test type to the options dialog and shows it modally, so
            // nothing else here runs until it is closed.
            TestEstimationOptionsWindow testEstimationOptionsWindow = new TestEstimationOptionsWindow(this, TestEstimationTestType.TwoVariance, 0);

            testEstimationOptionsWindow.ShowDialog();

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
        /// Runs the whole test: validate the input, gather the data, save the settings, call the
        /// engine, build the HTML report, write it to disk, register it with the main window and
        /// close. An engine error code stops the run with the engine's message shown in the alert
        /// text.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!checkValidation())
            {
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }
            alertTextBlockState(false, "");

            List<string> sampleData1 = new List<string>(); List<string> sampleData2 = new List<string>();
            if (inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                // Refreshes the sheet's valid-cell cache before reading. Each sample box's text (a
                // header or column name) is then mapped back to a column index through
                // listItemContainer, and that column's valid values are collected as strings.
                SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(this.listItemContainer, sample1TextBox.Text), ref sampleData1);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(this.listItemContainer, sample2TextBox.Text), ref sampleData2);
            }

            // Must come before building the engine input, because the input fields below are read
            // from configElement and not from the controls.
            setConfig();

            dynamic results;

            IList<string> characteristicItemNames;

            string alertContent;

            int estimationModeIndex;

            try
            {
                if (inputTypeSelectionComboBox.SelectedIndex == 0)
                {
                    TestEstimation2POPVARIANCEInput input = new TestEstimation2POPVARIANCEInput
                    {
                        TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_VARIANCE, // 2모분산 검정
                        Measures = sampleData1,
                        Measures2 = sampleData2,
                        HypothesizedRatioStandardDeviation
                            = configElement.HypothesisTestComboBoxSelectedIndex.Value != 0 ?
                            Math.Sqrt(Convert.ToDouble(configElement.HypothesizedData.Value)).ToString() : configElement.HypothesizedData.Value,
                        ConfidenceLevel = configElement.ConfidenceLevel.Value,
                        HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked.GetValueOrDefault() ? 1 : 0, // 가설검정 체크시 1
                        EstimationMode = configElement.EstimationMode.Value
                    };

                    // Waits synchronously on the async engine call, so the window does not respond
                    // until the result arrives. Contents is kept as dynamic, and the report code
                    // reads fields from it by name.
                    TestEstimation2POPVARIANCEOutput output = mainWindow.WebClient.TestEstimation2POPVARIANCEAsync(input).Result;
                    if (output.Code != Constant.QI_SUCCESS)
                    {
                        log.Error(output.Message);
                        alertTextBlockState(true, output.Message);
                        return;
                    }
                    results = output.Contents;
                }
                else
                {
                    // Only one of the three per-sample value fields gets the typed value, chosen
                    // by the input type (1 for standard deviation, 2 for variance, 3 for sum of
                    // squares). The other two are sent as empty strings.
                    TestEstimation2POPVARIANCESUMMARYInput input = new TestEstimation2POPVARIANCESUMMARYInput
                    {
                        TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_VARIANCE, // 2모분산 검정
                        SampleCount = configElement.SampleCount.Value,
                        SampleCount2 = configElement.SampleCount2.Value,
                        SampleStandardDeviation
                            = configElement.ComboBoxSelectedIndex.Value == 1 ?
                            configElement.SampleData.Value : "",
                        SampleVariance
                            = configElement.ComboBoxSelectedIndex.Value == 2 ?
                            configElement.SampleData.Value : "",
                        SampleSumOfSquares
                            = configElement.ComboBoxSelectedIndex.Value == 3 ?
                            configElement.SampleData.Value : "",


                        SampleStandardDeviation2
                            = configElement.ComboBoxSelectedIndex.Value == 1 ?
                            configElement.SampleData2.Value : "",
                        SampleVariance2
                            = configElement.ComboBoxSelectedIndex.Value == 2 ?
                            configElement.SampleData2.Value : "",
                        SampleSumOfSquares2
                            = configElement.ComboBoxSelectedIndex.Value == 3 ?
                            configElement.SampleData2.Value : "",

                        HypothesizedRatioStandardDeviation
                            = configElement.HypothesisTestComboBoxSelectedIndex.Value != 0 ?
                            Math.Sqrt(Convert.ToDouble(configElement.HypothesizedData.Value)).ToString() : configElement.HypothesizedData.Value,
                        ConfidenceLevel = configElement.ConfidenceLevel.Value,
                        HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked.GetValueOrDefault() ? 1 : 0, // 가설검정 체크시 1
                        EstimationMode = configElement.EstimationMode.Value
                    };

                    TestEstimation2POPVARIANCESUMMARYOutput output = mainWindow.WebClient.TestEstimation2POPVARIANCESUMMARYAsync(input).Result;

                    if (output.Code != Constant.QI_SUCCESS)
                    {
                        log.Error(output.Message);
                        alertTextBlockState(true, output.Message);
                        return;
                    }
                    results = output.Contents;
                }
            }
            catch (QdaEngineException qde)
            {
                log.Error(qde);

                ResponseManager.popUpErrorUserMessageBox(qde.Message);

                return;
            }
            catch (FormatException fe)
            {
                log.Error(fe);
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }
            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");


            // Always yields two names. These are either the configured characteristic names or the
            // sample box texts in sheet mode, or two fixed labels in summary mode, and they name
            // the report title and table rows.
            characteristicItemNames = setCharacteristicItemName();

            string sheetTitleTemp = "두 모집단의 분산비 검정 추정: " + characteristicItemNames[0] + ", " + characteristicItemNames[1];

            alertContent = sheetTitleTemp + "를 표시합니다.";
            log.Debug(alertContent);
            ResponseManager.SetStateTextAsync(alertContent, StateTextType.NORMAL);

            string htmlTXT = HTMLManager.GetHtmlForResultTable();
            // Fills the title placeholder in the result template with the sheet title built above.
            htmlTXT = Regex.Replace(htmlTXT, "@{title}", sheetTitleTemp);

            IList<string> comments = new List<string>();


            string equalitySimbol = null;
            estimationModeIndex = configElement.EstimationMode.Value;
            // Maps estimation mode 1, 2 and 3 to ≠, < and >. Any other value leaves the symbol
            // null, which adds nothing to the concatenated hypothesis line.
            switch (estimationModeIndex)
            {
                case 1:
                    equalitySimbol = "≠";
                    break;
                case 2:
                    equalitySimbol = "<";
                    break;
                case 3:
                    equalitySimbol = ">";
                    break;
            }



            if (inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                // The hypothesis line is added only in sheet-column mode, whether or not the
                // hypothesis test is checked. It uses the raw typed ratio, not the square-rooted
                // one sent to the engine.
                comments.Add("가설 검정  σ(" + sample1TextBox.Text + ") / σ(" + sample2TextBox.Text + ") " + equalitySimbol + "  " + configElement.HypothesizedData.Value);
            }

            comments.Add("정규분포에 모집단에 적합한 F 검정");
            // Regex.Replace replaces every placeholder occurrence in the text. Sections appear in
            // the order of these calls only as long as each inserted fragment carries a fresh
            // `<div id="next"></div>` for the next section.
            htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", HTMLManager.CreateResultTextHTML(comments).ToString());
            appendStatisticsResultTable(results, ref htmlTXT);

            // The confidence level is stored as a fraction, so "0.95" gives 95 and the title "95%
            // …". double.Parse follows the current culture's decimal separator.
            double lowerConstraint = double.Parse(configElement.ConfidenceLevel.Value) * 100;
            estimationModeIndex = configElement.EstimationMode.Value;
            string tableName = null;
            // The table title depends only on the input type, not on the estimation mode: sheet
            // mode uses the plain interval title and summary mode the one-sided title.
            if (inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                tableName = String.Format("{0}% 신뢰 구간", lowerConstraint);
            }
            else
            {
                tableName = String.Format("{0}% 한 쪽 신뢰구간", lowerConstraint);
            }
            appendConfidenceIntervalsTable(results, estimationModeIndex, tableName, ref htmlTXT);
            //append Tests table
            if (hypothesisTestCheckBox.IsChecked.GetValueOrDefault() && double.TryParse(results.P, out double testedPValue))
            {
                appendTestsTableAndMakeResult(results, ref htmlTXT);
            }

            // A fresh id drives both the report file path and the EngineResult. The main window
            // receives only the path and title, so the HTML written here is what it will show.
            var newId = ProjectManager.GetNewId();
            var engineFunction = EngineFunctionType.TestEstimationTwoVariance;
            var htmlContentsPath = ProjectManager.GetReportFileName(engineFunction, newId, HTMLManager.REPORT_FILE_RESULT);
            System.IO.File.WriteAllText(htmlContentsPath, htmlTXT);
            var engineResult = new EngineResult()
            {
                Id = newId,
                EngineFunctionType = engineFunction,
                ReportFilePaths = new List<string>() { htmlContentsPath },
                Title = sheetTitleTemp
            };

            mainWindow.EngineResultAdd(engineResult, null);

            this.Close();
        }
        /// <summary>
        /// Builds the descriptive-statistics table. Sheet mode adds a leading sample label and a
        /// mean row, because the engine reports a mean only when raw measures were sent.
        /// </summary>
        private void appendStatisticsResultTable(dynamic results, ref string htmlTXT)
        {
            IList<string> sheetCharacteristics = new List<string>();

            if (inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                sheetCharacteristics.Add("표본");
            }
            sheetCharacteristics.Add("표본 개수");
            if (inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                sheetCharacteristics.Add("평균");
            }
            sheetCharacteristics.Add("표준편차");
            sheetCharacteristics.Add("분산");


            IList<string> descriptions = new List<string>();
            IList<string> descriptionsContents = new List<string>();
            IList<string> characteristicItemNames = setCharacteristicItemName();

            // Values are appended group 1 first, then group 2, each in the same order as the
            // statistic labels: N, mean (sheet mode only), standard deviation, variance. The table
            // builder depends on this flat order.
            for (int i = 0; i < 2; i++)
            {
                switch (i)
                {
                    case 0:
                        descriptions.Add(characteristicItemNames[i]);
                        descriptionsContents.Add((string)results.Group1.N);
                        if (inputTypeSelectionComboBox.SelectedIndex == 0)
                        {
                            descriptionsContents.Add((string)results.Group1.Mean);
                        }
                        descriptionsContents.Add((string)results.Group1.StandardDeviation);
                        descriptionsContents.Add((string)results.Group1.Variance);
                        break;
                    case 1:
                        descriptions.Add(characteristicItemNames[i]);
                        descriptionsContents.Add((string)results.Group2.N);
                        if (inputTypeSelectionComboBox.SelectedIndex == 0)
                        {
                            descriptionsContents.Add((string)results.Group2.Mean);
                        }
                        descriptionsContents.Add((string)results.Group2.StandardDeviation);
                        descriptionsContents.Add((string)results.Group2.Variance);
                        break;

                }
            }

            System.Text.StringBuilder tableHTML = HTMLManager
                .CreateIncludeThTableHTML(
                sheetCharacteristics,
                descriptions,
                descriptionsContents,
                null,
                "기술 통계"
                );
            htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", tableHTML.ToString());
        }

        /// <summary>
        /// 신뢰 구간 표 삽입용
        /// </summary>
        /// <param name="results"></param>
        /// <param name="estimationModeIndex"></param>
        /// <param name="title"></param>
        /// <param name="htmlTXT"></param>
        private void appendConfidenceIntervalsTable(
            dynamic results, int estimationModeIndex, string title, ref string htmlTXT)
        {
            IList<string> sheetCharacteristics = new List<string>();
            IList<string> descriptions = new List<string>();
            IList<string> valueDescriptions = new List<string>();

            sheetCharacteristics.Add("방법");

            switch (estimationModeIndex)
            {
                case 1:
                    sheetCharacteristics.Add("표준편차 비에 대한 신뢰 구간");
                    sheetCharacteristics.Add("분산 비에 대한 신뢰 구간");
                    break;
                case 2:
                    sheetCharacteristics.Add("표준편차 비에 대한 신뢰 구간 상한");
                    sheetCharacteristics.Add("분산 비에 대한 신뢰 구간 상한");
                    break;
                case 3:
                    sheetCharacteristics.Add("표준편차 비에 대한 신뢰 구간 하한");
                    sheetCharacteristics.Add("분산 비에 대한 신뢰 구간 하한");
                    break;

            }

            // The single row label for the method column. Each mode adds exactly one
            // standard-deviation value and one variance value, matching the two headings added
            // above.
            descriptions.Add("F");
            switch (estimationModeIndex)
            {
                case 1:
                    valueDescriptions.Add(string.Format("({0}, {1})", results.StandardDeviation.ConfidenceInterval.LowerBound, results.StandardDeviation.ConfidenceInterval.UpperBound));
                    valueDescriptions.Add(string.Format("({0}, {1})", results.Variance.ConfidenceInterval.LowerBound, results.Variance.ConfidenceInterval.UpperBound));
                    break;
                case 2:
                    valueDescriptions.Add((string)results.StandardDeviation.ConfidenceInterval.UpperBound);
                    valueDescriptions.Add((string)results.Variance.ConfidenceInterval.UpperBound);

                    break;
                case 3:
                    valueDescriptions.Add((string)results.StandardDeviation.ConfidenceInterval.LowerBound);
                    valueDescriptions.Add((string)results.Variance.ConfidenceInterval.LowerBound);
                    break;
            }
            System.Text.StringBuilder tableHTML = HTMLManager.CreateIncludeThTableHTML(
                sheetCharacteristics,
                descriptions,
                valueDescriptions,
                null,
                title
                );

            htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", tableHTML.ToString());
        }
        /// <summary>
        /// 검정 표와 검정 결과 문장을 삽입한다.
        /// </summary>
        /// <param name="htmlTXT"></param>
        private void appendTestsTableAndMakeResult(
            dynamic results, ref string htmlTXT)
        {
            IList<string> sheetCharacteristics = new List<string>
                {
                    "방법",
                    "자유도1(df1)",
                    "자유도2(df2)",
                    "분산비(Fo)",
                    "유의 확률(p-값)"
                };

            IList<string> descriptions = new List<string>();
            IList<string> descriptionsContents = new List<string>();
            IList<string> valueDescriptions = new List<string>();

            IList<string> characteristicItemNames = setCharacteristicItemName();

            // Alpha is one minus the confidence level, so "0.95" gives about 0.05. A P value below
            // alpha rejects the null hypothesis; anything else, including P equal to alpha,
            // accepts it.
            double alpha = 1 - Convert.ToDouble(configElement.ConfidenceLevel.Value);
            descriptions.Add("F");

            descriptionsContents.Add((int.Parse((string)results.Group1.N) - 1).ToString());
            descriptionsContents.Add((int.Parse((string)results.Group2.N) - 1).ToString());
            descriptionsContents.Add((string)results.F);
            descriptionsContents.Add((string)results.P);

            double pValue = Convert.ToDouble(results.P);
            string comparisonResult = null;
            string addConnectedConstraintValue = null;
            int estimationModeNum = configElement.EstimationMode.Value;
            // Picks the conclusion wording for the estimation mode: two-sided (the ratio differs),
            // less-than (the ratio became smaller than the hypothesized one) or greater-than (it
            // became larger). For example, with P 0.03 and alpha 0.05 in mode 1, the text says the
            // ratio differs. Any other mode leaves the sentence empty.
            switch (estimationModeNum)
            {
                case 1:

                    if (pValue < alpha)
                    {
                        addConnectedConstraintValue = $"{ characteristicItemNames[0]}(와)과 {characteristicItemNames[1]}간의 모분산비는 다르다.";
                    }
                    else
                    {
                        addConnectedConstraintValue = $"{ characteristicItemNames[0]}(와)과 {characteristicItemNames[1]}간의 모분산비는 다르지 않다.";
                    }
                    break;
                case 2:
                    if (pValue < alpha)
                    {
                        addConnectedConstraintValue = $"{ characteristicItemNames[0]}(와)과 {characteristicItemNames[1]}의 모분산비는 가설 모분산비보다 작아졌다.";
                    }
                    else
                    {
                        addConnectedConstraintValue = $"{ characteristicItemNames[0]}(와)과 {characteristicItemNames[1]}의 모분산비는 가설 모분산비보다 작아지지 않았다.";
                    }
                    break;
                case 3:
                    if (pValue < alpha)
                    {
                        addConnectedConstraintValue = $"{ characteristicItemNames[0]}(와)과 {characteristicItemNames[1]}의 모분산비는 가설 모분산비보다 커졌다.";
                    }
                    else
                    {
                        addConnectedConstraintValue = $"{ characteristicItemNames[0]}(와)과 {characteristicItemNames[1]}의 모분산비는 가설 모분산비보다 커지지 않았다.";
                    }
                    break;
            }

            if (pValue < alpha)
            {
                comparisonResult = "기각";
            }
            else
            {
                comparisonResult = "채택";
            }


            // Produces one sentence naming both samples, the P value, rejected or accepted, and
            // the mode-specific conclusion. The "0" subscript of H0 is marked up with the
            // template's fs9 class.
            valueDescriptions.Add(
                string.Format(
                        "{0}, {1}(은)는 P={2}(으)로 "
                        + "H<span class=\"fs9\">0</span>(귀무가설) "
                        + "{3}, {4}",
                        characteristicItemNames[0],
                        characteristicItemNames[1],
                        results.P,
                        comparisonResult,
                        addConnectedConstraintValue)
                        );
            System.Text.StringBuilder tableHTML = HTMLManager.CreateIncludeThTableHTML(
                sheetCharacteristics,
                descriptions,
                descriptionsContents,
                null,
                "검정"
                );

            // Inserts the numeric table first, then the sentence block. The second replacement
            // finds a placeholder only if the table fragment carries a new one.
            htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", tableHTML.ToString());
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", HTMLManager.CreateResultsTableHTML(valueDescriptions, 20d));
        }

        /// <summary>
        /// 결과 표에 사용할 시료 이름 또는 설정된 특성 항목 이름
        /// </summary>
        /// <returns>한개이상의 시료 이름 리스트</returns>
        private IList<string> setCharacteristicItemName()
        {
            IList<string> characteristicItemNames = new List<string>();
            if (inputTypeSelectedSheetData())
            {
                characteristicItemNames.Add(!string.IsNullOrEmpty(configElement.CharacteristicItem.Value) ? configElement.CharacteristicItem.Value : sample1TextBox.Text ?? "");
                characteristicItemNames.Add(!string.IsNullOrEmpty(configElement.CharacteristicItem2.Value) ? configElement.CharacteristicItem2.Value : sample2TextBox.Text ?? "");
            }
            else
            {
                characteristicItemNames.Add("측정 항목 1");
                characteristicItemNames.Add("측정 항목 2");
            }
            return characteristicItemNames;
        }

        /// <summary>
        /// 입력타입(QI 시트 입력 또는 요약 데이터 시트 입력 또는 웹시트 입력)에 의해 나누어진 사용하는 표 함수의 명칭 변경을 위해 사용한다.
        /// </summary>
        /// <returns>true:입력데이터가 qi시트, false: 입력데이터가 qi시트가 아닌경우</returns>
        private bool inputTypeSelectedSheetData()
        {
            switch (inputTypeSelectionComboBox.SelectedIndex)
            {
                //첫번째열부터 하나의 열에 한개의 표본이 들어 있음
                case 0:
                    return true;
                //표본 표준편차를 사용하여요약 데이터 입력
                //표본 분산을 사용하여 요약 데이터 입력
                case 1:
                case 2:
                    return false;
                default:
                    log.Error("인풋 데이터 타입이 올바르게 선택되지 않았습니다.");
                    break;
            }
            return false;
        }
        /// <summary>
        /// Checks only for presence, not for numeric format. Sheet mode needs at least one loaded
        /// column. Summary mode needs both sizes and both values. A checked hypothesis test needs a
        /// ratio. Format problems surface later as a FormatException inside okButton_Click.
        /// </summary>
        private bool checkValidation()
        {

            if (inputTypeSelectionComboBox.SelectedIndex == 0 && this.listItemContainer.Count == 0)
            {
                return false;
            }


            if (inputTypeSelectionComboBox.SelectedIndex != 0)
            {
                if (sampleSize1TextBox.Text == "" || sampleSize2TextBox.Text == "")
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }
                if (sampleData1TextBox.Text == "" || sampleData2TextBox.Text == "")
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }
            }

            if (hypothesisTestCheckBox.IsChecked.GetValueOrDefault() && this.hypothesizedRatioTextBox.Text == "")
            {
                alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return false;
            }

            return true;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Window_Closing, which saves the current settings even though no test
            // runs.
            Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Double-clicking an item adds it the same way the Select button does.
        /// </summary>
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is System.Windows.Controls.ListBox))
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            addColumnFromListBox();
        }

        /// <summary>
        /// 리스트 박스에서 선택된 열을 target 텍스트박스에 추가한다.
        /// </summary>
        private void addColumnFromListBox()
        {
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            // Relies on listItemContainer and itemListBox items being in the same order, which
            // inputColumnreadItemListBox keeps.
            ColumnItemForList selectedListBox = listItemContainer[itemListBox.SelectedIndex];
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }
            else
            {
                TextBox targetTextBox = this.targetTextBox.Peek();
                if (selectedListBox.columnData == string.Empty)
                {
                    targetTextBox.Text = selectedListBox.columnName;
                }
                else
                {
                    targetTextBox.Text = selectedListBox.columnData;
                }

                // Clears any error border on the filled box before the queue moves on.
                TextboxTool.resetTextBox(targetTextBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);

                targetTextBoxGoNext();
            }
        }

        /// <summary>
        /// Greys out and disables the hypothesized-ratio inputs. Their values stay in place and are
        /// still saved by setConfig.
        /// </summary>
        private void hypothesisTestCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            hypothesizedRatioTextBlock.Foreground = Brushes.Gray;
            inputHypothesizedTypeSelectionComboBox.Foreground = Brushes.Gray;
            inputHypothesizedTypeSelectionComboBox.IsEnabled = false;
            hypothesizedRatioTextBox.IsEnabled = false;
        }

        private void hypothesisTestCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            hypothesizedRatioTextBlock.Foreground = Brushes.Black;
            inputHypothesizedTypeSelectionComboBox.Foreground = Brushes.Black;
            inputHypothesizedTypeSelectionComboBox.IsEnabled = true;
            hypothesizedRatioTextBox.IsEnabled = true;
        }

        /// <summary>
        /// SelectionChanged can fire while InitializeComponent is still applying XAML values,
        /// before the named grids are assigned. The null check skips that early call, and
        /// initUIElement applies the layout afterwards.
        /// </summary>
        private void inputTypeSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.eachsampleDataInputGird == null)
            {
                return;
            }
            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
        }
    }
}
