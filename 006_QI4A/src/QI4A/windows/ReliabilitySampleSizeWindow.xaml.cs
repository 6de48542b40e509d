/*
 * Computes reliability sample sizes for zero failures (r = 0) through the main window's engine
 * client and saves the result as an HTML report. In single mode, the confidence level and required
 * reliability typed in the text boxes go to one SampleSizeRAsync call. In sheet mode, the user
 * fills two panels with sheet columns. Every distinct reliability value is then paired with every
 * distinct confidence level, and each engine result is multiplied by how often both values occur.
 * The list box rows and the panel chips both rely on listItemContainer. Text box values are copied
 * to the shared configuration before a run and on closing, and are read from it when the window
 * opens.
 */
using CommonQILibrary.Models;
using NLog;
using OxyPlot.Wpf;
using QI4A.Classes;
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
using System.Windows.Input;
using System.Windows.Media;
using unvell.ReoGrid;
using static QI4A.PanelTool;

namespace QI4A
{
    /// <summary>
    /// ReliabilitySampleSizeWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ReliabilitySampleSizeWindow : Window
    {
        #region field
        /// <summary>
        /// 입력 컬럼 객체를 받을 컨트롤
        /// </summary>
        enum TargetControlType
        {
            confidenceLevelItemWrapPanel,
            requiredReliabilityItemWrapPanel
        }
        /// <summary>
        /// Decides which of the two wrap panels receives columns from the list box. It starts on
        /// the confidence-level panel and changes only when the user presses the mouse on a panel.
        /// </summary>
        private TargetControlType targetControl;
        /// <summary>
        /// 원래 컨트롤 배경색
        /// </summary>
        public Brush originBackgroundBrush;
        /// <summary>
        /// Refers to the project-wide configuration object rather than a local one, so setOptions
        /// changes what initOptionValues shows the next time this window is created.
        /// </summary>
        public ReliabilitySampleSize configElement { get; set; } = ProjectManager.Config.Qda.Reliability.ReliabilitySampleSize;
        /// <summary>
        /// Holds one entry per sheet column that has valid cells, sorted by column index, so entry
        /// i always describes row i of itemListBox. addColumnFromListBox depends on that alignment.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();
        /// <summary>
        /// Single throws unless exactly one MainWindow is open, so this window can only be built
        /// while the main window exists.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        private static readonly NLog.Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// InitializeComponent must run first because every later step reads named XAML controls.
        /// initValues sets up the layout for the current combo box index before the saved option
        /// values fill the text boxes.
        /// </summary>
        public ReliabilitySampleSizeWindow()
        {
            InitializeComponent();
            InitLangugeResource();
            initValues();
            initOptionValues();

            TextboxErrorControl.MakeTextboxErrorControl(this);
        }

        #endregion field

        #region method
        /// <summary>
        /// 명령 값들 초기화
        /// </summary>
        private void initValues()
        {
            // With no panel clicked yet, columns from the list box go to the confidence-level
            // panel. That panel's background is saved as the brush Window_MouseMove restores
            // later.
            targetControl = TargetControlType.confidenceLevelItemWrapPanel; // 기본 타겟 신뢰수준
            originBackgroundBrush = confidenceLevelItemWrapPanel.Background;
            setSelectionChangedComboBoxUI(inputTypeSelectionComboBox.SelectedIndex);

            // In sheet mode this reads the sheet a second time, after
            // setSelectionChangedComboBoxUI has already read it. An empty result blocks both
            // running and adding columns.
            if (inputTypeSelectionComboBox.SelectedIndex == 1 && inputColumnreadItemListBox() == 0)
            {
                // 콤보 박스 선택 인덱스가 1이고 리스트 박스 작성 시 0개일 때
                alertTextBlockState(isVisible: true, message: "읽어들일 시트 데이터가 없습니다.");
                okButton.IsEnabled = false;
                selectButton.IsEnabled = false;
            }
        }

        /// <summary>
        /// Fills the visible labels from the localized resource set. The confidence and reliability
        /// captions are used twice, once for the single-value layout and once for the multi-column
        /// layout.
        /// </summary>
        private void InitLangugeResource()
        {
            this.titleTextBlock.Text = ResourceManager.resources.GetString("menuReliabilitySampleSize");
            this.oneReliabilitySampleSizeComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemOneReliabilitySampleSize");
            this.multiReliabilitySampleSizeComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemMultiReliabilitySampleSize");
            this.confidenceLevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            this.requiredReliabilityTextBlock.Text = ResourceManager.resources.GetString("textBlockReliability");
            this.confidenceLevelMultiTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            this.requiredReliabilityMultiTextBlock.Text = ResourceManager.resources.GetString("textBlockReliability");
            this.selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// OPTION 리스트 초기화
        /// </summary>
        private bool initOptionValues()
        {
            // Shows the last saved values in the text boxes. On any exception it logs the error
            // and returns false, but the constructor ignores the returned flag, so the window
            // still opens.
            try
            {
                confidenceLevelTextBox.Text = this.configElement.ConfidenceLevel.Value;
                requiredReliabilityTextBox.Text = this.configElement.RequiredReliability.Value;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 확인버튼 클릭시 동작
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // These three lists become the columns of the result table. Row k combines
            // confidenceLevelArr, requiredReliabilityArr and resultArr at matching positions,
            // although the two input lists are not always as long as resultArr.
            IList<string> confidenceLevelArr = new List<string>();
            IList<string> requiredReliabilityArr = new List<string>();
            IList<string> resultArr = new List<string>();
            string title = string.Empty;
            // The text boxes are copied into configElement first, so the single-value branch below
            // sends exactly what the user typed.
            setOptions();
            try
            {
                // Sheet mode: each panel may name several columns, and their valid cell values are
                // pooled per panel before pairing.
                if (this.inputTypeSelectedSheetData())
                {
                    //엑셀_데이터_추가 선택누르되 여러개의 변수를 추가하지 않았을 경우
                    if (this.listItemContainer.Count == 0)
                    {
                        alertTextBlockState(isVisible: true, message: "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                        return;
                    }
                    alertTextBlockState(isVisible: false);
                    // Runs before the column reads below so they see the current sheet's valid
                    // contents, not those from when the list box was filled.
                    SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet()); // 데이터 유효요소만 리스트에담음

                    // The chips in each panel become sheet column indexes through
                    // listItemContainer. Both panels need at least one column, otherwise the run
                    // stops with an alert.
                    List<int> confidenceLevelList = getColumnIndexList(this.confidenceLevelItemWrapPanel, this.listItemContainer);
                    List<int> requiredReliabilityList = getColumnIndexList(this.requiredReliabilityItemWrapPanel, this.listItemContainer);
                    if (confidenceLevelList.Count < 1 || requiredReliabilityList.Count < 1) { alertTextBlockState(isVisible: true, message: "변수는 1개 이상이어야 합니다."); return; }
                    List<string> confidenceLevel = new List<string>();
                    List<string> requiredReliability = new List<string>();
                    // Values from all chosen columns are appended into one list per panel, so a
                    // value found in two columns is counted twice.
                    foreach (int num in confidenceLevelList) { SheetManager.getColValidDataString(num, ref confidenceLevel); }
                    foreach (int num in requiredReliabilityList) { SheetManager.getColValidDataString(num, ref requiredReliability); }

                    // These are occurrence counts per distinct value, used by index together with
                    // the distinct lists below. For example, confidence values 0.9, 0.95, 0.9 give
                    // distinct values [0.9, 0.95] and counts [2, 1].
                    List<int> confidenceLevelDataCount = confidenceLevel.GroupBy(x => x).ToDictionary(x => x.Key, x => x.Count()).Values.ToList();
                    List<int> requiredReliabilityDataCount = requiredReliability.GroupBy(x => x).ToDictionary(x => x.Key, x => x.Count()).Values.ToList();

                    // 해당 항목에 대한 중복 제거된 결과를 각각 배열에 저장
                    foreach (string varName in confidenceLevel.Distinct()) { confidenceLevelArr.Add(varName); }
                    foreach (string varName in requiredReliability.Distinct()) { requiredReliabilityArr.Add(varName); }

                    // Reliability is the outer loop and confidence level the inner loop, so the
                    // results run through all confidence levels for the first reliability, then
                    // for the next.
                    for (int requireIdx = 0; requireIdx < requiredReliability.Distinct().Count(); requireIdx++)
                    {
                        for (int levelIdx = 0; levelIdx < confidenceLevel.Distinct().Count(); levelIdx++)
                        {
                            QIEngineWrapper.Models.SampleSizeRInput input = new QIEngineWrapper.Models.SampleSizeRInput()
                            {
                                SampleSizeMethod = (int)QI_SAMPLE_SIZE_METHOD.QI_SS_MTHD_R,
                                ConfidenceLevel = confidenceLevelArr[levelIdx],
                                RequiredReliability = requiredReliabilityArr[requireIdx]
                            };
                            // Result blocks the UI thread until the engine answers. The first
                            // non-success code shows its message and abandons the whole run,
                            // discarding results already computed.
                            QIEngineWrapper.Models.SampleSizeROutput output = this.mainWindow.WebClient.SampleSizeRAsync(input).Result;
                            if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS)
                            {
                                log.Error(output.Message);
                                alertTextBlockState(isVisible: true, message: output.Message);
                                return;
                            }
                            // 신뢰도별, 신뢰수준별 데이터수를 곱해줌
                            resultArr.Add((Convert.ToDouble(output.Contents.SampleSize) * requiredReliabilityDataCount[requireIdx] * confidenceLevelDataCount[levelIdx]).ToString());
                        }
                    }
                }
                else
                {
                    // Only the reliability text is checked here. The confidence level is passed to
                    // the engine as typed.
                    if (!checkValidation()) { return; }
                    QIEngineWrapper.Models.SampleSizeRInput input = new QIEngineWrapper.Models.SampleSizeRInput()
                    {
                        SampleSizeMethod = (int)QI_SAMPLE_SIZE_METHOD.QI_SS_MTHD_R,
                        ConfidenceLevel = this.configElement.ConfidenceLevel.Value,
                        RequiredReliability = this.configElement.RequiredReliability.Value
                    };

                    // Single mode makes exactly one engine call and stops at the alert if it
                    // fails.
                    QIEngineWrapper.Models.SampleSizeROutput output = this.mainWindow.WebClient.SampleSizeRAsync(input).Result;
                    if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS)
                    {
                        log.Error(output.Message);
                        alertTextBlockState(isVisible: true, message: output.Message);
                        return;
                    }
                    // Because setOptions ran just before, these text box values are the same ones
                    // sent to the engine. The sample size is stored as returned, without scaling.
                    confidenceLevelArr.Add(confidenceLevelTextBox.Text);
                    requiredReliabilityArr.Add(requiredReliabilityTextBox.Text);
                    resultArr.Add(output.Contents.SampleSize);
                }

                // 최종 결과 테이블 String 값 생성
                StringBuilder strTable = HTMLManager.CreateCovarianceResultTableHTML(confidenceLevelArr, requiredReliabilityArr, resultArr, header0: "신뢰수준", header1: "신뢰도");

                // Loads the result page template. The title placeholder is replaced first, then
                // the empty div with id next is replaced by the table markup.
                string html_r = HTMLManager.GetHtmlForResultTable();

                // The title is used both as the page heading and as the title of the result entry
                // registered below.
                title = "신뢰성 표본 크기 (고장 수(r) = 0 일 때)";
                string resultHtml = Regex.Replace(Regex.Replace(html_r, "@{title}" //앞
                                                                      , title) //뒤
                                                  , "<div id=\"next\"></div>"
                                                  , strTable.ToString());

                // A new project id determines the report file name. The file is written before the
                // result is registered, so the main window receives a path that already exists.
                int id = ProjectManager.GetNewId();
                var type = EngineFunctionType.RELIABILITY_SAMPLE_SIZE;
                var content = resultHtml;
                string reportPath = ProjectManager.GetReportFileName(type, id, HTMLManager.REPORT_FILE_RESULT);
                File.WriteAllText(reportPath, content);
                var engineResult = new EngineResult
                {
                    Id = id,
                    EngineFunctionType = type,
                    ReportFilePaths = new List<string> { reportPath },
                    Title = title
                };
                // Hands the finished report to the main window, which owns the list of engine
                // results.
                mainWindow.EngineResultAdd(engineResult);
            }
            catch (QdaEngineException qdaError) { log.Error(qdaError); ResponseManager.popUpErrorUserMessageBox(qdaError.Message); return; }
            // Reached only after a completed run. Every early return above, including alerts,
            // leaves the window open for correction.
            var logMessage = "Reliability Sample Size 결과입니다.";
            log.Debug(logMessage);
            ResponseManager.SetStateTextAsync(logMessage);
            Close();
        }

        /// <summary>
        /// 시트의 컬럼을 읽어들여 리스트 박스에 보여줍니다.
        /// </summary>
        /// <returns>변수가 총 몇개 입력되었는지 확인</returns>
        private int inputColumnreadItemListBox()
        {
            // Both collections are rebuilt from scratch on every call, so repeated calls never
            // stack duplicate rows.
            this.listItemContainer.Clear();
            this.itemListBox.Items.Clear();
            Worksheet sheet = SheetManager.getCurSheet();
            // If the sheet has no valid content, the run button is disabled and 0 is returned,
            // which callers treat as nothing to read.
            if (!SheetManager.setCurrentAllValidContents(sheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                this.okButton.IsEnabled = false;
                return 0;
            }
            foreach (Cell cell in SheetManager.sheetAllValidCells)
            {
                int colNum = cell.Column;
                bool len = false;
                // A column is added once, on its first valid cell. Later cells from the same
                // column are skipped by this linear search.
                foreach (SheetManager.ColumnItemForList item in this.listItemContainer)
                {
                    if (item.index == colNum)
                        len = true;
                }
                if (!len)
                {
                    string nodeCellData = string.Empty;
                    try
                    {
                        // Row 0 of each column is read as its header. An empty header cell leaves
                        // nodeCellData empty, and the column name is then used for the chip.
                        if (sheet.Cells[0, colNum].Data != null)
                        {
                            nodeCellData = sheet.Cells[0, colNum].Data.ToString(); //컬럼명 가져오기
                        }
                        SheetManager.ColumnItemForList col = new SheetManager.ColumnItemForList(
                            colNum, //key
                            SheetManager.sheetColumns.Where<Tuple<int, string>>((Tuple<int, string> z) => z.Item1 == colNum).Single<Tuple<int, string>>().Item2,
                            nodeCellData//컬럼데이터
                        );
                        this.listItemContainer.Add(col);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        return 0;
                    }
                }
            }
            // Sorting by column index keeps the list box rows and listItemContainer in the same
            // order, whatever order the valid cells were listed in.
            this.listItemContainer = (from x in this.listItemContainer
                                      orderby x.index
                                      select x).ToList<SheetManager.ColumnItemForList>();
            foreach (SheetManager.ColumnItemForList col in this.listItemContainer)
            {
                ListBoxItem listBoxItem = new ListBoxItem();
                // Pads the column name to six characters so the headers line up in a column when
                // names are short.
                listBoxItem.Content = col.columnName.PadRight(6) + col.columnData.ToString();
                this.itemListBox.Items.Add(listBoxItem);
            }
            return this.listItemContainer.Count; //반환: 리스트에 갯수
        }

        /// <summary>
        ///  리스트 박스에서 선택된 컬럼을 타겟 패널에 추가
        /// </summary>
        private void addColumnFromListBox()
        {
            // SelectedIndex is -1 when no row is selected, which would otherwise make the indexing
            // below throw.
            if (this.itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(isVisible: true, message: "컬럼이 선택되지 않았습니다.");
                return;
            }
            SheetManager.ColumnItemForList columnItem = this.listItemContainer[this.itemListBox.SelectedIndex];
            List<int> itemSelected = new List<int>();
            // Finds the row position of every selected item by comparing it with each list item.
            // The positions index listItemContainer because both are in the same order.
            foreach (ListBoxItem item in this.itemListBox.SelectedItems)
            {
                for (int j = 0; j < this.itemListBox.Items.Count; j++)
                {
                    if (this.itemListBox.Items[j].Equals(item))
                        itemSelected.Add(j);
                }
            }
            WrapPanel targetWrapPanel;
            // The target panel is whichever one the user last pressed, or the confidence-level
            // panel by default.
            if (this.targetControl.Equals(TargetControlType.confidenceLevelItemWrapPanel))
            {
                targetWrapPanel = this.confidenceLevelItemWrapPanel;
            }
            else
            {
                targetWrapPanel = this.requiredReliabilityItemWrapPanel;
            }
            foreach (int i in itemSelected)
            {
                columnItem = this.listItemContainer[i];
                bool isExist = false;
                foreach (Border border in MainWindow.FindVisualChildren<Border>(targetWrapPanel))
                {
                    // A column counts as already present when an existing chip shows either its
                    // name or its header, so the same column cannot be added twice to one panel.
                    if (border.Child is TextBlock textBlock && (textBlock.Text.Equals(columnItem.columnName) || textBlock.Text.Equals(columnItem.columnData)))
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    // The chip shows the header when there is one and the column name otherwise.
                    // This is the text later matched back to columns.
                    if (columnItem.columnData != string.Empty)
                    {
                        targetWrapPanel.Children.Add(this.makeBorderTextBlock(columnItem.columnData));
                    }
                    else
                    {
                        targetWrapPanel.Children.Add(this.makeBorderTextBlock(columnItem.columnName));
                    }
                }
            }
        }

        /// <summary>
        /// 보더와 텍스트블록 객체를 생성해서 반환
        /// </summary>
        /// <param name="text"></param>
        private Border makeBorderTextBlock(string text)
        {
            // Builds one removable chip: a light grey rounded border around black text. Its click
            // handler removes the chip from its panel.
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Foreground = Brushes.Black;
            textBlock.Padding = new Thickness(5.0, 2.0, 5.0, 2.0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Border border = new Border
            {
                Child = textBlock,
                Background = Brushes.LightGray,
                Margin = new Thickness(2.0),
                CornerRadius = new CornerRadius(3.0)
            };
            border.MouseLeftButtonDown += this.border_MouseLeftButtonDown;
            return border;
        }



        /// <summary>
        /// 리스트 박스 더블클릭 이벤트 시 동작
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Reached only through the list box double-click, and it adds the same selection as
            // the Select button.
            if (!(sender is ListBox))
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            addColumnFromListBox();
        }

        /// <summary>
        /// 패널에 추가된 항목 클릭 시 해당 항목 제거
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Each pattern check quietly ignores clicks that do not come from a chip placed
            // directly inside a wrap panel.
            if (!(sender is Border border))
            {
                return;
            }
            if (!(border.Child is TextBlock textBlock))
            {
                return;
            }
            if (!(border.Parent is WrapPanel parentPanel))
            {
                return;
            }
            // Removes the first chip whose text matches the clicked one, then returns at once.
            // Continuing to iterate after removing from Children would fail.
            foreach (Border item in parentPanel.Children)
            {
                if (!(item.Child is TextBlock it)) { return; }
                if (it.Text.Equals(textBlock.Text))
                {
                    parentPanel.Children.Remove(item);
                    return;
                }
            }

        }

        /// <summary>
        /// 에러 메시지 텍스트블록 주체의 상태를 정의합니다.
        /// </summary>
        /// <param name="isVisible"></param>
        /// <param name="message"></param>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Hidden rather than Collapsed keeps the alert's space in the layout, so showing a
            // message does not move other controls.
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
        /// 명령 실행관련 체크 함수 
        /// </summary>
        private bool checkValidation()
        {
            // Rejects an empty field, text that does not parse as a number, and values outside the
            // open interval (0, 1). For example, 0.9 passes, while 1 and 0 fail.
            if (requiredReliabilityTextBox.Text == "") { alertTextBlockState(isVisible: true, message: "실행하기 전에 컬럼이 입력되어야 합니다."); return false; }
            if (!double.TryParse(requiredReliabilityTextBox.Text, out var reliabilityVal) || reliabilityVal <= 0 || reliabilityVal >= 1) { alertTextBlockState(isVisible: true, message: "0 < 신뢰도 < 1 이어야 함"); return false; }
            return true;
        }

        /// <summary>
        /// 인풋 데이터 타입이 시트 데이터인지 확인
        /// </summary>
        private bool inputTypeSelectedSheetData()
        {
            // Index 1 means sheet data. Index 0, or any unexpected index (which is also logged),
            // falls back to single-value mode.
            switch (this.inputTypeSelectionComboBox.SelectedIndex)
            {
                case 0:
                    return false;
                case 1:
                    return true;
                default:
                    log.Error("인풋 데이터 타입이 올바르게 선택되지 않았습니다.");
                    return false;
            }
        }

        /// <summary>
        /// 입력 타입 콤보 박스 선택 변경 시 동작
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void inputTypeSelectionComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // 윈도우 창이 그려지기 전에 호출되었을 때 무시
            if (this.oneDataInputGird == null) { return; }
            // Each change rebuilds the layout and, in sheet mode, reads the current sheet again.
            setSelectionChangedComboBoxUI(this.inputTypeSelectionComboBox.SelectedIndex);
        }

        /// <summary>
        /// 입력 타입에 따라 화면을 구성함
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            // Switches between the single-value input grid and the column-selection layout. The
            // layout keeps the input type and the visible controls in step.
            switch (selectedIndex)
            {
                case 0:
                    this.oneDataInputGird.Visibility = Visibility.Visible;
                    this.rightCenterGrid.Visibility = Visibility.Collapsed;
                    this.confidenceLevelMultiDataInputGird.Visibility = Visibility.Collapsed;
                    this.confidenceLevelMultiTextBlock.Visibility = Visibility.Collapsed;
                    // Returning to single mode re-enables the run button and clears any alert. The
                    // Select button is not re-enabled here.
                    okButton.IsEnabled = true;
                    alertTextBlockState(isVisible: false);
                    break;
                case 1:
                    this.oneDataInputGird.Visibility = Visibility.Collapsed;
                    this.rightCenterGrid.Visibility = Visibility.Visible;
                    this.confidenceLevelMultiDataInputGird.Visibility = Visibility.Visible;
                    this.confidenceLevelMultiTextBlock.Visibility = Visibility.Visible;
                    // Switching to sheet mode reads the sheet again each time, so columns added
                    // since the last switch are picked up.
                    if (inputColumnreadItemListBox() == 0)
                    {
                        // 콤보 박스 선택 인덱스가 1이고 리스트 박스 작성 시 0개일 때
                        alertTextBlockState(isVisible: true, message: "읽어들일 시트 데이터가 없습니다.");
                        okButton.IsEnabled = false;
                        selectButton.IsEnabled = false;
                    }
                    break;
                default:
                    log.Error("비 정상적인 인덱스입니다.");
                    break;
            }
        }

        /// <summary>
        /// 선택 버튼 이벤트 시 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            // Adds whatever is selected in the list box to the current target panel, like a
            // double-click.
            if (!(this.itemListBox is ListBox))
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            this.addColumnFromListBox();
        }

        /// <summary>
        /// 취소 버튼 이벤트 발생 시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing goes through Window_Closing, so the text box values are still saved.
            this.Close();
        }

        /// <summary>
        /// 명령어 창 닫을 때 발생 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel, the close button and a completed run all end here, so the typed values are
            // written to the configuration even when nothing was run.
            this.setOptions();
        }

        /// <summary>
        /// OPTION 설정값 
        /// </summary>
        private void setOptions()
        {
            // Stores the raw text without validation. An invalid value is saved and shown again
            // next time.
            this.configElement.ConfidenceLevel.Value = this.confidenceLevelTextBox.Text;
            this.configElement.RequiredReliability.Value = this.requiredReliabilityTextBox.Text;
        }

        /// <summary>
        ///  마우스 왼쪽 버튼으로 창을 이동가능하게 만듬
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove must only be called while the left button is pressed, so other buttons are
            // ignored.
            if (e.ChangedButton != MouseButton.Left) { return; }
            this.DragMove();
        }

        /// <summary>
        /// 닫기 버튼 이벤트 발생 시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            // Behaves like Cancel: the window closes and the values are saved in Window_Closing.
            this.Close();
        }

        /// <summary>
        /// 신뢰수준 타겟 설정
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void confidenceLevelItemWrapPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing a panel makes it the destination for later Select or double-click actions,
            // and the panel Window_MouseMove highlights.
            this.targetControl = TargetControlType.confidenceLevelItemWrapPanel;
        }

        /// <summary>
        /// 신뢰도 타겟 설정
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void requiredReliabilityItemWrapPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Makes the required-reliability panel the destination for added columns.
            this.targetControl = TargetControlType.requiredReliabilityItemWrapPanel;
        }

        /// <summary>
        /// 마우스가 리스트 박스에 올라가 있으면 색을 입힘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // Runs on every mouse move over the window and checks each list row's hover state.
            bool mouseIsOver = false;
            // 해당 리스트 항목이 마우스 커서 밑에 있는지 확인
            foreach (ListBoxItem listItem in this.itemListBox.Items)
            {
                if (listItem.IsMouseOver)
                {
                    mouseIsOver = true;
                    break;
                }
            }
            WrapPanel targetWrapPanel;
            if (this.targetControl.Equals(TargetControlType.confidenceLevelItemWrapPanel))
            {
                targetWrapPanel = this.confidenceLevelItemWrapPanel;
            }
            else
            {
                targetWrapPanel = this.requiredReliabilityItemWrapPanel;
            }
            // While the pointer is over a list row, the target panel is highlighted as the drop
            // destination. Otherwise it gets back the brush captured from the confidence-level
            // panel in initValues.
            if (mouseIsOver) { targetWrapPanel.Background = ResourceManager.TargetTextBoxBackGroundBrush; }
            else { targetWrapPanel.Background = this.originBackgroundBrush; }
        }
        #endregion method
    }
}
