/*
 * Dialog that runs a two-sample mean test and estimate on two sheet columns or on typed summary
 * statistics. The Z variant takes known standard deviations and the t variant takes unknown ones.
 * The constructor picks the mode and its saved settings object, fills the column list from the
 * current sheet and restores the previous inputs; the input-type combo then decides which grid and
 * fields are shown. Columns are picked from the list into the two sample boxes in turn through a
 * two-entry queue. On OK the inputs are validated and saved back to the settings, and the matching
 * engine request is sent. The returned figures become an HTML report, plus a box chart for sheet
 * input, which is handed to the main window before the dialog closes.
 */
using CommonQILibrary.Models;
using NLog;
using QI4A.Classes;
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
using unvell.ReoGrid;

namespace QI4A
{

    /// <summary>
    /// TestEstimationTwoPopulationZAndTtestWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TestEstimationTwoPopulationZAndTtestWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();



        #region 입력 컨트롤 속성

        // UI control의 원본 색상을 기억
        public Brush inpuTextBoxOrigBorderBrush;      
        /// <summary>
        /// Border thickness captured from sample1TextBox in initValues; together with the border
        /// brush above it is passed to TextboxTool.resetTextBox whenever a box receives typed input
        /// or a picked column.
        /// </summary>
        public Thickness inpuTextBoxOrigBorderThickness;
        /// <summary>
        /// Background captured from sample1TextBox before any highlighting; used to un-highlight
        /// whichever sample box is not the current target.
        /// </summary>
        public Brush inputTextBoxOrigBackGroundBrush;

        #endregion

        public CommonQILibrary.Models.TwoSampleZTTest configElement { get; set; } // TestEstimationTestType type에 따라 Ztest에 접근할지 Ttest에 접근할지가 바뀌기 떄문에 여기선 프로퍼티로만 접근한다.
        /// <summary>
        /// Set only by initValues from the constructor argument; every later branch that switches
        /// between Z and t behaviour reads this property, not the argument.
        /// </summary>
        public TestEstimationTestType type { get; private set; }
        /// <summary>
        /// Distinct sheet columns that hold valid data, sorted by column index. Its positions match
        /// itemListBox rows one to one, which addColumnFromListBox relies on when it indexes this
        /// list with the list box's SelectedIndex. Rebuilt from scratch by
        /// inputColumnreadItemListBox.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList> { };
        /// <summary>
        /// Resolved when the window object is created; Single throws unless exactly one MainWindow
        /// is open. Used for the engine client and to register the finished result.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        /// <summary>
        /// Grid에서 입력을 받을 TextBox를 sample1TextBox → sample2TextBox 순서로 enqueue한다.
        /// </summary>
        private Queue<TextBox> targetTextBox = new Queue<TextBox>() { };




        /// <summary>
        /// MainWindow에서 이 Window 표시 후, 현재 Window의 HelpDocumentKeyType를 체크해 도움말 문서도 표시해준다. setter에서 HelpDocumentKeyType의 값을 셋팅 해야한다.
        /// </summary>
        public HelpDocumentKeyType HelpDocumentKeyType { get; set; } = HelpDocumentKeyType.TEST_ESTIMATION;

        /// <summary>
        /// The call order matters: initValues sets type and configElement, which the resource setup
        /// and optionValueInit read, and optionValueInit sets the combo index that initUIElement
        /// then lays out.
        /// </summary>
        public TestEstimationTwoPopulationZAndTtestWindow(TestEstimationTestType _type)
        {
            InitializeComponent();

            initValues(_type);
            InitLangugeResource();
            optionValueInit();
            initUIElement();
            TextboxErrorControl.MakeTextboxErrorControl(this);
        }
        /// <summary>
        /// 리소스를 설정 언어데 따라 동적으로 설정하도록 한다.
        /// </summary>
        private void InitLangugeResource()
        {
            // For the Z test only the first summarized item gets a label; items 2 and 3 keep their
            // XAML content and are hidden by initUIElement.
            twoSamplesComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemEachSampleIsInItsOwnColumn");

            // Relies on type already being set by initValues; a type matching neither case leaves
            // the title unchanged.
            switch (type)
            {
                case TestEstimationTestType.TwoSampleZTest:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationZtestKnown");
                    summarizedDataComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedData");
                    break;
                case TestEstimationTestType.TwoSampleTTest:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menu2PopulationTtestUnknown");
                    summarizedDataComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedDataStandardDeviation");
                    summarizedDataComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedDataVariance");
                    summarizedDataComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedDataSumOfSquares");
                    break;
            }
            sample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSample1");
            sample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSample2");
            knownStandardDeviation1TextBlock.Text = ResourceManager.resources.GetString("textBlockKnownStandardDeviation1");
            knownStandardDeviation2TextBlock.Text = ResourceManager.resources.GetString("textBlockKnownStandardDeviation2");
            summarizedDataSample1TextBlock.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample1");
            summarizedDataSample2TextBlock.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample2");
            hypothesisTestCheckBox.Content = ResourceManager.resources.GetString("checkBoxHypothesisTest");
            hypothesizedMeanDifferenceTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedMeanDifference");
            sampleSizeTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleSize");
            sampleMeanTextBlock.Text = ResourceManager.resources.GetString("textBlockSampleMean");
            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// Captures the look of sample1TextBox before anything highlights it, so the stored brushes
        /// are the untouched defaults, then binds this dialog to one of the two saved settings
        /// objects. Only the Z and t types assign configElement and the help key; any other value
        /// leaves configElement unassigned, and the reads in optionValueInit then end in its catch.
        /// </summary>
        private void initValues(TestEstimationTestType _type)
        {
            // UI control의 원본 색상을 기억
            inpuTextBoxOrigBorderBrush = sample1TextBox.BorderBrush;
            inpuTextBoxOrigBorderThickness = sample1TextBox.BorderThickness;
            inputTextBoxOrigBackGroundBrush = sample1TextBox.Background;
            targetTextBox.Enqueue(sample1TextBox); // initUIElement() 호출 전에 호출되어야 한다.
            // Queue order is the fill order: the first column picked goes to sample 1, the next to
            // sample 2, then it wraps around.
            targetTextBox.Enqueue(sample2TextBox);

            switch (_type)
            {
                case TestEstimationTestType.TwoSampleZTest:
                    type = TestEstimationTestType.TwoSampleZTest;
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleZtest;
                    this.HelpDocumentKeyType = HelpDocumentKeyType.TWO_SAMPLE_Z_TEST;
                    break;
                case TestEstimationTestType.TwoSampleTTest:
                    type = TestEstimationTestType.TwoSampleTTest;
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.TwoSampleTtest;
                    this.HelpDocumentKeyType = HelpDocumentKeyType.TWO_SAMPLE_T_TEST;
                    break;
            }
        }
        /// <summary>
        /// Starts from the sheet-input layout, hides the two summarized variants that exist only
        /// for the t test when in Z mode, then defers to setSelectionChangedComboBoxUI for the
        /// index that optionValueInit restored.
        /// </summary>
        private void initUIElement()
        {
            #region 1. Grid UI 초기화하기.
            twoSamplesDataInputGird.Visibility = Visibility.Visible;
            summarizedDataInputGird.Visibility = Visibility.Hidden;

            switch (type)
            {
                case TestEstimationTestType.TwoSampleZTest:
                    // summarizedDataComboBoxItem1는 초기화 했으므로 하지 않는다.
                    summarizedDataComboBoxItem2.Visibility = Visibility.Hidden;
                    summarizedDataComboBoxItem3.Visibility = Visibility.Hidden;
                    knownStandardDeviationGrid.Visibility = Visibility.Visible;
                    break;
                case TestEstimationTestType.TwoSampleTTest:
                    summarizedDataComboBoxItem2.Visibility = Visibility.Visible;
                    summarizedDataComboBoxItem3.Visibility = Visibility.Visible;
                    knownStandardDeviationGrid.Visibility = Visibility.Hidden;
                    break;
            }
            // Setting SelectedIndex in optionValueInit already raised SelectionChanged, but WPF
            // raises nothing when the restored index equals the current one, so this explicit call
            // guarantees the layout in either case.
            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
            #endregion

            #region 2. 시트 데이터가 없으면 실행 버튼과 열기 버튼을 비활성화한다.
            // With index 0 the column list is read a second time here, since
            // setSelectionChangedComboBoxUI already read it, and the empty-sheet alert is applied
            // again.
            if (inputTypeSelectionComboBox.SelectedIndex == 0)
            {
                if (inputColumnreadItemListBox() == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");

                    // Form 실행 버튼 비활성화
                    okButton.IsEnabled = false;

                    // 열기 버튼 비활성화
                    selectButton.IsEnabled = false;
                }
            }
            #endregion
        }
        /// <summary>
        /// Maps the combo index to the visible input grid. 0 is sheet columns; 1 to 3 are
        /// summarized data whose third figure is a standard deviation, variance or sum of squares
        /// for the t test. For the Z test the known standard deviation fields take the place of
        /// that third figure in every mode.
        /// </summary>
        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            switch (selectedIndex)
            {
                case 0:
                    twoSamplesDataInputGird.Visibility = Visibility.Visible;
                    summarizedDataInputGird.Visibility = Visibility.Hidden;

                    // Rebuilds the column list every time sheet input is chosen, so it reflects
                    // the sheet as it is now; an empty result disables both buttons, and this
                    // branch does not turn them back on when columns are found.
                    if (inputColumnreadItemListBox() == 0)
                    {
                        alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                        // Form 실행 버튼 비활성화
                        okButton.IsEnabled = false;
                        // 열기 버튼 비활성화
                        selectButton.IsEnabled = false;
                    }
                    // The known standard deviation grid follows the test type, not the input type,
                    // so it is shown for the Z test in all four modes.
                    if (type == TestEstimationTestType.TwoSampleZTest)
                    {
                        knownStandardDeviationGrid.Visibility = Visibility.Visible;
                    }
                    else if (type == TestEstimationTestType.TwoSampleTTest)
                    {
                        knownStandardDeviationGrid.Visibility = Visibility.Hidden;
                    }
                    break;
                case 1:
                    twoSamplesDataInputGird.Visibility = Visibility.Hidden;
                    summarizedDataInputGird.Visibility = Visibility.Visible;

                    // Summarized input needs no sheet data, so OK is enabled and any empty-sheet
                    // alert is cleared.
                    okButton.IsEnabled = true;
                    alertTextBlockState(false);

                    if (type == TestEstimationTestType.TwoSampleZTest)
                    {
                        knownStandardDeviationGrid.Visibility = Visibility.Visible;
                        sampleTTestDataGrid.Visibility = Visibility.Hidden;
                    }
                    else if (type == TestEstimationTestType.TwoSampleTTest)
                    {
                        knownStandardDeviationGrid.Visibility = Visibility.Hidden;
                        sampleTTestDataGrid.Visibility = Visibility.Visible;
                        // Only the label differs between indexes 1, 2 and 3. The same two
                        // sampleTTestData boxes hold the figure, and okButton_Click routes it by
                        // index to the standard deviation, variance or sum-of-squares request
                        // field.
                        sampleTTestDataTextBlock.Text = ResourceManager.resources.GetString("textBlockStandardDeviation");
                    }
                    break;
                case 2:
                    twoSamplesDataInputGird.Visibility = Visibility.Hidden;
                    summarizedDataInputGird.Visibility = Visibility.Visible;

                    okButton.IsEnabled = true;
                    alertTextBlockState(false);

                    if (type == TestEstimationTestType.TwoSampleZTest)
                    {
                        knownStandardDeviationGrid.Visibility = Visibility.Visible;
                        sampleTTestDataGrid.Visibility = Visibility.Hidden;
                    }
                    else if (type == TestEstimationTestType.TwoSampleTTest)
                    {
                        knownStandardDeviationGrid.Visibility = Visibility.Hidden;
                        sampleTTestDataGrid.Visibility = Visibility.Visible;
                        sampleTTestDataTextBlock.Text = ResourceManager.resources.GetString("textBlockVariance");
                    }
                    break;
                case 3:
                    twoSamplesDataInputGird.Visibility = Visibility.Hidden;
                    summarizedDataInputGird.Visibility = Visibility.Visible;

                    okButton.IsEnabled = true;
                    alertTextBlockState(false);

                    if (type == TestEstimationTestType.TwoSampleZTest)
                    {
                        knownStandardDeviationGrid.Visibility = Visibility.Visible;
                        sampleTTestDataGrid.Visibility = Visibility.Hidden;
                    }
                    else if (type == TestEstimationTestType.TwoSampleTTest)
                    {
                        knownStandardDeviationGrid.Visibility = Visibility.Hidden;
                        sampleTTestDataGrid.Visibility = Visibility.Visible;
                        sampleTTestDataTextBlock.Text = ResourceManager.resources.GetString("textBlockSumOfSquares");
                    }
                    break;
                default:
                    // An index outside 0 to 3 is only logged; the grids keep whatever visibility
                    // they had.
                    log.Error("비 정상적인 인덱스입니다.");
                    break;
            }
        }

        /// <summary>
        /// Returns the number of distinct data columns on the current sheet and rebuilds
        /// listItemContainer and itemListBox to match. 0 means nothing can be picked, whether the
        /// sheet had no valid cells or building an entry threw.
        /// </summary>
        private int inputColumnreadItemListBox()
        {
            listItemContainer.Clear();
            itemListBox.Items.Clear();

            #region 1. data를 읽는다. QDA에서는 seletedrange or all으로 읽는것이지만 QI4A에서는 data가 있는 모든값을 읽는다.
            unvell.ReoGrid.Worksheet worksheet = SheetManager.getCurSheet();
            // A false result stops here with OK disabled and both lists already cleared; the loop
            // below reads SheetManager.sheetAllValidCells and sheetColumns after this call.
            if (false == SheetManager.setCurrentAllValidContents(worksheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");

                // Form 실행 버튼 비활성화
                okButton.IsEnabled = false;
                return 0;
            }
            #endregion

            #region 2. listItemContainer에 값을 초기화 한다.
            // Cells arrive one per valid cell, so a column with many values is met many times and
            // the inner scan keeps only its first occurrence. Example: cells in columns 2, 0, 2, 0
            // yield entries for columns 2 and 0 only.
            foreach (Cell item in SheetManager.sheetAllValidCells)
            {
                int col = item.Column;

                // 스프레드 시트에서 추출한 데이터에 같은 열 인덱스가 있는지 확인한다.
                bool _check = false;
                foreach (SheetManager.ColumnItemForList findItem in listItemContainer)
                {
                    if (findItem.index == col)
                    {
                        _check = true;
                    }
                }
                if (!_check)
                {
                    //현재 index와 같은 스프레드의 열이 목록에 없는 경우만 목록에 추가한다.
                    try
                    {
                        string colData = string.Empty;
                        // Row 0 of the column is taken as its header text; an empty top cell
                        // leaves colData empty, and addColumnFromListBox then falls back to the
                        // column name.
                        if (worksheet.Cells[0, col].Data != null)
                        {
                            colData = worksheet.Cells[0, col].Data.ToString();
                        }
                        // Single throws if sheetColumns has no entry, or more than one, for this
                        // index; the catch then abandons the whole rebuild and reports 0, even if
                        // earlier columns were already added.
                        SheetManager.ColumnItemForList pushItem = new SheetManager.ColumnItemForList(col, SheetManager.sheetColumns.Where(z => z.Item1 == col).Single().Item2, colData);
                        listItemContainer.Add(pushItem);
                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                        return 0;
                    }
                }
            }
            // Sorting by index lists columns left to right regardless of the order in which cells
            // were visited.
            listItemContainer = listItemContainer.OrderBy(x => x.index).ToList<SheetManager.ColumnItemForList>();
            #endregion

            #region 3. listBox에 아이템을 추가한다.
            foreach (var item in listItemContainer)
            {
                ListBoxItem listBoxItem = new ListBoxItem();
                // The name is padded to six characters so header texts line up; a column named A
                // with header Weight shows as A, five spaces, then Weight.
                listBoxItem.Content = item.columnName.PadRight(6) + item.columnData.ToString();
                itemListBox.Items.Add(listBoxItem);
            }
            #endregion
            return listItemContainer.Count;
        }

        /// <summary>
        /// ConfigElement값으로 ui element를 초기화한다.
        /// </summary>
        /// <returns></returns>
        private bool optionValueInit()
        {
            // Copies the saved settings into the controls; returns false and logs if any read
            // throws, leaving the controls partly filled.
            try
            {
                // Setting SelectedIndex raises SelectionChanged when the value changes, so the
                // grid layout follows through inputTypeSelectionComboBox_SelectionChanged.
                inputTypeSelectionComboBox.SelectedIndex = configElement.ComboBoxSelectedIndex.Value;
                hypothesisTestCheckBox.IsChecked = configElement.HypothesisTestIsChecked.IsChecked;
                hypothesizedMeanDifferenceTextBox.Text = configElement.HypothesizedMeanDifference.Value;

                sampleSize1TextBox.Text = configElement.SampleCount.Value;
                sampleMean1TextBox.Text = configElement.SampleMean.Value;
                sampleSize2TextBox.Text = configElement.SampleCount2.Value;
                sampleMean2TextBox.Text = configElement.SampleMean2.Value;
                // Only the third figure depends on the mode: known standard deviations for Z, the
                // t-test summary figure for t. setConfig writes back the same split.
                switch (type)
                {
                    case TestEstimationTestType.TwoSampleZTest:
                        knownStandardDeviation1TextBox.Text = configElement.KnownStandardDeviation.Value;
                        knownStandardDeviation2TextBox.Text = configElement.KnownStandardDeviation2.Value;
                        break;
                    case TestEstimationTestType.TwoSampleTTest:
                        sampleTTestData1TextBox.Text = configElement.SampleTTestData.Value;
                        sampleTTestData2TextBox.Text = configElement.SampleTTestData2.Value;
                        break;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 입력 받을 TextBox가 sample1TextBox → sample2TextBox 순서라는것을 명시적으로 표시하기 위한 함수.
        /// </summary>
        /// <returns></returns>
        private TextBox targetTextBoxGoNext()
        {
            // Rotates the queue by one: the current target moves to the back with its highlight
            // removed, and the new head is highlighted. With [sample1, sample2] the call returns
            // sample1 and leaves [sample2, sample1] with sample2 shaded.
            TextBox dequeueTextbox = targetTextBox.Dequeue();
            targetTextBox.Enqueue(dequeueTextbox);

            dequeueTextbox.Background = inputTextBoxOrigBackGroundBrush;
            targetTextBox.Peek().Background = ResourceManager.TargetTextBoxBackGroundBrush;
            return dequeueTextbox;
        }

        /// <summary>
        /// 입력이 들어온 텍스트 박스의 보더를 원본으로 리셋한다.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null) return;

            // Typing into a box clears any error border left by validation, restoring the border
            // captured in initValues.
            TextboxTool.resetTextBox(tb, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
        }

        /// <summary>
        /// 텍스트 박스 타켓팅 이동을 위해서..
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null) return;
            // Rotates until the focused box is at the head, so the next column picked fills the
            // box the user clicked into. The loop is bounded by the queue size, so a box that is
            // not in the queue cycles it fully back to its starting order.
            for (int count = 0; count < targetTextBox.Count(); count++)
            {
                if (tb.Equals(targetTextBox.Peek()))
                {
                    break;
                }
                targetTextBoxGoNext();
            }
        }

        /// <summary>
        /// Window의 알림 TextBlock의 표시를 관리한다.
        /// </summary>
        /// <param name="isVisible">true: alertTextBlock이 표시.false: alertTextBlock이 숨김 처리된다.</param>
        /// <param name="message">표시할 메세지이며 숨길때는 사용되지 않는다.</param>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Collapsed, unlike Hidden, frees the block's layout space, so no gap remains when no
            // alert is shown.
            if (isVisible == true)
            {
                alertTextBlock.Visibility = Visibility.Visible;
                alertTextBlock.Text = message;
            }
            else
            {
                alertTextBlock.Visibility = Visibility.Collapsed;
                alertTextBlock.Text = string.Empty;
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button starts a drag; DragMove requires the left mouse button to be
            // down.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }
        /// <summary>
        /// Copies the current control values into configElement so they are restored next time and
        /// so okButton_Click can build the engine request from configElement alone. Runs before the
        /// engine call and on every close, including Cancel and the X button, so inputs persist
        /// even when nothing is run.
        /// </summary>
        private void setConfig()
        {
            configElement.ComboBoxSelectedIndex.Value = inputTypeSelectionComboBox.SelectedIndex;
            if (type == TestEstimationTestType.TwoSampleZTest)
            {
                configElement.KnownStandardDeviation.Value = knownStandardDeviation1TextBox.Text;
                configElement.KnownStandardDeviation2.Value = knownStandardDeviation2TextBox.Text;
            }
            configElement.HypothesisTestIsChecked.IsChecked = hypothesisTestCheckBox.IsChecked;
            configElement.HypothesizedMeanDifference.Value = hypothesizedMeanDifferenceTextBox.Text;

            // inputTypeSelectionComboBox.SelectedIndex == 0이면 시트 데이터에서 읽어들이므로 아래 부분은 할필요가 없다.
            if (0 != inputTypeSelectionComboBox.SelectedIndex)
            {
                // Summary figures are saved only in summarized modes; in sheet mode the previously
                // saved figures stay as they were.
                configElement.SampleCount.Value = sampleSize1TextBox.Text;
                configElement.SampleMean.Value = sampleMean1TextBox.Text;
                configElement.SampleCount2.Value = sampleSize2TextBox.Text;
                configElement.SampleMean2.Value = sampleMean2TextBox.Text;
                if (type == TestEstimationTestType.TwoSampleTTest)
                {
                    configElement.SampleTTestData.Value = sampleTTestData1TextBox.Text;
                    configElement.SampleTTestData2.Value = sampleTTestData2TextBox.Text;
                }
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Close at the end of okButton_Click also ends here, so a successful run writes the
            // settings twice with the same values.
            setConfig();
        }

        /// <summary>
        /// 옵션 설정 화면을 표시한다.
        /// </summary>
        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // Modal, so this dialog waits until the options window closes. ConfidenceLevel,
            // EstimationMode, EqualVariance and the characteristic item names are read from
            // configElement in this file but no control here sets them.
            TestEstimationOptionsWindow window = new TestEstimationOptionsWindow(this, type);
            window.ShowDialog();
        }

        /// <summary>
        /// <열기> 버튼에 대한 이벤트 핸들러
        /// 리스트박스에서 선택된 열을 대상 텍스트 박스에 입력한다.
        /// </summary>
        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            // Shares addColumnFromListBox with the list's double-click, so both routes fill the
            // current target box.
            if (itemListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            addColumnFromListBox();
        }

        /// <summary>
        /// Runs the whole pipeline: validate, collect column data, save settings, call the engine,
        /// build the HTML report, register the result with the main window and close. Any failure
        /// before the report is written returns early and leaves the dialog open.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            //[STEP0]. 입력받은 값이 정상인지 체크한다.
            #region 1. 정상적인 값이 입력되었는지 오류 처리를 하고 리턴한다.
            if (!checkValidation())
            {
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }
            else
            {
                alertTextBlockState(false);
            }
            #endregion

            #region 2. 시트 데이터에서 읽어들인다면 유효한 시트 데이터에서 리스트에 열 데이터를 추가한다.
            // Both lists stay empty for summarized input; they are sent to the engine and plotted
            // only when index 0 is selected.
            List<string> measures = new List<string>();
            List<string> measures2 = new List<string>();
            if (0 == inputTypeSelectionComboBox.SelectedIndex)
            {
                // Reloads the sheet's valid contents so the values reflect the sheet at the moment
                // OK is pressed, then maps each sample box's text to a column index through
                // listItemContainer before reading that column.
                SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sample1TextBox.Text), ref measures);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, sample2TextBox.Text), ref measures2);
            }
            #endregion
            // Saving here means every request field below can come from configElement, which now
            // matches the controls.
            setConfig();

            //	[STEP1] Product B 엔진을 이용하여 검정 및 추정을 수행하고 결과 값을 받는다. 에러 발생시 바로 리턴한다.
            dynamic results;
            try
            {
                // Branches on the saved index, which setConfig has just made equal to the combo's
                // index.
                if (configElement.ComboBoxSelectedIndex.Value == 0) // Each sample is in its own column의 경우
                {
                    QIEngineWrapper.Models.TestEstimation2POPMEANInput engineTestEstimation2POPMEANInput = new QIEngineWrapper.Models.TestEstimation2POPMEANInput
                    {
                        TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_MEAN,
                        Measures = measures,
                        Measures2 = measures2,
                        HypothesizedMeanDifference = configElement.HypothesizedMeanDifference.Value,
                        EqualVarianceMode = configElement.EqualVariance.IsChecked.GetValueOrDefault() ? 1 : 0,
                        KnownStandardDeviation = type == TestEstimationTestType.TwoSampleZTest ? configElement.KnownStandardDeviation.Value : "", // 표준편차를 아는 2모집단의 평균 검정 추정 탭일때만 사용된다.
                        KnownStandardDeviation2 = type == TestEstimationTestType.TwoSampleZTest ? configElement.KnownStandardDeviation2.Value : "", // 표준편차를 아는 2모집단의 평균 검정 추정 탭일때만 사용된다.
                        ConfidenceLevel = configElement.ConfidenceLevel.Value,
                        HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked.GetValueOrDefault() ? 1 : 1, // 체크 여부와 관계없이 항상 1이 적용된다.
                        EstimationMode = configElement.EstimationMode.Value
                    };
                    // Blocks the UI thread on the asynchronous engine call until it completes.
                    QIEngineWrapper.Models.TestEstimation2POPMEANOutput engineTestEstimation2POPMEANOutput = mainWindow.WebClient.TestEstimation2POPMEANAsync(engineTestEstimation2POPMEANInput).Result;
                    // A non-success code shows the engine's message in the alert and keeps the
                    // dialog open for correction.
                    if (engineTestEstimation2POPMEANOutput.Code != Constant.QI_SUCCESS)
                    {
                        log.Error(engineTestEstimation2POPMEANOutput.Message);
                        alertTextBlockState(true, engineTestEstimation2POPMEANOutput.Message);
                        return;
                    }
                    results = engineTestEstimation2POPMEANOutput.Contents;
                }
                else // Summarized data의 경우
                {
                    // Of the six spread fields, only the pair matching the saved index is filled,
                    // and only for the t test; the rest are empty strings. Example: t test with
                    // index 2 sends SampleTTestData and SampleTTestData2 as the two variances with
                    // empty standard deviation and sum-of-squares fields; a Z test sends all six
                    // empty and the known standard deviations instead.
                    QIEngineWrapper.Models.TestEstimation2POPMEANSUMMARYInput engineTestEstimation2POPMEANSUMMARYInput = new QIEngineWrapper.Models.TestEstimation2POPMEANSUMMARYInput
                    {
                        TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_MEAN,
                        SampleCount = configElement.SampleCount.Value,
                        SampleCount2 = configElement.SampleCount2.Value,
                        SampleMean = configElement.SampleMean.Value,
                        SampleMean2 = configElement.SampleMean2.Value,
                        SampleStandardDeviation = configElement.ComboBoxSelectedIndex.Value == 1 && type == TestEstimationTestType.TwoSampleTTest ? configElement.SampleTTestData.Value : "", // 다음 조건에서 쓰인다. 표준편차를 모르는 2모집단의 평균 검정 추정 && inputTypeSelectionComboBox.SelectedIndex == 1
                        SampleStandardDeviation2 = configElement.ComboBoxSelectedIndex.Value == 1 && type == TestEstimationTestType.TwoSampleTTest ? configElement.SampleTTestData2.Value : "", // 다음 조건에서 쓰인다. 표준편차를 모르는 2모집단의 평균 검정 추정 && inputTypeSelectionComboBox.SelectedIndex == 1
                        SampleVariance = configElement.ComboBoxSelectedIndex.Value == 2 && type == TestEstimationTestType.TwoSampleTTest ? configElement.SampleTTestData.Value : "", // 다음 조건에서 쓰인다. 표준편차를 모르는 2모집단의 평균 검정 추정 && inputTypeSelectionComboBox.SelectedIndex == 2
                        SampleVariance2 = configElement.ComboBoxSelectedIndex.Value == 2 && type == TestEstimationTestType.TwoSampleTTest ? configElement.SampleTTestData2.Value : "", // 다음 조건에서 쓰인다. 표준편차를 모르는 2모집단의 평균 검정 추정 && inputTypeSelectionComboBox.SelectedIndex == 2
                        SampleSumOfSquares = configElement.ComboBoxSelectedIndex.Value == 3 && type == TestEstimationTestType.TwoSampleTTest ? configElement.SampleTTestData.Value : "", // 다음 조건에서 쓰인다. 표준편차를 모르는 2모집단의 평균 검정 추정 && inputTypeSelectionComboBox.SelectedIndex == 3
                        SampleSumOfSquares2 = configElement.ComboBoxSelectedIndex.Value == 3 && type == TestEstimationTestType.TwoSampleTTest ? configElement.SampleTTestData2.Value : "", // 다음 조건에서 쓰인다. 표준편차를 모르는 2모집단의 평균 검정 추정 && inputTypeSelectionComboBox.SelectedIndex == 3
                        HypothesizedMeanDifference = configElement.HypothesizedMeanDifference.Value,
                        EqualVarianceMode = configElement.EqualVariance.IsChecked.GetValueOrDefault() ? 1 : 0,
                        KnownStandardDeviation = type == TestEstimationTestType.TwoSampleZTest ? configElement.KnownStandardDeviation.Value : "", // 표준편차를 아는 2모집단의 평균 검정 추정 탭일때만 사용된다.
                        KnownStandardDeviation2 = type == TestEstimationTestType.TwoSampleZTest ? configElement.KnownStandardDeviation2.Value : "", // 표준편차를 아는 2모집단의 평균 검정 추정 탭일때만 사용된다.
                        ConfidenceLevel = configElement.ConfidenceLevel.Value,
                        HypothesisTest = configElement.HypothesisTestIsChecked.IsChecked.GetValueOrDefault() ? 1 : 1, // 체크 여부와 관계없이 항상 1이 적용된다.
                        EstimationMode = configElement.EstimationMode.Value,
                    };
                    // Same blocking call as the sheet branch, made against the summary endpoint.
                    QIEngineWrapper.Models.TestEstimation2POPMEANSUMMARYOutput engineTestEstimation2POPMEANSUMMARYOutput = mainWindow.WebClient.TestEstimation2POPMEANSUMMARYAsync(engineTestEstimation2POPMEANSUMMARYInput).Result;

                    if (engineTestEstimation2POPMEANSUMMARYOutput.Code != Constant.QI_SUCCESS)
                    {
                        log.Error(engineTestEstimation2POPMEANSUMMARYOutput.Message);
                        alertTextBlockState(true, engineTestEstimation2POPMEANSUMMARYOutput.Message);
                        return;
                    }
                    results = engineTestEstimation2POPMEANSUMMARYOutput.Contents;
                }
            }
            catch (QdaEngineException ex)
            {
                // Engine exceptions go to a popup rather than the alert text, and the dialog stays
                // open.
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
                return;
            }
            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");

            //	[STEP2]. Result Set Ribbon Menu에 출력할 텍스트를 만든다.
            string title = string.Empty;
            // The base title is reused for the status message, the report heading and the result
            // entry's title.
            switch (type)
            {
                case TestEstimationTestType.TwoSampleZTest:
                    title = "표준편차를 아는 두 모집단의 평균 검정 추정";
                    break;
                case TestEstimationTestType.TwoSampleTTest:
                    title = "표준편차를 모르는 두 모집단의 평균 검정 추정";
                    break;
            }
            string _resultMenuString = title + "를 표시합니다.";
            log.Debug(_resultMenuString);
            ResponseManager.SetStateTextAsync(_resultMenuString, StateTextType.NORMAL);
            // Always two names, so indexes 0 and 1 used below are present.
            IList<string> characteristics = setCharacteristicItemName();
            // Example: sample columns A and B with no saved item names give the base title, a
            // colon, then A, B.
            title = title + ": " + characteristics[0] + ", " + characteristics[1];

            //	[STEP3]. Result Ribbon Menu에 출력할 두 모집단의 평균 검정 추정 HTML 텍스트 만들기
            string htmlTXT = HTMLManager.GetHtmlForResultTable();
            // Fills the @{title} placeholder in the result template; the braces hold no valid
            // quantifier, so the pattern matches that text literally.
            htmlTXT = Regex.Replace(htmlTXT, @"@{title}", title);
            // Inserts the descriptive statistics table at the template's next marker; this table
            // is always present.
            appendResultTableAndText(results, ref htmlTXT);
            // The interval and test tables need a hypothesis test request and a numeric p-value,
            // so an unchecked box or an unparsable P leaves only descriptive statistics in the
            // report.
            if (hypothesisTestCheckBox.IsChecked == true && double.TryParse(results.P, out double pValue))
            {
                createConfidenceIntervalsAndTestsTableAndMakeResult(results, ref htmlTXT);
            }

            //	[STEP4]. Result Ribbon Menu에 출력 - 결과 표시 작업 수행
            int _reportId = ProjectManager.GetNewId();
            EngineFunctionType functionType = EngineFunctionType.TEST_ESTIMATION;
            string _path = ProjectManager.GetReportFileName(functionType, _reportId, HTMLManager.REPORT_FILE_RESULT);
            // Writes the finished HTML, replacing any file already at that path.
            System.IO.File.WriteAllText(_path, htmlTXT);
            // Only sheet input has raw values to plot; the chart receives both measurement lists,
            // and its parameters are also serialized to JSON, keyed by their type name, inside the
            // result entry.
            if (configElement.ComboBoxSelectedIndex.Value == 0)
            {
                IList<List<string>> area = new List<List<string>>();
                area.Add(measures);
                area.Add(measures2);
                // Characteristic names label the two boxes in the same order as the measurement
                // lists.
                MultiDataBoxChartParams chartOption = new MultiDataBoxChartParams(characteristics, area);
                MultiDataBoxChartWindow childWindow = new MultiDataBoxChartWindow(chartOption);
                EngineResult _result = new EngineResult()
                {
                    Id = _reportId,
                    EngineFunctionType = functionType,
                    ReportFilePaths = new List<string>() { _path },
                    Title = title,
                    JsonKey = chartOption.GetType().Name,
                    JsonString = Newtonsoft.Json.JsonConvert.SerializeObject(chartOption)
                };
                // Hands the result and its chart window to the main window; the summarized branch
                // passes no window.
                mainWindow.EngineResultAdd(_result, childWindow);
            }
            else
            {
                EngineResult _result = new EngineResult()
                {
                    Id = _reportId,
                    EngineFunctionType = functionType,
                    ReportFilePaths = new List<string>() { _path },
                    Title = title,
                };
                mainWindow.EngineResultAdd(_result, null);
            }

            // Closing raises Window_Closing, which saves the settings again.
            this.Close();
        }

        /// <summary>
        /// 결과값에 따른 Result Table과 Result Character을 인자로 받은 htmlTXT string 객체에 덧붙인다.
        /// </summary>
        /// <param name="results">2 Population Mean Estimation Engine에서 동적으로 받아온 결과값.</param>
        /// <param name="htmlTXT">Result Ribbon Menu에 출력할 두 모집단의 평균 검정 추정 문서의 원형이 다듬어지지 않은 HTML텍스트</param>
        private void appendResultTableAndText(dynamic results, ref string htmlTXT)
        {

            #region  2page result 테이블 만들기

            // The column set depends on the input type: sheet input adds a standard deviation
            // column, giving five columns, while summarized input gives four.
            IList<string> columnList = new List<string>();
            columnList.Add("표본");
            columnList.Add("개수");
            columnList.Add("평균");
            if (0 == inputTypeSelectionComboBox.SelectedIndex)
            {
                columnList.Add("표준편차");
            }
            columnList.Add("평균의 표준 오차");

            // _rowListTemp1 holds one row label per sample, and _rowListTemp2 holds all data cells
            // of both rows in sequence. With sheet input that is N, mean, standard deviation and
            // standard error for group 1, then the same four for group 2, eight cells in all;
            // summarized input gives six.
            IList<string> _rowListTemp1 = new List<string>();
            IList<string> _rowListTemp2 = new List<string>();
            for (int count = 0; count < 2; count++)
            {
                switch (count)
                {
                    case 0:
                        // Sheet rows are labelled with the text in the sample box; summarized rows
                        // are labelled 1 and 2.
                        _rowListTemp1.Add(inputTypeSelectionComboBox.SelectedIndex == 0 ? sample1TextBox.Text : "1");
                        // Each value is cast from the dynamic result to string at run time, so the
                        // group members must hold strings for the cast to succeed.
                        _rowListTemp2.Add((string)results.Group1.N);
                        _rowListTemp2.Add((string)results.Group1.Mean);
                        if (0 == inputTypeSelectionComboBox.SelectedIndex)
                        {
                            _rowListTemp2.Add((string)results.Group1.StandardDeviation);
                        }
                        _rowListTemp2.Add((string)results.Group1.SEMean);
                        break;
                    case 1:
                        _rowListTemp1.Add(inputTypeSelectionComboBox.SelectedIndex == 0 ? sample2TextBox.Text : "2");
                        _rowListTemp2.Add((string)results.Group2.N);
                        _rowListTemp2.Add((string)results.Group2.Mean);
                        if (0 == inputTypeSelectionComboBox.SelectedIndex)
                        {
                            _rowListTemp2.Add((string)results.Group2.StandardDeviation);
                        }
                        _rowListTemp2.Add((string)results.Group2.SEMean);
                        break;
                }
            }
            StringBuilder areaRowTable = HTMLManager.CreateIncludeThTableHTML(columnList, _rowListTemp1, _rowListTemp2, null, "기술 통계");
            // Regex.Replace substitutes every occurrence of the marker in the current text with
            // the table HTML.
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", areaRowTable.ToString());
            #endregion
        }

        /// <summary>
        /// 2page confidence Interval Table and test table 만들기
        /// </summary>
        /// <param name="results">2 Population Mean Estimation Engine에서 동적으로 받아온 결과값.</param>
        /// <param name="htmlTXT">Result Ribbon Menu에 출력할 두 모집단의 평균 검정 추정 문서의 원형이 다듬어지지 않은 HTML텍스트</param>
        private void createConfidenceIntervalsAndTestsTableAndMakeResult(dynamic results, ref string htmlTXT)
        {
            // Builds one header row and one data row: the blank first header sits over the row
            // label, followed by the interval, the test statistic, the p-value and, for summarized
            // input, the degrees of freedom.
            IList<string> columnList = new List<string> { "" };
            IList<string> _rowListTemp1 = new List<string>();
            IList<string> _rowListTemp2 = new List<string>();
            IList<string> addResult = new List<string>();

            #region 2page confidence Interval Table 만들기
            // ConfidenceLevel is stored as a fraction; 0.95 becomes 95 and the heading reads 95%
            // followed by the interval label.
            double _confidenceLevel = double.Parse(configElement.ConfidenceLevel.Value) * 100;
            int estimationMode = configElement.EstimationMode.Value;
            string _confidenceIntervalString = $"{_confidenceLevel}% 신뢰구간";
            _rowListTemp1.Add("평균 차이");
            // EstimationMode 1 gives a two-sided interval shown as (lower, upper); 2 shows only
            // the upper bound and 3 only the lower bound. Any other value adds no interval column
            // or cell.
            switch (estimationMode)
            {
                case 1:
                    columnList.Add(string.Format(_confidenceIntervalString));
                    _rowListTemp2.Add(string.Format("({0}, {1})", results.ConfidenceInterval.LowerBound, results.ConfidenceInterval.UpperBound));
                    break;
                case 2:
                    columnList.Add(string.Format("{0}% 신뢰구간 상한", _confidenceLevel));
                    _rowListTemp2.Add(string.Format("{0}", results.ConfidenceInterval.UpperBound));
                    break;
                case 3:
                    columnList.Add(string.Format("{0}% 신뢰구간 하한", _confidenceLevel));
                    _rowListTemp2.Add(string.Format("{0}", results.ConfidenceInterval.LowerBound));
                    break;
            }
            #endregion

            #region 2page test table만들기
            //Title
            string title = null;
            string operation = null;
            IList<string> characteristics = setCharacteristicItemName();
            // Significance level derived from the confidence level: 0.95 gives 0.05. The
            // conclusions below reject H0 only when p is strictly below it.
            double areaValue = 1 - Convert.ToDouble(configElement.ConfidenceLevel.Value);
            string _resultString = "";
            // The alternative hypothesis symbol in the title follows the same mode as the
            // interval: 1 not equal, 2 less than, 3 greater than; other modes leave it null.
            switch (estimationMode)
            {
                case 1://not eqaul
                    operation = "≠";
                    break;
                case 2://smaller
                    operation = "<";
                    break;
                case 3://larger
                    operation = ">";
                    break;
            }
            switch (type)
            {
                case TestEstimationTestType.TwoSampleZTest:
                    title = _confidenceIntervalString + $"의 평균 차이에 대한 Z 검정 : {configElement.HypothesizedMeanDifference.Value} (vs {operation})";
                    columnList.Add("Zo");
                    columnList.Add("유의 확률(p-값)");
                    _rowListTemp2.Add(string.Format("{0}", results.Z));
                    _rowListTemp2.Add(string.Format("{0}", results.P));
                    // Degrees of freedom are added for summarized input only, keeping the header
                    // and cell counts in step.
                    if (inputTypeSelectionComboBox.SelectedIndex != 0)
                    {
                        columnList.Add("DF");
                        _rowListTemp2.Add(string.Format("{0}", results.DegreeOfFreedom));
                    }
                    break;
                case TestEstimationTestType.TwoSampleTTest:
                    title = _confidenceIntervalString + $"의 평균 차이에 대한 t 검정 = {configElement.HypothesizedMeanDifference.Value} (vs {operation})";
                    columnList.Add("to");
                    columnList.Add("유의 확률(p-값)");
                    _rowListTemp2.Add(string.Format("{0}", results.T));
                    _rowListTemp2.Add(string.Format("{0}", results.P));
                    if (inputTypeSelectionComboBox.SelectedIndex != 0)
                    {
                        columnList.Add("DF");
                        _rowListTemp2.Add(string.Format("{0}", results.DegreeOfFreedom));
                    }
                    break;
            }

            // Example with 95% confidence and mode 2: p = 0.03 is below 0.05, so H0 is rejected
            // and the text says the first population mean became smaller than the second; p = 0.20
            // keeps H0 and says it did not.
            double _pValue = Convert.ToDouble(results.P);
            switch (estimationMode)
            {
                case 1://not eqaul
                    if (_pValue < areaValue)
                    {
                        _resultString = characteristics[0] + "(와)과 " + characteristics[1] + "의 모평균간에는 차이가 있다.";
                    }
                    else
                    {
                        _resultString = characteristics[0] + "(와)과 " + characteristics[1] + "의 모평균간에는 차이가 있다고 할 수 없다.";
                    }
                    break;
                case 2://smaller
                    if (_pValue < areaValue)
                    {
                        _resultString = characteristics[0] + "의 모평균은 " + characteristics[1] + "의 모평균보다 작아졌다.";
                    }
                    else
                    {
                        _resultString = characteristics[0] + "의 모평균은 " + characteristics[1] + "의 모평균보다 작아지지 않았다.";
                    }
                    break;
                case 3://larger
                    if (_pValue < areaValue)
                    {
                        _resultString = characteristics[0] + "의 모평균은 " + characteristics[1] + "의 모평균보다 커졌다.";
                    }
                    else
                    {
                        _resultString = characteristics[0] + "의 모평균은 " + characteristics[1] + "의 모평균보다 커지지 않았다.";
                    }
                    break;
            }
            string _resultStringFinal;
            // The same comparison picks the verdict word, rejected or accepted, which the sentence
            // below places before the directional conclusion.
            if (_pValue < areaValue)
            {
                _resultStringFinal = "기각";
            }
            else
            {
                _resultStringFinal = "채택";
            }
            // The p-value is shown as the engine returned it, not as the parsed double.
            addResult.Add(string.Format("{0}, {1}(은)는 유의 확률(p-값)={2}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {3}, {4}", characteristics[0], characteristics[1], results.P, _resultStringFinal, _resultString));
            #endregion

            #region 2. 결과값으로 구한 Table을 htmlTXT에 덧붙인다.
            // The test table and then the conclusion list are inserted at the marker, one after
            // the other.
            StringBuilder areaConfTable = HTMLManager.CreateIncludeThTableHTML(columnList, _rowListTemp1, _rowListTemp2, null, title);
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", areaConfTable.ToString());
            string finalResult = HTMLManager.CreateResultsTableHTML(addResult);
            htmlTXT = Regex.Replace(htmlTXT, "<div id=\"next\"></div>", finalResult);
            #endregion
        }

        /// <summary>
        /// 결과 파일 및 로그 파일에 표시될 특성항목의 이름을 설정한다.
        /// </summary>
        private IList<string> setCharacteristicItemName()
        {
            // Always returns exactly two names, in sample 1, sample 2 order.
            IList<string> characteristics = new List<string>();
            if (inputTypeSelectedSheetData())
            {
                // A non-empty saved item name takes precedence over the column text in the sample
                // box.
                characteristics.Add(string.IsNullOrEmpty(configElement.CharacteristicItem.Value) ? sample1TextBox.Text ?? "" : configElement.CharacteristicItem.Value);
                characteristics.Add(string.IsNullOrEmpty(configElement.CharacteristicItem2.Value) ? sample2TextBox.Text ?? "" : configElement.CharacteristicItem2.Value);

            }
            else
            {
                //시트 데이터를 읽지 않는 경우 디폴트명을 설정한다.
                characteristics.Add("측정 항목 1");
                characteristics.Add("측정 항목 2");
            }
            return characteristics;
        }
        /// <summary>
        /// inputTypeSelectionComboBox.SelectedIndex의 값에 따라 시트 데이터를 컨트롤 포인트로 사용할지 말지 정한다.
        /// </summary>
        /// <returns></returns>
        private bool inputTypeSelectedSheetData()
        {
            // Only index 0 reads sheet data; callers treat an unexpected index the same as
            // summarized input.
            switch (inputTypeSelectionComboBox.SelectedIndex)
            {
                case 0:
                    return true; // Each sample is in its own column의 경우는  곧 시트 데이터를 읽는 옵션이다.
                case 1:
                case 2:
                case 3:
                    return false;  // Summarized data의 경우는  곧 시트 데이터를 읽지 않고 사용자가 입력하는 옵션이다.
                default:
                    log.Error("인풋 데이터 타입이 올바르게 선택되지 않았습니다.");
                    return false;
            }
        }

        /// <summary>
        /// UI에서 입력된 값이 사양에 맞는지 확인한다.
        /// </summary>
        /// <returns>true: 사양에 맞다. false: 사양에 맞지 않는 하나 이상의 Item을 발견함.</returns>
        private bool checkValidation()
        {
            // Sheet input with no columns listed cannot run; no alert is set here, so
            // okButton_Click shows its general message.
            if (inputTypeSelectionComboBox.SelectedIndex == 0 && listItemContainer.Count == 0)
            {
                return false;
            }
            // Each failing check writes a specific alert and returns false, but okButton_Click
            // then replaces that alert with its own general message. In sheet mode only the
            // hypothesized mean difference is checked for content here.
            switch (type)
            {
                case TestEstimationTestType.TwoSampleZTest:
                    if (inputTypeSelectionComboBox.SelectedIndex != 0)
                    {
                        if (sampleSize1TextBox.Text == "" || sampleSize2TextBox.Text == "")
                        {
                            alertTextBlockState(true, "실행하기 전에 열(컬럼)이 입력되어야 합니다.");
                            return false;
                        }
                        if (sampleMean1TextBox.Text == "" || sampleMean2TextBox.Text == "") // Summarized data일때는 입력을 받은 텍스트 박스 값을 기준으로 표본 평균으로 사용하므로 확인을함
                        {
                            alertTextBlockState(true, "실행하기 전에 열(컬럼)이 입력되어야 합니다.");
                            return false;
                        }
                        if (knownStandardDeviation1TextBox.Text == "") // 표준편차를 아는 2모집단의 평균 검정 추정의 경우 알고있는 표준 편차를 입력 받으므로 확인한다.
                        {
                            alertTextBlockState(true, "실행하기 전에 열(컬럼)이 입력되어야 합니다.");
                            return false;
                        }
                    }
                    // The mean difference is required only when the hypothesis test box is
                    // checked.
                    if (hypothesisTestCheckBox.IsChecked == true && hypothesizedMeanDifferenceTextBox.Text == "")
                    {
                        alertTextBlockState(true, "실행하기 전에 열(컬럼)이 입력되어야 합니다.");
                        return false;
                    }
                    break;
                case TestEstimationTestType.TwoSampleTTest:
                    if (inputTypeSelectionComboBox.SelectedIndex != 0)
                    {
                        if (sampleSize1TextBox.Text == "" || sampleSize2TextBox.Text == "")
                        {
                            alertTextBlockState(true, "실행하기 전에 열(컬럼)이 입력되어야 합니다.");
                            return false;
                        }
                        if (sampleMean1TextBox.Text == "" || sampleMean2TextBox.Text == "") // Summarized data일때는 입력을 받은 텍스트 박스 값을 기준으로 표본 평균으로 사용하므로 확인을함
                        {
                            alertTextBlockState(true, "실행하기 전에 열(컬럼)이 입력되어야 합니다.");
                            return false;
                        }
                        if (sampleTTestData1TextBox.Text == "" || sampleTTestData2TextBox.Text == "") //사용자가 선택한 옵션에 따라 입력받은 sampleTTestDataTextBox로 표본 표준편차, 표본 분산 or 제곱합을 사용하므로 null 판단시 이조건에서 처리한다.
                        {
                            alertTextBlockState(true, "실행하기 전에 열(컬럼)이 입력되어야 합니다.");
                            return false;
                        }
                    }
                    if (hypothesisTestCheckBox.IsChecked == true && hypothesizedMeanDifferenceTextBox.Text == "")
                    {
                        alertTextBlockState(true, "실행하기 전에 열(컬럼)이 입력되어야 합니다.");
                        return false;
                    }
                    break;
            }

            // 모든 검사를 통과했으므로 입력이 사양에 맞음
            return true;
        }

        /// <summary>
        /// Cancel still saves the current inputs, because closing goes through Window_Closing.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Behaves like Cancel: closes and saves through Window_Closing.
        /// </summary>
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click uses the same selection path as the select button; the sender check
            // only confirms that the event came from a list box.
            if (!(sender is ListBox evtListBox))
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            addColumnFromListBox();
        }

        /// <summary>
        /// Writes the selected column into the current target box and moves the target on, so two
        /// picks in a row fill sample 1 and then sample 2.
        /// </summary>
        private void addColumnFromListBox()
        {
            // 아이템이 선택되지 않은 경우 처리
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "열(컬럼)이 선택되지 않았습니다.");
                return;
            }

            // 선택된 열 아이템
            SheetManager.ColumnItemForList firstCol = listItemContainer[itemListBox.SelectedIndex];

            TextBox target = targetTextBox.Peek(); // 받아들일 텍스트박스를 큐에서 확인한다.
            // The header text is preferred; a column without header data is identified by its
            // column name instead. Example: header Weight puts Weight in the box, while an empty
            // header puts the column name, such as A.
            if (firstCol.columnData == string.Empty)
            {
                target.Text = firstCol.columnName;
            }
            else
            {
                target.Text = firstCol.columnData;
            }
            // Clears any validation border left on the box before the target moves on.
            TextboxTool.resetTextBox(target, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
            targetTextBoxGoNext();
        }

        /// <summary>
        /// Runs on every mouse move: the current target box is shaded only while the pointer is
        /// over a list item, which shows where a pick would land.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // 입력 메소드에 사용된 텍스트 박스 백그라운드 색깔 변경
            TextBox tb = targetTextBox.Peek();

            // 칼럼 리스트박스에 마우스가 올라가 있는지 판단한다.
            bool isOver = false;
            // Scans every item on each move, so the cost grows with the number of listed columns.
            foreach (ListBoxItem item in itemListBox.Items)
            {
                if (item.IsMouseOver)
                {
                    isOver = true;
                    break;
                }
            }

            // 마우스가 리스트 박스 안에 있는 경과 벗어난 경우를 판단하여 배경색을 변경한다.
            if (isOver)
            {
                // 마우스가 리스트 박스 안에 있는 경우 대상 텍스트 박스 배경색으로 변경
                tb.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
            {
                //마우스가 리스트 박스 밖에 있는 경우 배경색 변경 리셋
                tb.Background = inputTextBoxOrigBackGroundBrush;
            }
        }

        /// <summary>
        /// Greys out and disables the mean difference input when no hypothesis test is requested;
        /// checkValidation then skips that field.
        /// </summary>
        private void hypothesisTestCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            hypothesizedMeanDifferenceTextBlock.Foreground = Brushes.Gray;
            hypothesizedMeanDifferenceTextBlock.IsEnabled = false;
            hypothesizedMeanDifferenceTextBox.IsEnabled = false;
        }

        /// <summary>
        /// Restores the mean difference input when the box is checked again.
        /// </summary>
        private void hypothesisTestCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            hypothesizedMeanDifferenceTextBlock.Foreground = Brushes.Black;
            hypothesizedMeanDifferenceTextBlock.IsEnabled = true;
            hypothesizedMeanDifferenceTextBox.IsEnabled = true;
        }

        private void inputTypeSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while InitializeComponent is still building the window,
            // before this grid field is set; the guard skips the layout until then.
            if (twoSamplesDataInputGird == null)
            {
                return;
            }
            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);
        }
    }
}
