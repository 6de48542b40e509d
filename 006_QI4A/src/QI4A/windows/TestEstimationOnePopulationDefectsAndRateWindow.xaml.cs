/*
 * Collects input for a one-population defect-count or defect-rate test, sends it to the engine
 * through the main window's web client, and saves the results as an HTML report. The constructor
 * fixes the mode from the test type, picks the matching shared config object, restores its saved
 * option values, and then shows either the worksheet column picker or the typed summary counts. In
 * worksheet mode the current sheet's columns fill a list box, and the user moves them as chips
 * into a measures panel or a frequencies panel, whichever was clicked last. On OK the input is
 * validated and the options are written back to the config. The code then makes one engine request
 * per measure column, or one summary request, and fills header and row lists. Those lists are
 * merged into an HTML template, written to a report file and registered with the main window
 * before the window closes.
 */
using CommonQILibrary.Models;
using Microsoft.Win32;
using NLog;
using QI4A.Classes;
using QIApiServer.WebClient;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using unvell.ReoGrid;

namespace QI4A
{
    public partial class TestEstimationOnePopulationDefectsAndRateWindow : Window
    {
        /// <summary>
        /// Decides which wrap panel receives columns from Select or a double-click, and which panel
        /// is highlighted on hover. Mouse-down on either panel sets it, and it starts on the
        /// measures panel.
        /// </summary>
        private TargetControlType targetControl;
        /// <summary>
        /// Resolved once when the window is constructed. Single() throws unless exactly one
        /// MainWindow is open. The window supplies the web client and receives the finished result.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Holds one entry per distinct sheet column, sorted by column index. List box position i
        /// corresponds to entry i, and addColumnFromListBox relies on that pairing.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();
        public TestEstimationTestType type { get; private set; }
        /// <summary>
        /// Points at the shared config object chosen by test type. OK writes the options back into
        /// it, and optionValueInit reads them from it, so values entered here reappear the next
        /// time the window opens.
        /// </summary>
        public OneSampleDefectsRateTest configElement { get; set; }
        public QI4AEngineType engineType { get; private set; }
        /// <summary>
        /// Captured from the measures panel at start-up. Window_MouseMove restores this brush on
        /// whichever panel is the target when the pointer is not over a list item.
        /// </summary>
        public Brush originBackgroundBrush;

        private enum TargetControlType
        {
            multiListItemWrapPanel,
            frequenciesListItemWrapPanel,
        }

        //HelpDocumentKeyType 전달용
        public HelpDocumentKeyType HelpDocumentKeyType { set; get; } = HelpDocumentKeyType.test_estimation;


        /// <summary>
        /// The order matters. initValues must run first because configElement and type are unset
        /// until then, and optionValueInit and InitLangugeResource both read them. initUIElement
        /// then reconciles the grids with the combo box index that optionValueInit restored.
        /// </summary>
        public TestEstimationOnePopulationDefectsAndRateWindow(TestEstimationTestType _type)
        {
            InitializeComponent();
            initValues(_type);
            InitLangugeResource();
            optionValueInit();
            initUIElement();
            TextboxErrorControl.MakeTextboxErrorControl(this);
        }

        /// <summary>
        /// 윈도우 초기 InitValues
        /// </summary>
        private void initValues(TestEstimationTestType _type)
        {
            this.type = _type;

            targetControl = TargetControlType.multiListItemWrapPanel;
            originBackgroundBrush = multiListItemWrapPanel.Background;

            // Only the two one-population types are handled. Any other value leaves configElement
            // and engineType at their defaults.
            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationDefects:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleDefects;
                    engineType = QI4AEngineType.TestEstimation1PopDefects;
                    this.HelpDocumentKeyType = HelpDocumentKeyType.one_pop_defect;
                    break;

                case TestEstimationTestType.OnePopulationRate:
                    configElement = ProjectManager.Config.Qda.TestingAndEstimation.OneSampleRate;
                    engineType = QI4AEngineType.TestEstimation1PopRate;
                    this.HelpDocumentKeyType = HelpDocumentKeyType.one_pop_rate;
                    break;
            }
        }

        /// <summary>
        /// 윈도우 UI의 리소스 텍스트를 설정위한 초기화
        /// </summary>
        private void InitLangugeResource()
        {
            //ComboBox
            this.oneOrMoreComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemOneOrMore");
            this.summarizedDataComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemSummarizedData");

            //CheckBox
            this.hypothesisTestCheckBox.Content = ResourceManager.resources.GetString("checkBoxHypothesisTest");
            this.hypothesisTestCheckBox.Content = ResourceManager.resources.GetString("checkBoxHypothesisTest");

            // The title and the hypothesized-value label depend on the mode: a count for defects,
            // a ratio for rate.
            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationDefects:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectsC");
                    this.hypothesizedDataTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedSize");
                    break;

                case TestEstimationTestType.OnePopulationRate:
                    this.titleTextBlock.Text = ResourceManager.resources.GetString("menu1PopulationDefectsPerUnitU");
                    this.hypothesizedDataTextBlock.Text = ResourceManager.resources.GetString("textBlockHypothesizedRatio");
                    break;
            }


            this.numberOfEventsTextBlock.Text = ResourceManager.resources.GetString("textBlockNumberOfEvents");

            this.numberOfTrialsTextBlock.Text = ResourceManager.resources.GetString("textBlockNumberOfTrials");
            this.measuresTextBlock.Text = ResourceManager.resources.GetString("textBlockMeasures");
            this.frequenciesTextBlock.Text = ResourceManager.resources.GetString("textBlockFrequencies");


            this.optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            this.selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// 초기 윈도우 UI세팅
        /// </summary>
        private void initUIElement()
        {
            // Starts from the worksheet layout. setSelectionChangedComboBoxUI then switches to the
            // summary layout if the restored index asks for it.
            oneOrMoreDataInputGird.Visibility = Visibility.Visible;
            summarizedDataInputGird.Visibility = Visibility.Collapsed;

            this.setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);


            //input 데이터 확인 후 done 버튼 활성/비활성 조건 처리
            if ((inputTypeSelectionComboBox.SelectedIndex == (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET) && (inputColumnreadItemListBox() == 0))
            {
                alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                this.okButton.IsEnabled = false;
                this.selectButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// 이전 옵션값 불러와 UI 세팅
        /// </summary> 
        private bool optionValueInit()
        {
            try
            {
                // Setting SelectedIndex raises SelectionChanged, which rebuilds the matching
                // layout. If any config value throws, the exception is logged, the remaining
                // controls keep their XAML values and false is returned. The constructor ignores
                // that result.
                this.inputTypeSelectionComboBox.SelectedIndex = configElement.ComboBoxSelectedIndex.Value;
                this.hypothesisTestCheckBox.IsChecked = configElement.HypothesisTestIsChecked.IsChecked;
                this.hypothesizedDataTextBox.Text = configElement.HypothesizedData.Value;
                this.numberOfTrialsTextBox.Text = configElement.SampleCount.Value; //시행 횟수
                this.numberOfEventsTextBox.Text = configElement.EventCount.Value; //결점 횟수
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 리스트 아이템 컨테이너에 이벤트출력 대상 데이터 넣기
        /// 데이터를 읽어들이지 못하면 함수 로직 종료(0)
        /// </summary>
        private int inputColumnreadItemListBox()
        {
            // Both the entry list and the list box are cleared first. This method runs on every
            // switch to worksheet mode, and clearing keeps repeated calls from duplicating
            // columns.
            this.listItemContainer.Clear();

            this.itemListBox.Items.Clear();

            Worksheet sheet = SheetManager.getCurSheet();

            // If this reports no valid content, OK is disabled and 0 is returned. Otherwise the
            // loop walks SheetManager.sheetAllValidCells.
            if (!SheetManager.setCurrentAllValidContents(sheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                this.okButton.IsEnabled = false;
                return 0;
            }

            // Many cells share a column, so a linear search over the entries collected so far
            // skips columns already seen. For example, cells in columns 2, 2 and 0 yield entries
            // for columns 2 and 0 only.
            foreach (var cell in SheetManager.sheetAllValidCells)
            {
                var c = cell.Column;

                bool isItemInList = false;

                foreach (var item in this.listItemContainer)
                {
                    if (item.index == c)
                    {
                        isItemInList = true;
                    }
                }

                if (isItemInList == true)
                {
                    continue;
                }

                string itemData = string.Empty;
                try
                {
                    // Row 0 of the column supplies the header text. An empty header cell leaves
                    // itemData as an empty string, so the column name is used as the label later.
                    if (sheet.Cells[0, c].Data != null)
                        itemData = sheet.Cells[0, c].Data.ToString();

                    // Single() throws unless exactly one sheetColumns tuple matches the column.
                    // Any exception logs, stops the whole read and returns 0, leaving the list box
                    // empty.
                    var resultItem = new SheetManager.ColumnItemForList(c, SheetManager.sheetColumns.Where(z => z.Item1 == c).Single().Item2, itemData);
                    this.listItemContainer.Add(resultItem);
                }
                catch (Exception e)
                {
                    log.Error(e);
                    return 0;
                }
            }


            // Sorting by index makes the list box follow sheet column order. In the example above,
            // column 0 is listed before column 2.
            this.listItemContainer = this.listItemContainer.OrderBy(x => x.index).ToList();

            //리스트 박스 아이템 만들어서 뷰에 출력
            foreach (var item in this.listItemContainer.ToList())
            {
                ListBoxItem listBoxItem = new ListBoxItem();
                // PadRight(6) pads the column name to six characters so the header text lines up
                // after it. For example, a column named A with header Weight shows as "A
                // Weight".
                listBoxItem.Content = item.columnName.PadRight(6) + item.columnData.ToString();
                itemListBox.Items.Add(listBoxItem);
            }
            // Returns the number of distinct columns listed. Callers treat 0 as "nothing to read"
            // and disable the buttons.
            return this.listItemContainer.Count;
        }

        /// <summary>
        /// 알림 텍스트 박스
        /// </summary>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Hiding uses Hidden rather than Collapsed, so the alert keeps its layout space and
            // the dialog does not shift when the message appears or clears.
            if (isVisible == true)
            {
                this.alertTextBlock.Visibility = Visibility.Visible;
                this.alertTextBlock.Text = message;
            }
            else
            {
                this.alertTextBlock.Visibility = Visibility.Hidden;
                this.alertTextBlock.Text = string.Empty;
            }
        }

        /// <summary>
        /// 아이템 리스트에서 선택된 컬럼을 워드 랩 패널에 추가
        /// </summary>
        private void addColumnFromListBox()
        {
            // SelectedIndex is -1 when nothing is selected in the list box. In that case the
            // method alerts and adds nothing.
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            var ItemForListAdd = listItemContainer[itemListBox.SelectedIndex];

            //ListBox에서 선택된 아이템의 인덱스 리스트

            List<int> selectedIndexList = new List<int>();

            // Maps each selected ListBoxItem back to its position by comparing references. Because
            // the list box and listItemContainer were built in the same order, each position
            // indexes the matching entry.
            foreach (ListBoxItem selectItem in itemListBox.SelectedItems)
            {
                for (int i = 0; i < itemListBox.Items.Count; i++)
                {
                    if (itemListBox.Items[i].Equals(selectItem))
                        selectedIndexList.Add(i);
                }
            }

            //도메인 패널 리스트
            WrapPanel items_wrapPanel = new WrapPanel();

            // The selected columns go to the panel named by targetControl, which is the one the
            // user clicked last.
            if (targetControl.Equals(TargetControlType.multiListItemWrapPanel))
            {
                items_wrapPanel = multiListItemWrapPanel;
            }
            else
            {
                items_wrapPanel = frequenciesListItemWrapPanel;
            }

            foreach (int index in selectedIndexList)
            {
                ItemForListAdd = listItemContainer[index];
                //워드랩 리스트에 이 컬럼 이름이 있는지 확인
                bool isExistColumn = false;

                // A chip's label can be either the column name or its header, so both are
                // compared. For example, column B with header Weight becomes chip Weight, and
                // selecting B again finds that chip and skips it.
                foreach (var itemInDomainPanel in MainWindow.FindVisualChildren<Border>(items_wrapPanel))
                {
                    TextBlock labelInDomainPanel = itemInDomainPanel.Child as TextBlock;
                    if (labelInDomainPanel != null)
                    {
                        if (labelInDomainPanel.Text.Equals(ItemForListAdd.columnName) || labelInDomainPanel.Text.Equals(ItemForListAdd.columnData))
                        {
                            isExistColumn = true;
                            break;
                        }
                    }
                }

                //이 컬럼이 워드랩 리스트에 없으면 추가
                if (!isExistColumn)
                {

                    //아이템에 이이터가 있으면 데이터로 라벨링, 없으면 ColumnName으로 라벨링
                    if (ItemForListAdd.columnData != string.Empty)
                    {
                        items_wrapPanel.Children.Add(makeBorderTextBlock(ItemForListAdd.columnData));
                    }
                    else
                    {
                        items_wrapPanel.Children.Add(makeBorderTextBlock(ItemForListAdd.columnName));
                    }
                }
            }
        }

        /// <summary>
        /// Border안에 TextBlock 요소로 만들어서 돌려줌.
        /// </summary>
        private Border makeBorderTextBlock(string text)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Foreground = Brushes.Black;
            textBlock.Padding = new Thickness(5, 2, 5, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            // Every chip gets a left-click handler that removes it from its panel. This is the
            // only way to take a column back out.
            Border border = new Border { Child = textBlock, Background = Brushes.LightGray, Margin = new Thickness(2), CornerRadius = new CornerRadius(3) };
            border.MouseLeftButtonDown += new MouseButtonEventHandler(border_MouseLeftButtonDown);
            return border;
        }

        /// <summary>
        /// 리스트박스 아이템 더블클릭 이벤트
        /// </summary>
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The handler works only when it is raised by a ListBox, and then adds the selected
            // columns the same way the Select button does.
            var item = sender as ListBox;

            if (item == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            this.addColumnFromListBox();
        }

        /// <summary>
        /// 워드랩 패널의 아이템을 클릭 하면 제거 이벤트
        /// </summary>
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Finds the parent panel and removes the first chip whose text equals the clicked
            // chip's text. Duplicate labels are refused when chips are added, so this is normally
            // the clicked chip itself.
            var targetBorder = sender as Border;

            if (targetBorder == null)
                return;

            var targetTextBlock = targetBorder.Child as TextBlock;

            if (targetTextBlock == null)
                return;

            var itemsPanel = targetBorder.Parent as WrapPanel;

            if (itemsPanel == null)
                return;

            // The loop returns right after Remove, so it never continues enumerating a collection
            // that has just changed. It also returns at the first child that does not hold a
            // TextBlock.
            foreach (Border border in itemsPanel.Children)
            {
                var labelInDomainPanel = border.Child as TextBlock;

                if (labelInDomainPanel == null)
                    return;

                var label = labelInDomainPanel;

                if (label.Text.Equals(targetTextBlock.Text))
                {
                    itemsPanel.Children.Remove(border);
                    return;
                }
            }
        }

        /// <summary>
        /// 옵션 버튼 클릭 이벤트
        /// </summary>
        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // The options dialog is modal. ShowDialog blocks until it closes, so any options it
            // sets are in place before OK can be pressed.
            TestEstimationOptionsWindow sub = new TestEstimationOptionsWindow(this, this.type, 0);
            sub.ShowDialog();
        }

        /// <summary>
        /// 선택 콤보박스 체인지 이벤트
        /// </summary>
        private void inputTypeSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // SelectionChanged can fire while InitializeComponent is still running, before the
            // named grids are assigned. A null grid means the UI is not ready, so nothing is done.
            if (this.oneOrMoreDataInputGird == null)
            {
                return;
            }

            this.setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);

        }

        /// <summary>
        /// 입력 타입 콤보박스 체인지 이동 sub 이벤트
        /// </summary>
        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            // Worksheet mode shows the column picker and rereads the sheet each time it is chosen.
            // User-input mode shows the count boxes, enables OK and clears the alert. Any other
            // index is only logged.
            switch (selectedIndex)
            {
                case (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET: //시트 가져오기
                    this.oneOrMoreDataInputGird.Visibility = Visibility.Visible;
                    this.summarizedDataInputGird.Visibility = Visibility.Collapsed;

                    this.rightCenterGrid.Visibility = Visibility.Visible;
                    this.measuresTextBlock.Visibility = Visibility.Visible;

                    if (inputColumnreadItemListBox() == 0)
                    {
                        alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                        this.okButton.IsEnabled = false;
                        this.selectButton.IsEnabled = false;
                    }
                    break;
                case (int)TestEstimationColumnUserInputType.USER_INPUT: //직접 입력
                    this.oneOrMoreDataInputGird.Visibility = Visibility.Collapsed;
                    this.summarizedDataInputGird.Visibility = Visibility.Visible;

                    this.rightCenterGrid.Visibility = Visibility.Collapsed;
                    this.measuresTextBlock.Visibility = Visibility.Collapsed;

                    this.okButton.IsEnabled = true;
                    alertTextBlockState(false, "");
                    break;
                default:
                    log.Error("비 정상적인 인덱스입니다.");
                    break;
            }
        }

        /// <summary>
        /// ok버튼 눌렀을 때 엔진으로 데이터 전송 및 결과 팝업 표시
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            //엔진에 넘길 측정치 넣을 리스트 & 빈도
            var measumentList = new List<string>();
            var frequenciesList = new List<string>();
            bool isExistFrequencies = false;

            // isOneOrMode is true in worksheet mode. The sheet's valid contents are refreshed
            // before the chips are mapped to column indexes.
            bool isOneOrMode = inputTypeSelectedSheetData();
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());

            //한개 이상이면 그룹, 요약 데이터면 수, 그룹의 크기, 부적합품수 값을 가진 단일 집합
            var multiColumnIndexList = PanelTool.getColumnIndexList(multiListItemWrapPanel, listItemContainer);
            var frequenciesColumnIndexList = PanelTool.getColumnIndexList(frequenciesListItemWrapPanel, listItemContainer);

            // On a validation failure, OK stops here before anything is saved to the config or
            // sent to the engine.
            if (!checkValidation(multiColumnIndexList, frequenciesColumnIndexList))
            {
                return;
            }

            // 옵션 데이터 설정
            if (isOneOrMode == true)
            {
                configElement.ComboBoxSelectedIndex.Value = this.inputTypeSelectionComboBox.SelectedIndex;
                configElement.HypothesisTestIsChecked.IsChecked = this.hypothesisTestCheckBox.IsChecked;
                configElement.HypothesizedData.Value = this.hypothesizedDataTextBox.Text;
            }
            else
            {
                configElement.ComboBoxSelectedIndex.Value = this.inputTypeSelectionComboBox.SelectedIndex;
                configElement.HypothesisTestIsChecked.IsChecked = this.hypothesisTestCheckBox.IsChecked;
                configElement.HypothesizedData.Value = this.hypothesizedDataTextBox.Text;
                configElement.SampleCount.Value = this.numberOfTrialsTextBox.Text;
                configElement.EventCount.Value = this.numberOfEventsTextBox.Text;
            }

            if (isExistFrequencies)
            {
                ResponseManager.SetStateTextAsync("옵션을 설정하였습니다.", StateTextType.NORMAL);
            }
            else
            {
                log.Debug("옵션을 설정하는 도중 오류가 발생하였습니다.");
            }

            //테이블에 표시할 항목들
            IList<string> resultTableThead = new List<string>();
            IList<string> resultTableTbody_th = new List<string>();
            IList<string> resultTableTbody_td = new List<string>();
            IList<string> resultText = new List<string>();

            //결과 테이블 컬럼 설정 (음영표시가 되는 왼쪽 두 셀)
            this.setResultTableThead(ref resultTableThead);

            try
            {
                if (isOneOrMode == true)
                {
                    // One engine request is made per measure column. Frequency column i is paired
                    // with measure column i, and checkValidation enforces equal counts whenever
                    // any frequencies are given. For example, measures [1,3] with frequencies
                    // [4,5] send (1,4) and then (3,5). Both lists are reused across iterations and
                    // cleared at the end of each one.
                    for (int i = 0; i < multiColumnIndexList.Count; i++)
                    {
                        SheetManager.getColValidDataString(multiColumnIndexList[i], ref measumentList);

                        if (frequenciesColumnIndexList.Count > 0)
                        {
                            SheetManager.getColValidDataString(frequenciesColumnIndexList[i], ref frequenciesList);
                        }

                        // A measure column with no valid data stops the whole run with an alert.
                        // No report is written, even for columns already processed.
                        if (measumentList.Count == 0)
                        {
                            alertTextBlockState(true, "입력한 컬럼의 데이터가 없습니다.");
                            return;
                        }

                        switch (this.engineType)
                        {
                            case QI4AEngineType.TestEstimation1PopDefects:
                                // HypothesisTest is sent as 1 or 0. The hypothesized count,
                                // confidence level and estimation mode come from configElement, so
                                // the values just saved and those set in the options dialog apply.
                                TestEstimation1POPDEFECTInput testDefectInput = new TestEstimation1POPDEFECTInput
                                {
                                    TestMode = (int)QI_TEST_MODE.QI_TEST_1_POP_DEFECT,
                                    Measures = measumentList,
                                    Frequencies = frequenciesList,
                                    HypothesisTest = this.configElement.HypothesisTestIsChecked.IsChecked == true ? 1 : 0,
                                    HypothesizedCount = this.configElement.HypothesizedData.Value,
                                    ConfidenceLevel = this.configElement.ConfidenceLevel.Value,
                                    EstimationMode = this.configElement.EstimationMode.Value,
                                };

                                // .Result waits synchronously for the engine reply on the UI
                                // thread.
                                var resultsTestDefect = mainWindow.WebClient.TestEstimation1POPDEFECTAsync(testDefectInput).Result;

                                // A non-success code puts the engine's message in the alert and
                                // returns. The window stays open and no report is produced.
                                if (resultsTestDefect.Code != Constant.QI_SUCCESS)
                                {
                                    log.Error(resultsTestDefect.Message);
                                    alertTextBlockState(true, resultsTestDefect.Message);
                                    return;
                                }

                                // Appends this column's row, labelled through its column index.
                                appendResultTableResultTr(resultsTestDefect.Contents, ref resultTableTbody_td, ref resultTableTbody_th, ref resultText, multiColumnIndexList[i]);
                                break;

                            case QI4AEngineType.TestEstimation1PopRate:
                                TestEstimation1POPDEFECTRATEInput testDefectRateInput = new TestEstimation1POPDEFECTRATEInput
                                {
                                    TestMode = (int)QI_TEST_MODE.QI_TEST_1_POP_DEFECT_RATE,
                                    Measures = measumentList,
                                    Frequencies = frequenciesList,
                                    HypothesisTest = this.configElement.HypothesisTestIsChecked.IsChecked == true ? 1 : 0,
                                    HypothesizedRatio = this.configElement.HypothesizedData.Value,
                                    ConfidenceLevel = this.configElement.ConfidenceLevel.Value,
                                    EstimationMode = this.configElement.EstimationMode.Value,
                                };

                                var resultsTestDefectRate = mainWindow.WebClient.TestEstimation1POPDEFECTRATEAsync(testDefectRateInput).Result;

                                if (resultsTestDefectRate.Code != Constant.QI_SUCCESS)
                                {
                                    log.Error(resultsTestDefectRate.Message);
                                    alertTextBlockState(true, resultsTestDefectRate.Message);
                                    return;
                                }

                                appendResultTableResultTr(resultsTestDefectRate.Contents, ref resultTableTbody_td, ref resultTableTbody_th, ref resultText, multiColumnIndexList[i]);
                                break;
                        }

                        measumentList.Clear();
                        frequenciesList.Clear();
                    }
                }
                else // 요약 데이터 (직접 입력, xls import)
                {
                    // Summary mode sends a single request built from the saved trial and event
                    // counts. No column index is passed, so the row label falls back to the fixed
                    // text or to the configured characteristic name.
                    switch (this.engineType)
                    {
                        case QI4AEngineType.TestEstimation1PopDefects:
                            TestEstimation1POPDEFECTSUMMARYInput testDefectSummaryInput = new TestEstimation1POPDEFECTSUMMARYInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_1_POP_DEFECT,
                                SampleCount = this.configElement.SampleCount.Value,
                                EventCount = this.configElement.EventCount.Value,
                                HypothesisTest = this.configElement.HypothesisTestIsChecked.IsChecked == true ? 1 : 0,
                                HypothesizedCount = this.configElement.HypothesizedData.Value,
                                ConfidenceLevel = this.configElement.ConfidenceLevel.Value,
                                EstimationMode = this.configElement.EstimationMode.Value,
                            };

                            var resultsTestPDSummary = mainWindow.WebClient.TestEstimation1POPDEFECTSUMMARYAsync(testDefectSummaryInput).Result;

                            if (resultsTestPDSummary.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(resultsTestPDSummary.Message);
                                alertTextBlockState(true, resultsTestPDSummary.Message);
                                return;
                            }

                            appendResultTableResultTr(resultsTestPDSummary.Contents, ref resultTableTbody_td, ref resultTableTbody_th, ref resultText);
                            break;

                        case QI4AEngineType.TestEstimation1PopRate:
                            TestEstimation1POPDEFECTRATESUMMARYInput testDefectRateSummaryInput = new TestEstimation1POPDEFECTRATESUMMARYInput
                            {
                                TestMode = (int)QI_TEST_MODE.QI_TEST_1_POP_DEFECT_RATE,
                                SampleCount = this.configElement.SampleCount.Value,
                                EventCount = this.configElement.EventCount.Value,
                                HypothesisTest = this.configElement.HypothesisTestIsChecked.IsChecked == true ? 1 : 0,
                                HypothesizedRatio = this.configElement.HypothesizedData.Value,
                                ConfidenceLevel = this.configElement.ConfidenceLevel.Value,
                                EstimationMode = this.configElement.EstimationMode.Value,
                            };

                            var resultsTestPDRSummary = mainWindow.WebClient.TestEstimation1POPDEFECTRATESUMMARYAsync(testDefectRateSummaryInput).Result;

                            if (resultsTestPDRSummary.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(resultsTestPDRSummary.Message);
                                alertTextBlockState(true, resultsTestPDRSummary.Message);
                                return;
                            }

                            appendResultTableResultTr(resultsTestPDRSummary.Contents, ref resultTableTbody_td, ref resultTableTbody_th, ref resultText);
                            break;
                    }
                }

            }
            catch (QdaEngineException qe)
            {
                log.Error(qe);
                ResponseManager.popUpErrorUserMessageBox(qe.Message);

                return;
            }


            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");


            // 분석 정의 제목을 위한 초기화
            string reportTitle = string.Empty;

            // The report title names the test kind. Column names are appended to it below.
            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationDefects: reportTitle = "Test and CI for One Defect"; break;
                case TestEstimationTestType.OnePopulationRate: reportTitle = "Test and CI for One Rate"; break;
            }

            string msg = $"{reportTitle}를 표시합니다."; // 메세지 표시
            log.Debug(msg);
            ResponseManager.SetStateTextAsync(msg, StateTextType.NORMAL);

            // resultTitle 처리
            reportTitle += ": ";

            // Column names are joined with commas. For example, columns [1,3] with headers Width
            // and Depth give "Test and CI for One Defect: Width, Depth". An empty index list
            // leaves the title ending in ": ".
            foreach (int index in multiColumnIndexList)
            {
                if (index != multiColumnIndexList.Last())
                {
                    reportTitle += setCharacteristicItemName(index) + ", ";
                }
                else
                {
                    reportTitle += setCharacteristicItemName(index);
                }
            }

            // resultDescription 처리
            string resultDescription = null;

            // The description is built only when the hypothesis test is checked. EstimationMode 1
            // is two-sided with ≠, 2 is one-sided with <, and 3 is one-sided with >. For example,
            // rate mode 2 with hypothesized 0.05 reads "(한쪽검정 : rate < 0.05)". A mode outside 1–3
            // leaves the description null.
            if (this.hypothesisTestCheckBox.IsChecked == true)
            {
                string description1 = null;
                string description2 = null;
                string description3 = this.configElement.HypothesizedData.Value;

                switch (this.configElement.EstimationMode.Value)
                {
                    case 1: description1 = "≠"; break;
                    case 2: description1 = "<"; break;
                    case 3: description1 = ">"; break;
                }

                switch (this.type)
                {
                    case TestEstimationTestType.OnePopulationDefects: description2 = "d"; break;
                    case TestEstimationTestType.OnePopulationRate: description2 = "rate"; break;
                }

                switch (this.configElement.EstimationMode.Value)
                {
                    case 1:
                        resultDescription = "(양쪽검정 : " + description2 + " " + description1 + " " + description3 + ")";
                        break;

                    case 2:
                    case 3:
                        resultDescription = "(한쪽검정 : " + description2 + " " + description1 + " " + description3 + ")";
                        break;
                }


                //정의된 결과를 기반으로 HTML 결과 표 만들기
            }

            StringBuilder resultTable = new StringBuilder();
            resultTable = HTMLManager.CreateIncludeThTableHTML(
                resultTableThead,
                resultTableTbody_td,
                resultTableTbody_th,
                null,
                resultDescription
                );

            //html 전체를 리포트 데이터로 생성할 경우 필요한 html 기본 전문 + 위에서 만든 표데이터를 결합한 문자열
            string reportContentString = Regex.Replace(
                                            Regex.Replace(
                                                Regex.Replace(
                                                    HTMLManager.GetHtmlForResultTable(),
                                                    "@{title}",
                                                    reportTitle
                                                ),
                                                "<div id=\"next\"></div>",
                                                resultTable.ToString()
                                            ),
                                            "<div id=\"next\"></div>",
                                            HTMLManager.CreateResultsTableHTML(resultText, 20)
                                        );



            //Report파일 생성
            int resultId = ProjectManager.GetNewId();
            // A new project id and the result type together determine the report file name under
            // the project.
            EngineFunctionType resultType = EngineFunctionType.TestEstimationResult;
            string reportFileName = ProjectManager.GetReportFileName(resultType, resultId, HTMLManager.REPORT_FILE_RESULT);

            // WriteAllText creates the file or overwrites an existing one with the full report
            // HTML.
            File.WriteAllText(reportFileName, reportContentString);


            //결과창 보여주기
            EngineResult engineResult = new EngineResult
            {
                Id = resultId,
                EngineFunctionType = resultType,
                ReportFilePaths = new List<string> { reportFileName },
                Title = reportTitle
            };

            // The main window receives the result, which points at the report file, and then this
            // dialog closes.
            mainWindow.EngineResultAdd(engineResult);

            this.Close();
        }

        /// <summary>
        /// Wrap패널에 올바르게 들어갔는지 검증하는 메서드
        /// </summary>
        private bool checkValidation(List<int> columnIndexList, List<int> frequenciesColumnIndexList)
        {
            // In worksheet mode an empty column list fails silently, because the load step has
            // already shown an alert. Frequencies are optional, but when given their count must
            // match the measures; for example, two measures with one frequency column are
            // rejected.
            bool isOneOrMode = inputTypeSelectedSheetData();
            if (isOneOrMode == true && listItemContainer.Count == 0)
            {
                return false;
            }

            if (frequenciesColumnIndexList.Count != 0 && columnIndexList.Count != frequenciesColumnIndexList.Count)
            {
                this.alertTextBlockState(true, "측정 컬럼 수와 빈도 컬럼 수는 같아야 합니다.");
                return false;
            }

            // User-input mode requires both boxes to be non-empty, to parse as Int32, and to have
            // events ≤ trials. For example, 7 events in 5 trials is rejected.
            if (isOneOrMode == false)
            {
                if (numberOfEventsTextBox.Text == "" || numberOfTrialsTextBox.Text == "")
                {
                    this.alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }
                else if (!Int32.TryParse(numberOfEventsTextBox.Text, out int parsedCount) || !Int32.TryParse(numberOfTrialsTextBox.Text, out parsedCount))
                {
                    this.alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                    return false;
                }
                else if (Int32.Parse(numberOfEventsTextBox.Text) > Int32.Parse(numberOfTrialsTextBox.Text))
                {
                    this.alertTextBlockState(true, "사건 발생 횟수는 시행 횟수보다 작거나 같아야 합니다.");
                    return false;
                }
            }

            // When the hypothesis test is checked, the hypothesized value only has to be
            // non-empty. It is not parsed here.
            if (hypothesisTestCheckBox.IsChecked == true && hypothesizedDataTextBox.Text == "")
            {
                this.alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 결과 테이블 컬럼 설정 (음영표시가 되는 왼쪽 두 셀)
        /// </summary>
        private void setResultTableThead(ref IList<string> resultTableThead)
        {
            // The confidence level is stored as text. For example, "0.95" gives 95 and the header
            // "95% CI". Non-numeric text makes Double.Parse throw a FormatException.
            double percentage = Double.Parse(this.configElement.ConfidenceLevel.Value) * 100;
            string modeString = null;

            switch (this.configElement.EstimationMode.Value)
            {
                case 1: modeString = "CI"; break;
                case 2: modeString = "Upper Bound"; break;
                case 3: modeString = "Lower Bound"; break;
            }

            // Defects mode gives Sample, X, N and the interval, plus Z-Value and P-Value when
            // tested: 4 or 6 columns. Rate mode adds Total Occurrences and N only outside
            // worksheet mode, so a rate test in worksheet mode without a hypothesis test has 3
            // columns.
            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationDefects:
                    resultTableThead.Add("Sample");
                    resultTableThead.Add("X");
                    resultTableThead.Add("N");
                    resultTableThead.Add(string.Format("{0}% {1}", percentage, modeString));

                    if (hypothesisTestCheckBox.IsChecked == true)
                    {
                        resultTableThead.Add("Z-Value");
                    }

                    if (hypothesisTestCheckBox.IsChecked == true)
                    {
                        resultTableThead.Add("P-Value");
                    }
                    break;

                case TestEstimationTestType.OnePopulationRate:
                    resultTableThead.Add("Sample");

                    if (inputTypeSelectionComboBox.SelectedIndex != (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
                    {
                        resultTableThead.Add("Total Occurrences");
                        resultTableThead.Add("N");
                    }

                    resultTableThead.Add("Rate of Occurrence");
                    resultTableThead.Add(string.Format("{0}% {1}", percentage, modeString));

                    if (hypothesisTestCheckBox.IsChecked == true)
                    {
                        resultTableThead.Add("Z-Value");
                    }

                    if (hypothesisTestCheckBox.IsChecked == true)
                    {
                        resultTableThead.Add("P-Value");
                    }
                    break;
            }
        }

        /// <summary>
        /// 표 데이터 제작
        /// </summary>
        private void appendResultTableResultTr(dynamic results, ref IList<string> resultTableTbody_th, ref IList<string> resultTableTbody_td, ref IList<string> resultText, int columnIndex = 0)
        {
            //측정 항목
            string characteristicItemName = this.setCharacteristicItemName(columnIndex);
            // The significance level is 1 minus the confidence. For example, 0.95 gives about
            // 0.05, and a P of 0.03 is below it, which selects the rejection wording.
            double sig = 1.0 - Convert.ToDouble(this.configElement.ConfidenceLevel.Value);

            resultTableTbody_th.Add(characteristicItemName);
            string hypText = "";
            double pValue = 0;

            //대립가설채택 오부 판정 로직 (가설검정 여부로 나누어진다.)
            if (hypothesisTestCheckBox.IsChecked == true)
            {
                // P arrives as a string on the dynamic result. The estimation mode picks the
                // wording for the conclusion: 1 for changed, 2 for smaller, 3 for larger.
                if ((hypothesisTestCheckBox.IsChecked == true) && Double.TryParse(results.P, out pValue))
                {
                    switch (this.configElement.EstimationMode.Value)
                    {
                        //양쪽 검정
                        case 1:
                            hypText = (pValue < sig) ? "변했다." : "변하지 않았다.";
                            break;

                        case 2:
                            hypText = (pValue < sig) ? "작아졌다." : "작아지지 않았다.";
                            break;

                        case 3:
                            hypText = (pValue < sig) ? "커졌다." : "커지지 않았다.";
                            break;
                    }
                }
            }


            //검정 결과 항목 데이터 제작 및 테이블(+텍스트) 항목 전송
            string resultString = (pValue < sig) ? "기각" : "채택";

            switch (this.type)
            {
                case TestEstimationTestType.OnePopulationDefects:
                    // The (string) casts are bound at run time. A result field that is not a
                    // string throws when it is cast.
                    resultTableTbody_td.Add((string)results.Event);
                    resultTableTbody_td.Add((string)results.Count);

                    // The interval cell follows the mode, matching the header label: mode 1 gives
                    // "(lower, upper)" for CI, mode 2 the upper bound only, and mode 3 the lower
                    // bound only.
                    switch (this.configElement.EstimationMode.Value)
                    {
                        case 1:
                            resultTableTbody_td.Add(string.Format("({0}, {1})", results.ConfidenceInterval.LowerBound, results.ConfidenceInterval.UpperBound));
                            break;
                        case 2:
                            resultTableTbody_td.Add((string)results.ConfidenceInterval.UpperBound);
                            break;
                        case 3:
                            resultTableTbody_td.Add((string)results.ConfidenceInterval.LowerBound);
                            break;
                    }


                    // The Z and P cells and the explanatory sentence are added only when the test
                    // is checked and P parses, matching the two optional header columns.
                    if ((hypothesisTestCheckBox.IsChecked == true) && Double.TryParse(results.P, out pValue))
                    {
                        resultTableTbody_td.Add((string)results.Z);
                        resultTableTbody_td.Add((string)results.P);

                        resultText.Add(string.Format("{0}(은)는 P={1}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {2}, {3} 모부적합품수는 {4}",
                            characteristicItemName,
                            results.P,
                            resultString,
                            characteristicItemName,
                            hypText
                            ));
                    }
                    break;

                case TestEstimationTestType.OnePopulationRate:
                    // Only in user-input mode, the typed event and trial counts fill the Total
                    // Occurrences and N columns that the header adds in the same case.
                    if (inputTypeSelectionComboBox.SelectedIndex != (int)TestEstimationColumnUserInputType.PREVIOUSLY_OPENED_WORKSEET)
                    {
                        resultTableTbody_td.Add(this.configElement.EventCount.Value);
                        resultTableTbody_td.Add(this.configElement.SampleCount.Value);
                    }


                    resultTableTbody_td.Add((string)results.SampleRatio);

                    switch (this.configElement.EstimationMode.Value)
                    {
                        case 1:
                            resultTableTbody_td.Add(string.Format("({0}, {1})", results.ConfidenceInterval.LowerBound, results.ConfidenceInterval.UpperBound));
                            break;
                        case 2:
                            resultTableTbody_td.Add((string)results.ConfidenceInterval.UpperBound);
                            break;
                        case 3:
                            resultTableTbody_td.Add((string)results.ConfidenceInterval.LowerBound);
                            break;
                    }

                    if ((hypothesisTestCheckBox.IsChecked == true) && Double.TryParse(results.P, out pValue))
                    {
                        resultTableTbody_td.Add((string)results.Z);
                        resultTableTbody_td.Add((string)results.P);

                        resultText.Add(string.Format("{0}(은)는 P={1}(으)로 H<span class=\"fs9\">0</span>(귀무가설) {2}, {3} 모불량률은 {4}",
                            characteristicItemName,
                            results.P,
                            resultString,
                            characteristicItemName,
                            hypText
                            ));
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps the combo box index to the input mode: worksheet gives true, user input gives
        /// false. Any other index is logged and treated as user input.
        /// </summary>
        private bool inputTypeSelectedSheetData()
        {
            switch (this.inputTypeSelectionComboBox.SelectedIndex)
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

        /// <summary>
        /// In worksheet mode the label is the matching entry's header, or its column name when the
        /// header is empty. Otherwise it is a fixed text. A non-empty configured CharacteristicItem
        /// overrides both. An unmatched index yields "".
        /// </summary>
        private string setCharacteristicItemName(int columnIndex = 0)
        {
            string characteristicItemName = null;

            if (inputTypeSelectedSheetData())
            {
                foreach (SheetManager.ColumnItemForList item in this.listItemContainer)
                {
                    if (columnIndex == item.index)
                        characteristicItemName = string.IsNullOrEmpty(item.columnData) ? item.columnName : item.columnData;
                }
            }
            else
            {
                characteristicItemName = "측정 항목";
            }

            if (!string.IsNullOrEmpty(this.configElement.CharacteristicItem.Value))
            {
                return this.configElement.CharacteristicItem.Value;
            }

            return characteristicItemName ?? "";
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            // Adds the list box selection to the current target panel, the same path a
            // double-click takes.
            if (itemListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            this.addColumnFromListBox();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Left-button presses anywhere on the window that are not handled by a child control drag
        /// the window.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// checkBox_Checked
        /// </summary>
        private void hypothesisTestCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the hypothesis test enables the hypothesized-value input, which
            // checkValidation then requires to be non-empty.
            this.hypothesizedDataTextBlock.Foreground = Brushes.Black;
            this.hypothesizedDataTextBlock.IsEnabled = true;
            this.hypothesizedDataTextBox.IsEnabled = true;
        }

        /// <summary>
        /// checkBox_UnChecked
        /// </summary>
        private void hypothesisTestCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking greys out and disables the hypothesized-value input. The stored value is
            // kept in the box.
            this.hypothesizedDataTextBlock.Foreground = Brushes.Gray;
            this.hypothesizedDataTextBlock.IsEnabled = false;
            this.hypothesizedDataTextBox.IsEnabled = false;
        }

        /// <summary>
        /// Clicking a panel makes it the target for added columns and for the hover highlight.
        /// </summary>
        private void multiListItemWrapPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            targetControl = TargetControlType.multiListItemWrapPanel;
        }

        private void frequenciesListItemWrapPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            targetControl = TargetControlType.frequenciesListItemWrapPanel;
        }

        /// <summary>
        /// Runs on every mouse move. While the pointer is over any list item, the current target
        /// panel gets the highlight brush; otherwise it is reset to originBackgroundBrush. Only the
        /// current target panel is touched, so the other panel keeps whatever background it had
        /// when the target switched.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            bool isEnterListBoxItem = false;
            foreach (ListBoxItem item in itemListBox.Items)
            {
                if (item.IsMouseOver)
                {
                    isEnterListBoxItem = true;
                    break;
                }
            }

            WrapPanel items_wrapPanel = new WrapPanel();
            if (targetControl.Equals(TargetControlType.multiListItemWrapPanel))
            {
                items_wrapPanel = multiListItemWrapPanel;
            }
            else
            {
                items_wrapPanel = frequenciesListItemWrapPanel;
            }

            if (isEnterListBoxItem)
            {
                items_wrapPanel.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
            {
                items_wrapPanel.Background = originBackgroundBrush;
            }
        }
    }
}
