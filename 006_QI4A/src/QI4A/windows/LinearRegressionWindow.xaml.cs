/*
 * Lets the user pick a response column and a predictor column from the current worksheet, then
 * runs a two-variable linear regression on the engine and publishes the outcome as an HTML report
 * and a chart result in the main window. After the window loads, the valid columns of the sheet
 * are listed in a list box whose items line up index by index with listItemContainer. Selecting or
 * double-clicking an item writes it into whichever text box is at the head of the targetTextBox
 * queue, then rotates the queue so the other box is filled next. OK re-reads both columns,
 * validates them, sends them with the confidence level, writes the report file and hands a chart
 * window and a serialized result to the main window. The confidence level is written back to the
 * shared project configuration both on a successful run and on every close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using NLog;
using Newtonsoft.Json;
using unvell.ReoGrid;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System.Text.RegularExpressions;
using CommonQILibrary.Models;
using System.IO;

namespace QI4A
{
    /// <summary>
    /// LinearRegressionWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    /// 
    public partial class LinearRegressionWindow : Window
    {
        #region Instance Fields
        /// <summary>
        /// Border brush, border thickness and background captured from responseTextBox in
        /// initValues, so a highlighted or error-marked text box can be restored to its original
        /// look.
        /// </summary>
        public Brush inpuTextBoxOrigBorderBrush;
        public Thickness inpuTextBoxOrigBorderThickness;
        public Brush inputTextBoxOrigBackGroundBrush;
        #endregion
        #region Members
        /// <summary>
        /// Sorted by column index and kept in the same order as itemListBox items, so
        /// itemListBox.SelectedIndex can index straight into it.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();
        /// <summary>
        /// Single() throws unless exactly one MainWindow is open when this window is constructed.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        /// <summary>
        /// Holds the response and predictor text boxes; the head of the queue is the box that
        /// receives the next chosen column.
        /// </summary>
        private Queue<TextBox> targetTextBox = new Queue<TextBox>();
        /// <summary>
        /// Refers to the project configuration object, so assigning ConfidenceLevel.Value changes
        /// the shared project settings, not a local copy.
        /// </summary>
        private LinearRegression configElement { get; set; } = ProjectManager.Config.Qda.LinearRegression;
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        #endregion

        #region Initialize

        public LinearRegressionWindow()
        {
            // Must run before initValues, which reads the brushes and text of controls created
            // here.
            InitializeComponent();
            initValues();
            InitLangugeResource();

            // Filling the list is deferred to Loaded priority so the sheet is read only once the
            // window is up; when no column is found, the alert is shown and Select is disabled.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if (inputColumnreadItemListBox() == 0)
                {
                    this.alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    this.selectButton.IsEnabled = false;
                }
            }));
        }

        // 리소스 초기화
        private void InitLangugeResource()
        {
            this.titleTextBlock.Text = ResourceManager.resources.GetString("menuLinearRegrssionAnalysis");
            this.responseTextBlock.Text = ResourceManager.resources.GetString("textBlockResponse");
            this.predictorTextBlock.Text = ResourceManager.resources.GetString("textBlockPredictor");
            this.confidenceLevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            this.selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// <para> 멤버변수 초기화 합니다. </para>
        /// </summary>
        private void initValues()
        {
            inpuTextBoxOrigBorderBrush = this.responseTextBox.BorderBrush;
            inpuTextBoxOrigBorderThickness = this.responseTextBox.BorderThickness;
            inputTextBoxOrigBackGroundBrush = this.responseTextBox.Background;
            // Response is enqueued first, so the first chosen column goes to the response box and
            // the second to the predictor box.
            targetTextBox.Enqueue(this.responseTextBox);
            targetTextBox.Enqueue(this.predictorTextBox);
            // Prefills the box with the last confidence level saved in the project configuration.
            this.confidenceLevelTextBox.Text = this.configElement.ConfidenceLevel.Value;
        }

        /// <summary>
        /// 설정한 셀에 대한 컬럼들을 서식에 맞게 리스트 박스에 표시합니다.
        /// </summary>
        private int inputColumnreadItemListBox()
        {
            // 작성된 이펙티브한 컬럼들을 컬럼들을 원하는 서식에 맞게 작성한다 - 'additionalMetaData'
            this.listItemContainer.Clear();
            // Both collections are cleared first so that repeated calls do not append duplicate
            // entries.
            this.itemListBox.Items.Clear();

            // 첫째줄 ~ 끝줄까지의 모든 컬럼번호와 컨텐츠들을 읽는다. : 'step-01' 
            Worksheet sheet = SheetManager.getCurSheet();
            // With no valid cell, OK is disabled and 0 is returned, which makes the constructor
            // show the no-data alert.
            if (!SheetManager.setCurrentAllValidContents(sheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                this.okButton.IsEnabled = false;
                return 0;
            }
            // Each valid cell is visited, but a column is added only the first time one of its
            // cells is seen, so each column appears once.
            foreach (Cell item in SheetManager.sheetAllValidCells)
            {
                int i = item.Column;
                bool TagCheck = false;
                foreach (SheetManager.ColumnItemForList item2 in listItemContainer)
                {
                    if (item2.index == i)
                    {
                        TagCheck = true;
                    }
                }
                if (!TagCheck)
                {
                    var columnContent = string.Empty;
                    try
                    {
                        // '문자열' 값이 입력 되어져있으면 해당 값으로 변경해 준다.
                        if (sheet.Cells[0, i].Data != null)
                        {
                            columnContent = sheet.Cells[0, i].Data.ToString();
                        }
                        SheetManager.ColumnItemForList line = new SheetManager.ColumnItemForList(
                            i,
                            SheetManager.sheetColumns.Where(z => z.Item1 == i).Single().Item2, // 컬럼명 가져온다.
                            columnContent);
                        listItemContainer.Add(line);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex)
                            ;
                        return 0;
                    }
                }
            }
            // Cells may arrive in any column order, so the list is rebuilt sorted by column index
            // before it feeds the list box.
            this.listItemContainer = listItemContainer.OrderBy(x => x.index).ToList();
            // 컬럼 정렬 & 해당 데이터값 삽입 : 'step-02'
            foreach (var item in listItemContainer)
            {
                ListBoxItem listitem = new ListBoxItem();
                // The column name is padded to six characters so headers line up; for example
                // column "B" with header "Weight" shows as "B     Weight".
                listitem.Content = item.columnName.PadRight(6) + item.columnData.ToString();
                this.itemListBox.Items.Add(listitem);
            }
            return listItemContainer.Count;
        }

        #endregion // Initialize
        #region Getter Setter
        /// <summary>
        /// Rotates the queue: the current head goes to the tail with its normal background, and the
        /// new head is highlighted. With two boxes, targets alternate response, predictor,
        /// response. Returns the box that was the head before the rotation.
        /// </summary>
        private TextBox targetTextBoxGoNext()
        {
            var temp = targetTextBox.Dequeue();
            targetTextBox.Enqueue(temp);

            temp.Background = inputTextBoxOrigBackGroundBrush;
            targetTextBox.Peek().Background = ResourceManager.TargetTextBoxBackGroundBrush;
            return temp;
        }
        #endregion // Getter Setter
        #region Event Handler

        /// <summary>
        ///  텍스트 편집시 발생 이벤트 
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox _Textbox = sender as TextBox;
            if (_Textbox == null)
            {
                return;
            }
            // Typing into a box clears any error border by restoring the original brush and
            // thickness.
            TextboxTool.resetTextBox(_Textbox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
        }

        /// <summary>
        /// 텍스트 박스값 수집시 활성화 발생 이벤트 
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox _Textbox = sender as TextBox;
            if (_Textbox == null)
            {
                return;
            }
            // Rotates until the focused box is at the head; at most Count rotations are done, so
            // focusing a box not in the queue (such as the confidence level box) cycles all the
            // way round and leaves the head unchanged.
            for (var i = 0; i < targetTextBox.Count(); i++)
            {
                if (_Textbox.Equals(targetTextBox.Peek()))
                {
                    break;
                }
                targetTextBoxGoNext();
            }
        }

        /// <summary>
        /// 마우스 이동시 발생 이벤트
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            TextBox _currentTextBox = targetTextBox.Peek();
            bool itemCheck = false;
            // The current target is highlighted only while the pointer is over some list item,
            // hinting where a double-click will write.
            foreach (ListBoxItem item in this.itemListBox.Items)
            {
                if (item.IsMouseOver)
                {
                    itemCheck = true;
                    break;
                }
            }
            if (itemCheck)
            {
                _currentTextBox.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
            {
                _currentTextBox.Background = inputTextBoxOrigBackGroundBrush;
            }
        }

        /// <summary>
        /// 알람 메시지 Visible & Text 수정 메서드
        /// </summary>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            if (isVisible)
            {
                this.alertTextBlock.Visibility = Visibility.Visible;
                this.alertTextBlock.Text = message;
            }
            else
            {
                // Hidden, rather than Collapsed, keeps the alert's layout space so the window does
                // not shift when it appears.
                this.alertTextBlock.Visibility = Visibility.Hidden;
                this.alertTextBlock.Text = string.Empty;
            }
        }

        /// <summary>
        ///  윈도우 타이틀영역을 마우스 이동으로 윈도우 창을 움직일 수 있습니다.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is allowed only while the left button is down, hence the button check.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, including Cancel and the close after a successful OK, so
            // whatever is in the box becomes the stored confidence level.
            configElement.ConfidenceLevel.Value = confidenceLevelTextBox.Text;
        }

        // 선택 버튼 클릭시 발생 이벤트
        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.itemListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            addColumnFromListBox();
        }

        // Ok 버튼 클릭시 발생 이벤트
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // 1.입력값 유효성 체크
            if (this.listItemContainer.Count == 0)
            {
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }
            // Both target boxes must hold a column label; their text is later mapped back to a
            // column index.
            if (this.responseTextBox.Text == "" || this.predictorTextBox.Text == "")
            {
                alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return;
            }
            alertTextBlockState(false);
            List<string> sample1Data = new List<string>();
            List<string> sample2Data = new List<string>();

            // Re-reads the sheet's valid cells so the column data reflects the sheet as it is at
            // the moment OK is pressed.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            // sample1Data receives the response column and sample2Data the predictor column;
            // getColumnIndex resolves each box's text through listItemContainer.
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(this.listItemContainer, this.responseTextBox.Text), ref sample1Data);
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(this.listItemContainer, this.predictorTextBox.Text), ref sample2Data);
            // 2.유효성 검사 진행
            if (!checkValidation(sample1Data, sample2Data, confidenceLevelTextBox.Text)) { return; }
            configElement.ConfidenceLevel.Value = this.confidenceLevelTextBox.Text;

            //3. 분석결과에 대한 데이터 확보

            try
            {
                // 3-4 결과 받아오기 (엔진과 연동하는 함수)
                TwoGroupsAnalysisLinearRegressionInput analysisLinearRegressionInput = new TwoGroupsAnalysisLinearRegressionInput()
                {
                    TestMode = (int)QI_TEST_MODE.QI_TEST_2_POP_LINEAR_REGRESSION,
                    ConfidenceLevel = this.configElement.ConfidenceLevel.Value,
                    Measures = sample2Data,
                    Measures2 = sample1Data
                };

                // Result blocks the UI thread until the engine call completes.
                TwoGroupsAnalysisLinearRegressionOutput analysisLinearRegressionOutput = mainWindow.WebClient.TwoGroupsAnalysisLinearRegressionAsync(analysisLinearRegressionInput).Result;

                // 엔진 통신 실패했을때, 오류 메시지를 보여준다.
                if (analysisLinearRegressionOutput.Code != Constant.QI_SUCCESS)
                {
                    log.Error(analysisLinearRegressionOutput.Message);
                    alertTextBlockState(true, analysisLinearRegressionOutput.Message);
                    return;
                }
                IList<Tuple<double, double>> XYPlot = new List<Tuple<double, double>>(); // 산점도 그리기
                // Pairs are built as (predictor, response), that is x then y for the scatter plot;
                // checkValidation has already ensured both lists have the same length.
                for (int i = 0; i < sample1Data.Count; i++)
                {
                    XYPlot.Add(new Tuple<double, double>(
                        Convert.ToDouble(sample2Data[i]),
                        Convert.ToDouble(sample1Data[i])
                        )
                    );
                }


                string reportTitle = "회귀 분석 : " + this.responseTextBox.Text + " 대 " + this.predictorTextBox.Text;

                // The same id names the report file and identifies the engine result, tying the
                // two together.
                int id = ProjectManager.GetNewId();

                EngineFunctionType engineFunctionType = EngineFunctionType.LinearRegressionAnalysis;
                string reportSource = SetChartResults(analysisLinearRegressionOutput.Contents, this.responseTextBox.Text, this.predictorTextBox.Text)
;
                string reportPath = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_RESULT);
                File.WriteAllText(reportPath, reportSource);

                LinearRegressionChartParams param = new LinearRegressionChartParams(analysisLinearRegressionOutput.Contents, XYPlot, this.responseTextBox.Text, this.predictorTextBox.Text);
                
                var chartWin = new LinearRegressionChartWindow(param);
                EngineResult result = new EngineResult
                {
                    Id = id,
                    EngineFunctionType = engineFunctionType,
                    ReportFilePaths = new List<string> { reportPath },
                    Title = reportTitle,
                    JsonKey = param.GetType().Name,
                    JsonString = JsonConvert.SerializeObject(param)
                };

                mainWindow.EngineResultAdd(result, chartWin);


                var message = reportTitle + "를 표시합니다.";
                log.Debug(message);
                ResponseManager.SetStateTextAsync(message, StateTextType.NORMAL);
            }
            catch (QdaEngineException ex)
            { // QIEngine test excepction
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
                return;
            }
            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");
            // Close also fires Window_Closing, which stores the confidence level again.
            this.Close();
        }


        /// <summary>
        /// Builds the report HTML from the result-table template: the title, the regression
        /// equation with S and R² lines, the ANOVA table and a conclusion, each inserted in turn at
        /// the next placeholder.
        /// </summary>
        private string SetChartResults(TwoGroupsAnalysisLinearRegressionOutputContents results,
           string sample1Name,
           string sample2Name)
        {
            string title = "회귀 분석 : " + sample1Name + " 대 " + sample2Name;
            string source = HTMLManager.GetHtmlForResultTable();

            IList<string> lines = new List<string>();
            lines.Add("회귀식 : ");
            // For example Beta0 1.2, Beta1 0.5, response Y and predictor X give "Y = 1.2 + 0.5 X";
            // the coefficients are inserted exactly as the engine returns them.
            lines.Add(sample1Name + " = " + results.LinearRegression.Beta0 + " + " + results.LinearRegression.Beta1 + " " + sample2Name);
            lines.Add("S = " + results.LinearRegression.StandardError + " &emsp; R² = " + results.LinearRegression.RSquare + "% &emsp; R²(adj) = " + results.LinearRegression.RSquareAdj + "%");
            StringBuilder sbElement = HTMLManager.CreateResultTextHTML(lines);
            source = Regex.Replace(source, @"@{title}", title);
            // Regex.Replace substitutes every occurrence, so later insertions reach the page only
            // if the placeholder is still present after this one.
            source = Regex.Replace(source, @"<div id=""next""></div>", sbElement.ToString());

            // Six headers: the first labels the row source and the remaining five match the five
            // values pushed per row into dataList.
            IList<string> headerList = new List<string>
            {
                 "요인",
                 "자유도(df)",
                 "제곱합(SS)",
                 "제곱 평균(MS)",
                 "등분산비(Fo)",
                 "유의 확률(p-값)"
            };

            IList<string> contentsList = new List<string>();
            IList<string> dataList = new List<string>();

            var reg = results.AnalysisOfVariance.Regression;
            var error = results.AnalysisOfVariance.Error;
            var total = results.AnalysisOfVariance.Total;

            // dataList is filled row by row, five values per row, giving 15 values for the three
            // rows Regression, Error and Total.
            for (int i = 0; i < 3; i++)
            {
                switch (i)
                {
                    case 0:
                        //리스트 형식으로 쌓았으니 첫번째 회귀, 오차, 전체의 레코드가 만들어진다.
                        contentsList.Add("회귀");
                        dataList.Add(reg.DegreeOfFreedom);
                        dataList.Add(reg.SumOfSquares);
                        dataList.Add(reg.MeanSquares);
                        dataList.Add(reg.F);
                        dataList.Add(reg.P);
                        break;
                    case 1:
                        // The error row has no F or p-value, so those cells are left empty.
                        contentsList.Add("오차");
                        dataList.Add(error.DegreeOfFreedom);
                        dataList.Add(error.SumOfSquares);
                        dataList.Add(error.MeanSquares);
                        dataList.Add("");
                        dataList.Add("");
                        break;
                    case 2:
                        // The total row carries only degrees of freedom and sum of squares.
                        contentsList.Add("전체");
                        dataList.Add(total.DegreeOfFreedom);
                        dataList.Add(total.SumOfSquares);
                        dataList.Add("");
                        dataList.Add("");
                        dataList.Add("");
                        break;
                    default:
                        break;
                }
            }

            StringBuilder tableResults = HTMLManager.CreateIncludeThTfootTableHTML(headerList, contentsList, dataList, null, "분산 분석", null);

            string conclusion = GetConclusion(results, sample1Name);
            source = Regex.Replace(source, @"<div id=""next""></div>", tableResults.ToString());
            source = Regex.Replace(source, @"<div id=""next""></div>", HTMLManager.CreateResultsTableHTML(conclusion, 20d));

            return source;
        }

        private string GetConclusion(TwoGroupsAnalysisLinearRegressionOutputContents results, string sample1Name)
        {
            string conclusion = null;

            // Both values arrive as text and are parsed here; R² is compared as a percentage, so
            // 65 means 65%.
            double P = Convert.ToDouble(results.AnalysisOfVariance.Regression.P);
            double RSquare = Convert.ToDouble(results.LinearRegression.RSquare);

            // The 0.05 significance threshold is fixed and does not depend on the entered
            // confidence level; for example p = 0.01 with R² = 80 lands in this first branch.
            if (P <= 0.05 && RSquare >= 65)
            {
                conclusion = sample1Name + " 회귀계수의 유의확률(p-값) = " + results.AnalysisOfVariance.Regression.P + "로 유의하고 회귀식은 R²(결정계수) = " + results.LinearRegression.RSquare + "%로 설명할 수 있는 방정식이다.";
            }
            else if (P <= 0.05 && RSquare < 65)
            {
                conclusion = sample1Name + " 회귀계수의 유의확률(p-값) = " + results.AnalysisOfVariance.Regression.P + "로 유의하지만 회귀식은 R²(결정계수) = " + results.LinearRegression.RSquare + "%로 의미 없는 방정식이므로 다른 요인이나 다른 방정식으로 검토가 필요하다.";
            }
            else if (P > 0.05 && RSquare >= 65)
            {
                conclusion = sample1Name + " 회귀계수의 유의확률(p-값) = " + results.AnalysisOfVariance.Regression.P + "로 유의하지 않고 회귀식은 R²(결정계수) = " + results.LinearRegression.RSquare + "%로 설명할 수 있는 방정식이나 더 많은 측정 자료가 필요하다.";
            }
            else if (P > 0.05 && RSquare < 65)
            {
                // If either parsed value is NaN, no comparison holds and the method returns null.
                conclusion = sample1Name + " 회귀계수의 유의확률(p-값) = " + results.AnalysisOfVariance.Regression.P + "로 유의하지 않고 회귀식은 R²(결정계수) = " + results.LinearRegression.RSquare + "%로 의미 없는 방정식이다.";
            }
            return conclusion;
        }


        /// <summary>
        /// <para> 유효성 검사 메서드 </para>
        /// </summary>
        private bool checkValidation(List<string> sample1Data, List<string> sample2Data, string confidenceLevelText)
        {
            // The response column needs at least three values; together with the equal-count check
            // below, any input that passes has at least three values in each column.
            if (sample1Data.Count < 3)
            {
                alertTextBlockState(true, "표본 1" + @" 데이터의 개수는 3개 이상이어야 합니다.");
                return false;
            }
            if (sample2Data.Count < 2)
            {
                alertTextBlockState(true, "표본 2" + @" 데이터의 개수는 2개 이상이어야 합니다.");
                return false;
            }
            // For example three response values and two predictor values pass the two size checks
            // but fail here.
            if (sample1Data.Count != sample2Data.Count)
            {
                alertTextBlockState(true, "표본 1, 표본 2의 데이터의 개수는 동일해야 합니다.");
                return false;
            }
            if (string.IsNullOrEmpty(confidenceLevelText))
            {
                alertTextBlockState(true, "신뢰수준이 입력되지 않았습니다.");
                return false;
            }
            double confidenceLevelDouble;
            // Only checks that the text parses as a number in the current culture; no range is
            // enforced.
            if (!Double.TryParse(confidenceLevelText, out confidenceLevelDouble))
            {
                alertTextBlockState(true, "신뢰수준이 실수가 아닙니다.");
                return false;
            }
            return true;
        }

        // 취소 버튼 클릭 이벤트
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 신뢰수준 숫자 + '.' 만 텍스트박스에 들어갈 수 있도록 하는 기능.
        /// PreviewTextInput event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void confidenceLevelTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true discards the typed text, so only input accepted by
            // isDigitsAndDotsText reaches the box.
            e.Handled = !TextboxTool.isDigitsAndDotsText(e.Text);
        }

        // 리스트 아이템 마우스 더블클릭시 동작 이벤트
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The handler acts only when the event comes from the list box itself.
            if (!(sender is ListBox))
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            addColumnFromListBox();
        }

        /// <summary>
        /// Copies the selected column into the current target box and then moves on to the other
        /// box, so two successive picks fill response and then predictor.
        /// </summary>
        private void addColumnFromListBox()
        {
            // SelectedIndex is -1 when nothing is selected, which would otherwise index outside
            // listItemContainer.
            if (this.itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }
            // Works because listItemContainer and the list box items share the same order.
            SheetManager.ColumnItemForList setItem = listItemContainer[this.itemListBox.SelectedIndex];
            if (this.itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }
            TextBox _CurrentTextBox = targetTextBox.Peek();
            // The header text is used when present, otherwise the column name; this is the text
            // getColumnIndex resolves later.
            if (setItem.columnData == string.Empty)
            {
                _CurrentTextBox.Text = setItem.columnName;
            }
            else
            {
                _CurrentTextBox.Text = setItem.columnData;

            }

            // A newly filled box loses any error border set by an earlier failed validation.
            TextboxTool.resetTextBox(_CurrentTextBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
            targetTextBoxGoNext();
        }
        #endregion // Event Handler
    }
}
