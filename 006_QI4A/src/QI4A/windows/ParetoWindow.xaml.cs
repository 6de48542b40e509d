/*
 * Lets the user build a Pareto chart from columns of the current spreadsheet, either as one chart
 * or as a pair of charts on shared axes. After the window loads, the sheet's columns are listed.
 * Picking one, by button or double-click, writes it into the text box at the front of a rotating
 * queue and advances the queue, so repeated picks fill the input boxes in turn. On OK, the named
 * columns are read and validated, and may be turned into 0/1 attribute counts. They are then
 * wrapped in ResultPareto objects and handed to the main window as a serialized EngineResult
 * together with its chart control. Saved settings are loaded into the controls at construction and
 * written back to the shared Pareto config when the window closes.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using NLog;
using QI4A.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// ParetoWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ParetoWindow : Window
    {
        static readonly NLog.Logger log = LogManager.GetCurrentClassLogger();

        // 메인 윈도우
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        // 원본 텍스트 박스 정보
        OrigTextBoxInfo origTextBoxInfo = new OrigTextBoxInfo();
        /// <summary>
        /// Snapshot of horizontalTextBox's default border, background and thickness, taken before
        /// any styling, so error or highlight styling on any target box can be undone.
        /// </summary>
        class OrigTextBoxInfo
        {
            public Brush borderBrush;
            public Brush backgroundBrush;
            public Thickness thickness;
        }

        // 타겟 텍스트 박스 객체
        Queue<TextBox> targetTextBox =new Queue<TextBox>();

        // 컬럼 모델 객체
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();
        enum ParetoWindowConfigKey
        {
            horizontalText,     // 가로항목 데이터
            verticalText,       // 세로항목 데이터
            pieChartText,       // 원그래프항목 데이터
            attributeText,      // 데이터항목 데이터
            etcPercentText,     // 기타 비율, 갯수 선택 콤보박스
        }

        // 환경파일 객체
        public CommonQILibrary.Models.Pareto configElement { get; set; } = ProjectManager.Config.Qda.Pareto;

        public ParetoWindow()
        {
            // The controls must exist before the steps below touch them, and initValues must run
            // before anything restyles horizontalTextBox, so the captured defaults are unstyled.
            InitializeComponent();
            Owner = mainWindow;
            InitLangugeResource();
            initValues();
            initUIElement();
            initConfigValues();

            TextboxErrorControl.MakeTextboxErrorControl(this);

            // UI 가동 후 쓰레드 실행
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>
            {
                // Queued at Loaded priority, so the sheet is read after the window finishes
                // loading rather than during construction.
                List<SheetManager.ColumnItemForList> container = new List<SheetManager.ColumnItemForList>();

                // 시트 유효데이터 갯수 반환
                int validDataCount = SheetManager.readColumnItemForLists(ref container);

                // With no valid sheet data, the alert stays visible and both OK and select are
                // disabled, and listItemContainer stays empty, which the name check on OK also
                // refuses.
                if (validDataCount == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");

                    okButton.IsEnabled = false;
                    selectButton.IsEnabled = false;
                    return;
                }
                // Assigned only after a successful read, so the list stays empty when there is no
                // data.
                listItemContainer = container;

                foreach (var item in listItemContainer)
                {
                    ListBoxItem listBoxItem = new ListBoxItem();
                    // The name is padded to six characters and followed by the column data, e.g.
                    // name "B" and data "Weight" give "B     Weight"; longer names are not cut.
                    listBoxItem.Content =item.columnName.PadRight(6) + item.columnData;
                    itemListBox.Items.Add(listBoxItem);
                }
            }));
        }

        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("menuParetoChart");
            textBlock.Text = ResourceManager.resources.GetString("textBlockhorizontalItem");
            textBlock1.Text = ResourceManager.resources.GetString("textBlockVerticalItem");
            textBlock2.Text = ResourceManager.resources.GetString("textBlockPieGraphItem");
            textBlock3.Text = ResourceManager.resources.GetString("textBlockDataItem");
            textBlock4.Text = ResourceManager.resources.GetString("textBlockOptional");
            textBlock4_Copy.Text = ResourceManager.resources.GetString("textBlockOptional");
            textBlock7.Text = ResourceManager.resources.GetString("textBlockhorizontalItem");
            textBlock8.Text = ResourceManager.resources.GetString("textBlockUnit");
            textBlock11.Text = ResourceManager.resources.GetString("textBlockDataItem");
            textBlock12.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample1");
            textBlock13.Text = ResourceManager.resources.GetString("textBlockSummarizedDataSample2");

            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// Records the default style first, then queues the four single-chart boxes in fill order:
        /// horizontal, vertical, pie chart, data.
        /// </summary>
        private void initValues()
        {
            origTextBoxInfo.borderBrush = horizontalTextBox.BorderBrush;
            origTextBoxInfo.backgroundBrush = horizontalTextBox.Background;
            origTextBoxInfo.thickness = horizontalTextBox.BorderThickness;

            // 텍스트박스 차례대로 넣기
            targetTextBox.Enqueue(horizontalTextBox);
            targetTextBox.Enqueue(verticalTextBox);
            targetTextBox.Enqueue(pieChartTextBox);
            targetTextBox.Enqueue(dataTextBox);
        }
        private void initUIElement()
        {
            alertTextBlock.Visibility = Visibility.Hidden;
        }

        private bool initConfigValues()
        {
            horizontalTextBox.Text = configElement.HorizontalText.Value;
            verticalTextBox.Text = configElement.VerticalText.Value;
            pieChartTextBox.Text = configElement.PieChartText.Value;
            dataTextBox.Text = configElement.AttributeText.Value;
            // The etc percent is stored as text and converted back to the slider's double here.
            etcPercentSlider.Value = Convert.ToDouble(configElement.EtcPercentText.Value);
            percentCountComboBox.SelectedIndex = configElement.PercentCountComboBoxSelectedIndex.Value;
            countTextBox.Text = configElement.EtcCountData.Value.ToString();
            // Called directly so the percent and count grids match the restored index even if
            // assigning SelectedIndex raised no change event.
            setSelectionChangedPercentCountComboBoxUI(percentCountComboBox.SelectedIndex);
            attributeTextBox.Text = configElement.AttributeValueText.Value;
            attributeCheckBox.IsChecked = configElement.AttributeValueChecked.IsChecked;

            return true;
        }

        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Hidden rather than Collapsed keeps the alert's layout space; the text is always
            // replaced, so hiding with the default argument also clears the message.
            if (isVisible)
            {
                alertTextBlock.Visibility = Visibility.Visible;
            }
            else
            {
                alertTextBlock.Visibility = Visibility.Hidden;
            }
            alertTextBlock.Text = message;
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same path as a double-click; SelectedIndex is -1 when nothing is selected,
            // which addColumnFromListBox reports.
            addColumnFromListBox(itemListBox.SelectedIndex);
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Checks the column values read on OK. Horizontal and data must be non-empty and of equal
        /// length, and vertical and pie chart lists may be empty but otherwise must match the
        /// horizontal count. E.g. 10 horizontal, 10 data, 0 vertical and 7 pie chart values fail on
        /// the pie check. The first failure is shown in the alert and false is returned.
        /// </summary>
        private bool checkValidation(IList<string> horizontalData, IList<string> verticalData, IList<string> pieChartData, IList<string> dataData)
        {
            #region "1. 어떠한 값도 들어있지 않은 경우"

            if (horizontalData.Count() == 0)
            {
                alertTextBlockState(true, "가로항목의 컬럼데이터가 0개 입니다.");
                return false;
            }
            if (dataData.Count() == 0)
            {
                alertTextBlockState(true, "데이터항목의 컬럼데이터가 0개 입니다.");
                return false;
            }
            #endregion

            #region "2. 데이터 갯수가 각각 일치하는지 확인"

            int horizontalDataCount = horizontalData.Count();
            int verticalDataCount = verticalData.Count();
            int pieChartDataCount = pieChartData.Count();
            int dataDataCount = dataData.Count();

            if (horizontalDataCount != dataDataCount)
            {
                alertTextBlockState(true, "가로항목과 데이터항목의 데이터 수가 일치하지 않습니다.");
                return false;
            }
            if (verticalDataCount != 0 && verticalDataCount != horizontalDataCount)
            {
                alertTextBlockState(true, "가로항목과 세로항목의 데이터 수가 일치하지 않습니다.");
                return false;
            }
            if (pieChartDataCount != 0 && pieChartDataCount != horizontalDataCount)
            {
                alertTextBlockState(true, "가로항목과 원그래프항목의 데이터 수가 일치하지 않습니다.");
                return false;
            }

            #endregion

            #region "3. 데이터 항목 col이 계수치인지 확인, 혹은 더해질 계수치가 있는지 확인"

            // The loop returns on its first element, so the first data value decides: a number
            // passes; otherwise the attribute checkbox of the active mode must be ticked so
            // applyAttributeValue can turn the text into counts. An empty list cannot reach here
            // because of the count check above.
            foreach (var item in dataData)
            {
                if (double.TryParse(item ,out double num))
                {
                    return true;
                }
                else
                {
                    if((dataCountComboBox.SelectedIndex == 0 ? attributeCheckBox : twoDataAttributeCheckBox).IsChecked == true)
                    {
                        return true;
                    }
                    alertTextBlockState(true, "데이터 항목이 계수치일 때 더할 값을 입력해주세요.");
                    TextboxTool.setErrorTextBox(attributeTextBox);
                    return false;
                }
            }

            #endregion

            return true;
        }
        /// <summary>
        /// Checks the typed column names before any sheet data is read; returns false without an
        /// alert when no sheet columns were loaded.
        /// </summary>
        private bool checkValidation()
        {
            #region "혹시 시트 정보가 없다면? 그렇다면 리턴일 프로그램이 일부 불안정한 상태로 동작된 것이다"

            if (listItemContainer.Count == 0)
            {
                return false;
            }

            #endregion

            // Walks the current target boxes by control name. Horizontal and data must name a
            // column, while vertical and pie chart may be blank, and boxes that pass get their
            // default border back. In two-chart mode the queued boxes have other names, so no case
            // matches and only the count check below applies.
            foreach (var item in targetTextBox)
            {
                switch (item.Name)
                {
                    case "horizontalTextBox":
                    case "dataTextBox":
                        {
                            if (!TextboxTool.isColumnItem(listItemContainer, item.Text))
                            {
                                TextboxTool.setErrorTextBox(item);
                                alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                                return false;
                            }
                            else
                            {
                                TextboxTool.resetTextBox(item, this.origTextBoxInfo.borderBrush, this.origTextBoxInfo.thickness);
                            }
                            break;
                        }
                    case "verticalTextBox":
                    case "pieChartTextBox":
                        {
                            if (item.Text.Trim().Equals(string.Empty))
                            {
                                TextboxTool.resetTextBox(item, this.origTextBoxInfo.borderBrush, this.origTextBoxInfo.thickness);
                                break;
                            }

                            if (!TextboxTool.isColumnItem(listItemContainer, item.Text))
                            {
                                TextboxTool.setErrorTextBox(item);
                                alertTextBlockState(true, "실행하기 전에 공백 혹은 컬럼이 입력되어야 합니다.");
                                return false;
                            }
                            else
                            {
                                TextboxTool.resetTextBox(item, this.origTextBoxInfo.borderBrush, this.origTextBoxInfo.thickness);
                            }
                            break;
                        }
                }
            }

            // In count mode (index 1), the count text must be filled in; its numeric value is
            // parsed later with TryParse.
            if (percentCountComboBox.SelectedIndex == 1 && string.IsNullOrEmpty(countTextBox.Text))
            {
                alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the names, syncs the sheet, reads the column values, validates them, converts
        /// attribute values, then builds the result and hands it to the main window. Any failure
        /// returns early with the window still open; only success reaches Close.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!checkValidation()) return;

            // Clears any earlier alert, then refreshes the sheet's valid contents so the columns
            // read below reflect the current sheet.
            alertTextBlockState(false, "");
            // 여기서는 스프레드 시트 데이터 동기화를 우선적으로 한다.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());

            List<string> horizontalList = new List<string>();
            List<string> verticalList = new List<string>();
            List<string> pieChartList = new List<string>();
            List<string> attributeList = new List<string>();
            ResultPareto.UserInput userInput = new ResultPareto.UserInput();

            if (this.dataCountComboBox.SelectedIndex == 0)
            {
                // Each box's text is resolved to a column index through listItemContainer and that
                // column's valid values are read into the list; the count checks treat an empty
                // vertical or pie chart list as unused.
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, horizontalTextBox.Text), ref horizontalList);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, verticalTextBox.Text), ref verticalList);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, pieChartTextBox.Text), ref pieChartList);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, dataTextBox.Text), ref attributeList);

                if (!checkValidation(horizontalList, verticalList, pieChartList, attributeList)) return;

                // Runs only after validation, because it may overwrite the data values in place
                // with "1" or "0".
                applyAttributeValue(attributeCheckBox, attributeTextBox, attributeList);

                userInput.horizontal = horizontalTextBox.Text.Trim();
                userInput.vertical = verticalTextBox.Text.Trim();
                userInput.pieChart = pieChartTextBox.Text.Trim();
                userInput.attribute = dataTextBox.Text.Trim();
                userInput.percentCountComboBoxSelectedIndex = percentCountComboBox.SelectedIndex;
                userInput.etcPercent = etcPercentSlider.Value;
                // etcCount keeps the UserInput default when the count text is not an integer.
                if(int.TryParse(countTextBox.Text, out int ret))
                {
                    userInput.etcCount = ret;
                }
                userInput.title = oneDataTitleTextBox.Text;

                var parallelPlotResult = new ResultPareto(horizontalList, verticalList, pieChartList, attributeList, userInput);

                var engineId = ProjectManager.GetNewId();
                EngineFunctionType engineFunctionType = EngineFunctionType.ParetoChart;
                var engineUserControl = new ParetoChartUserControl(parallelPlotResult, 0, null);
                // The result is stored as JSON, with JsonKey holding the serialized type's name;
                // the title falls back to "파레토도" when the title box is blank.
                var engineResult = new EngineResult
                {
                    Id = engineId,
                    EngineFunctionType = engineFunctionType,
                    Title =string.IsNullOrEmpty(parallelPlotResult.userInput.title)?"파레토도" : parallelPlotResult.userInput.title,
                    JsonKey = parallelPlotResult.GetType().Name,
                    JsonString = Newtonsoft.Json.JsonConvert.SerializeObject(parallelPlotResult)
                };
                // The main window takes both the stored result and the control that draws it.
                this.mainWindow.EngineResultAdd(engineResult, engineUserControl);
            }
            else
            {
                // 차트 1 규형 잡는 버전
                List<string> horizontalList2 = new List<string>();
                List<string> verticalList2 = new List<string>();
                List<string> pieChartList2 = new List<string>();
                List<string> attributeList2 = new List<string>();
                ResultPareto.UserInput userInput2 = new ResultPareto.UserInput();

                // The first chart reuses the single-chart lists, and only horizontal and data
                // columns are read, so the vertical and pie chart lists stay empty and pass the
                // count checks. Each pair is validated and converted before the next is read, so a
                // failure in the second pair stops before anything is added.
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, twoDataHorizontalTextBox1.Text), ref horizontalList);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, twoDataTextBox1.Text), ref attributeList);

                if (!checkValidation(horizontalList, verticalList, pieChartList, attributeList)) return;
                applyAttributeValue(twoDataAttributeCheckBox, twoDataAttributeTextBox1, attributeList);

                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, twoDataHorizontalTextBox2.Text), ref horizontalList2);
                SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, twoDataTextBox2.Text), ref attributeList2);

                if (!checkValidation(horizontalList2, verticalList2, pieChartList2, attributeList2)) return;
                applyAttributeValue(twoDataAttributeCheckBox, twoDataAttributeTextBox2, attributeList2);

                // Both inputs take the same etc mode, percent and count settings; only the columns
                // and titles differ.
                userInput.horizontal = twoDataHorizontalTextBox1.Text.Trim();
                userInput.attribute = twoDataTextBox1.Text.Trim();
                userInput.title = twoDataTitleTextBox1.Text;
                userInput.percentCountComboBoxSelectedIndex = percentCountComboBox.SelectedIndex;
                userInput.etcPercent = etcPercentSlider.Value;
                if (int.TryParse(countTextBox.Text, out int ret))
                {
                    userInput.etcCount = ret;
                }
                userInput2.horizontal = twoDataHorizontalTextBox2.Text.Trim();
                userInput2.attribute = twoDataTextBox2.Text.Trim();
                userInput2.etcPercent = etcPercentSlider.Value;
                userInput2.title = twoDataTitleTextBox2.Text;
                userInput2.percentCountComboBoxSelectedIndex = percentCountComboBox.SelectedIndex;
                userInput2.etcPercent = etcPercentSlider.Value;
                if (int.TryParse(countTextBox.Text, out int ret2))
                {
                    userInput2.etcCount = ret2;
                }

                ResultPareto results = new ResultPareto(horizontalList, verticalList, pieChartList, attributeList,userInput);
                ResultPareto results2 = new ResultPareto(horizontalList2, verticalList2, pieChartList2, attributeList2,userInput2);
                
                
                var engineId = ProjectManager.GetNewId();
                EngineFunctionType engineFunctionType = EngineFunctionType.ParetoChart;
                // Both results share one ChartXY, so the two charts use the same axis range.
                var params_ = new ParetoTwoChartParams(results, results2, getChartXY(results, results2));
                var engineUserControl = new ParetoTwoChartWindow(params_);
                // The title joins the two horizontal column names before the "파레토도" suffix.
                var engineResult = new EngineResult
                {
                    Id = engineId,
                    EngineFunctionType = engineFunctionType,
                    Title = results.userInput.horizontal + ", "+ results2.userInput.horizontal +" 파레토도",
                    JsonKey = params_.GetType().Name,
                    JsonString = Newtonsoft.Json.JsonConvert.SerializeObject(params_)
                };
                this.mainWindow.EngineResultAdd(engineResult, engineUserControl);
            }
            Close();
        }

        // 계수치 데이터이면 셀 값(","로 구분)에 든 값은 1, 아닌 값은 0으로 바꾼다.
        private void applyAttributeValue(CheckBox checkBox, TextBox textBox, List<string> list)
        {
            // Does nothing unless the checkbox is ticked. Each value is trimmed and compared
            // exactly against the trimmed comma-separated entries, e.g. text "OK, NG" turns values
            // ["NG", "X", " OK "] into ["1", "0", "1"]. The list is changed in place, so the
            // caller's list holds counts afterwards.
            if (checkBox.IsChecked != true) return;

            // 계수치 값 ","로 구분하기
            List<string> attributeCountList = textBox.Text.Split(',').Select(s => s.Trim()).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i] = attributeCountList.Contains(list[i].Trim()) ? "1" : "0";
            }
        }

        /// <summary>
        /// Builds a shared axis range. X is each category's 1-based position and Y is its value; X
        /// spans from the smallest to the largest position, and Y runs from 0 to the larger of the
        /// two totals. E.g. values 5,3,2 and 4,4 give X 1..3 and Y 0..10. Both point lists must be
        /// non-empty, since Min and Max throw on an empty sequence.
        /// </summary>
        private ChartXY getChartXY(ResultPareto results, ResultPareto results2)
        {
            
            #region 차트1 좌표 가져오기
            System.Collections.Generic.IList<System.Tuple<string, double>> categoryAndData = results.pointsParetoForGrid;

            List<QdaDataPoint> list1 = new List<QdaDataPoint>();
            for (int i = 0; i < categoryAndData.Count(); i++)
            {
                var paretoData = categoryAndData[i];

                // Only X and Y carry data; the other point fields are left zero or empty.
                list1.Add(new QdaDataPoint(i + 1, paretoData.Item2, 0, 0, 0, "", "", ""));

            }


            #endregion
            #region 차트2 좌표 가져오기
            categoryAndData = results2.pointsParetoForGrid;

            List<QdaDataPoint> list2 = new List<QdaDataPoint>();
            for (int i = 0; i < categoryAndData.Count(); i++)
            {
                var paretoData = categoryAndData[i];

                list2.Add(new QdaDataPoint(i + 1, paretoData.Item2, 0, 0, 0, "", "", ""));

            }

            #endregion

            double minX = Math.Min(list1.Min(x => x.X), list2.Min(x => x.X));
            double maxX = Math.Max(list1.Max(x => x.X), list2.Max(x => x.X));
            double minY = 0;
            double maxY = Math.Max(list1.Sum(x => x.Y), list2.Sum(x => x.Y));


            return new ChartXY(minX, maxX, minY, maxY);
        }

        private void dataCountComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setSelectionChangedComboBoxUI(dataCountComboBox.SelectedIndex);
        }

        /// <summary>
        /// Swaps which input grid is shown and refills the target queue with that mode's four boxes
        /// in fill order. It returns while twoDataGrid is still null, because the event can fire
        /// while InitializeComponent is still creating controls.
        /// </summary>
        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {   
            if (this.twoDataGrid == null) return;

            switch (selectedIndex)
            {
                // 0 단일 데이터
                case 0:
                    {
                        // 윈도우 그리드 업데이트
                        oneDataGrid.Visibility = Visibility.Visible;
                        twoDataGrid.Visibility = Visibility.Collapsed;
                        oneDataRightLowerGrid.Visibility = Visibility.Visible;
                        twoDataRightLowerGrid.Visibility = Visibility.Collapsed;

                        // 타겟 텍스트 박스 업데이트
                        targetTextBox.Clear();
                        targetTextBox.Enqueue(horizontalTextBox);
                        targetTextBox.Enqueue(verticalTextBox);
                        targetTextBox.Enqueue(pieChartTextBox);
                        targetTextBox.Enqueue(dataTextBox);
                        break;
                    }
                // 1 다중데이터
                case 1:
                    {
                        // 윈도우 그리드 업데이트
                        oneDataGrid.Visibility = Visibility.Collapsed;
                        twoDataGrid.Visibility = Visibility.Visible;
                        oneDataRightLowerGrid.Visibility = Visibility.Collapsed;
                        twoDataRightLowerGrid.Visibility = Visibility.Visible;

                        // 타겟 텍스트 박스 업데이트
                        targetTextBox.Clear();
                        targetTextBox.Enqueue(twoDataHorizontalTextBox1);
                        targetTextBox.Enqueue(twoDataTextBox1);
                        targetTextBox.Enqueue(twoDataHorizontalTextBox2);
                        targetTextBox.Enqueue(twoDataTextBox2);
                        break;
                    }

                // Only indices 0 and 1 exist; anything else is logged and changes nothing.
                default:
                    {
                        log.Error("비 정상적인 인덱스입니다.");
                        break;
                    }
            }
        }

        private void percentCountComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setSelectionChangedPercentCountComboBoxUI(percentCountComboBox.SelectedIndex);
        }
        /// <summary>
        /// Shows either the percent slider grid (0) or the count grid (1), with the same null guard
        /// for events raised during control creation.
        /// </summary>
        private void setSelectionChangedPercentCountComboBoxUI(int selectedIndex)
        {
            if (this.percentGrid == null) return;

            switch (selectedIndex)
            {
                // 0: 기타 비율
                case 0:
                    {
                        percentGrid.Visibility = Visibility.Visible;
                        countGrid.Visibility = Visibility.Collapsed;
                        break;
                    }
                // 1: 기타 갯수
                case 1:
                    {
                        percentGrid.Visibility = Visibility.Collapsed;
                        countGrid.Visibility = Visibility.Visible;
                        break;
                    }

                default:
                    {
                        log.Error("비 정상적인 인덱스입니다.");
                        break;
                    }
            }
        }

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBox tempListBox = sender as ListBox;
            if (tempListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            // Same path as the select button, using the list box that raised the event.
            addColumnFromListBox(tempListBox.SelectedIndex);
        }

        private void addColumnFromListBox(int index)
        {
            // Writes the picked column into the front target box, using the column data when
            // non-empty and the column name otherwise. The index must be a valid position in
            // listItemContainer, which matches itemListBox order. The method then clears any error
            // border and advances the queue.
            if (index == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            TextBox targetPeek = targetTextBox.Peek();

            SheetManager.ColumnItemForList item = listItemContainer[index];

            if (item.columnData != String.Empty)
            {
                targetPeek.Text=item.columnData;
            }
            else
            {
                targetPeek.Text=item.columnName;
            }
            TextboxTool.resetTextBox(targetPeek, origTextBoxInfo.borderBrush, origTextBoxInfo.thickness);

            targetTextBoxGoNext();

        }
        /// <summary>
        /// Rotates the queue one step: the old front moves to the back with its original
        /// background, and the new front gets the highlight brush. Returns the box that was moved
        /// to the back.
        /// </summary>
        private TextBox targetTextBoxGoNext()
        {
            // 기존 처리른 해주고
            TextBox textBox = targetTextBox.Dequeue();
            targetTextBox.Enqueue(textBox);

            textBox.Background = origTextBoxInfo.backgroundBrush;
            targetTextBox.Peek().Background= ResourceManager.TargetTextBoxBackGroundBrush;

            return textBox;
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be pressed, so other buttons are ignored; this
            // lets the window be dragged from any area that raises this event.
            if(e.ChangedButton== System.Windows.Input.MouseButton.Left)
            {
                DragMove();
            }
        }

        private void optionButton_Click(object sender, RoutedEventArgs e)
        {
            ResponseManager.SetStateTextAsync("기능이 구현되지 않았습니다.", StateTextType.ERROR);
        }
        
        /// <summary>
        /// Highlights the front target box while the pointer is over any list item, showing where a
        /// pick would go, and restores its original background otherwise. The items are the
        /// ListBoxItem instances added in the constructor.
        /// </summary>
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            bool itemActivatedStateLocal = false;
            foreach (var item in itemListBox.Items)
            {
                ListBoxItem listBoxItem = item as ListBoxItem;
                if ((bool)listBoxItem.IsMouseOver)
                {
                    itemActivatedStateLocal = true;
                    break;
                }
            }

            TextBox targetPeek=targetTextBox.Peek();

            if (itemActivatedStateLocal)
            {
                targetPeek.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
            {
                targetPeek.Background = origTextBoxInfo.backgroundBrush;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Copies the control values into configElement; for the etc setting, only the active
            // mode's value is saved. An exception in any step, such as converting a non-numeric
            // count, is logged and the later assignments are skipped; closing still proceeds
            // because Cancel is never set.
            try
            {
                configElement.HorizontalText.Value = horizontalTextBox.Text;
                configElement.VerticalText.Value = verticalTextBox.Text;
                configElement.PieChartText.Value = pieChartTextBox.Text;
                configElement.AttributeText.Value = dataTextBox.Text;
                configElement.OneDataTitleText.Value = oneDataTitleTextBox.Text;
                configElement.twoDataTitleText1.Value = twoDataTitleTextBox1.Text;
                configElement.twoDataTitleText2.Value = twoDataTitleTextBox2.Text;
                configElement.PercentCountComboBoxSelectedIndex.Value = percentCountComboBox.SelectedIndex;
                if (percentCountComboBox.SelectedIndex == 0)
                {
                    configElement.EtcPercentText.Value = etcPercentSlider.Value.ToString();
                }
                else
                {
                    configElement.EtcCountData.Value = Convert.ToInt32(countTextBox.Text);
                }
                configElement.AttributeValueText.Value = attributeTextBox.Text;
                configElement.AttributeValueChecked.IsChecked = attributeCheckBox.IsChecked;
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }

        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox selectedTextbox = sender as TextBox;
            if (selectedTextbox == null)
            {
                return;
            }

            // Rotates the queue until the focused box is at the front, at most Count steps, so
            // clicking a box makes it the next pick target; a box not in the queue goes through a
            // full rotation that restores the original order.
            for (int i = 0; i < targetTextBox.Count(); i++)
            {
                if (selectedTextbox.Equals(targetTextBox.Peek()))
                {
                    break;
                }
                else
                {
                    targetTextBoxGoNext();
                }
            }
        }

        private void attributeCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The attribute value text is editable only while the checkbox is ticked, and its
            // label is greyed out otherwise.
            attributeTextBox.IsEnabled= true;
            attributeTextBlock.Foreground = Brushes.Black;
        }

        private void attributeCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            attributeTextBox.IsEnabled = false;
            attributeTextBlock.Foreground = Brushes.Gray;
        }
    }
}
