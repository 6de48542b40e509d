/*
 * Builds a dialog that runs a normality test on one column of the current worksheet and hands the
 * resulting chart to the main window. Once the window has loaded, readItemListBox fills
 * listItemContainer and the list box from the sheet's valid cells, and both stay in the same
 * column order. The user picks a variable by double-click, the Select button, or typing. LostFocus
 * and KeyDown check the typed variable against that list. okButton_Click saves the inputs into the
 * shared config, pulls the column's values, and sends them to the engine. It then wraps the output
 * in a chart control plus an EngineResult and passes both to MainWindow.EngineResultAdd.
 */
using CommonQILibrary.Models;
using NLog;
using QIEngineWrapper;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using unvell.ReoGrid;
using CommonQILibrary.Models;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace QI4A
{
    public partial class BasicStatisticsNormalityTestWindow : Window
    {

        #region Variables

        /// <summary>
        /// Holds what the user typed, the variable and the title, and is passed to the chart
        /// parameters when OK succeeds.
        /// </summary>
        public class UserInput
        {
            public string variable;
            public string title;
        } // public class UserInput

        /// <summary>
        /// One logger shared by every instance of this window.
        /// </summary>
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set in initValues before any error styling is applied, so resetVariableTextBox can
        /// restore the untouched border.
        /// </summary>
        private Thickness variableTextBoxOrigThickness { get; set; }
        private Brush variableTextBoxOrigBrush { get; set; }
        /// <summary>
        /// Single() throws unless exactly one MainWindow is open. The window is used as this
        /// dialog's owner and for the engine client and result list.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        //(columnIndex, headerText, valueText)
        public List<Tuple<int, string, string>> listItemContainer { get; private set; } = new List<Tuple<int, string, string>>();

        #endregion Variables


        #region Properties
        /// <summary>
        /// Points at the shared project config object, so values written here in okButton_Click are
        /// seen by later openings of this window.
        /// </summary>
        private CommonQILibrary.Models.NormalityTest configElement { get; set; } = ProjectManager.Config.Qda.BasicStatistics.NormalityTest;
        #endregion Properties


        #region LifeCycle Functions

        /// <summary>
        /// The order of these calls matters: initValues must read the text box border before
        /// initConfigValues or any validation can restyle it.
        /// </summary>
        public BasicStatisticsNormalityTestWindow()
        {
            InitializeComponent();
            this.Owner = this.mainWindow as Window;

            InitLangugeResource();
            initValues();
            initUIElement();
            initConfigValues();

            // Sheet reading is put off until the Loaded dispatcher priority, so the list box and
            // alert controls are ready before they are filled or shown.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() => {
                if (readItemListBox() == 0)
                {
                    // A count of zero means no valid cells, so nothing can be picked.
                    // readItemListBox has already disabled OK, and Select is disabled here too.
                    this.alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    this.selectButton.IsEnabled = false;
                    return;
                }
            }));
        }

        /// <summary>
        /// 언어에 맞게 화면 구성 정보를 로딩 합니다.
        /// </summary>
        private void InitLangugeResource()
        {
            this.titleTextBlock.Text = ResourceManager.resources.GetString("menuNormalDistTest");
            this.textBlock.Text = ResourceManager.resources.GetString("textBlockVariables");
            this.textBlock1.Text = ResourceManager.resources.GetString("textBlockPercentileLines");
            this.noneRadioButton.Content = ResourceManager.resources.GetString("radioButtonNone");
            this.atYRadioButton.Content = ResourceManager.resources.GetString("radioButtonAtY");
            this.atDataRadioButton.Content = ResourceManager.resources.GetString("radioButtonAtDataValues");
            this.textBlock2.Text = ResourceManager.resources.GetString("textBlockTestsForNormality");
            this.andersonRadioButton.Content = ResourceManager.resources.GetString("radioButtonAndersonDarling");
            this.ryanRadioButton.Content = ResourceManager.resources.GetString("radioButtonRyanJoiner");
            this.kolmogorovRadioButton.Content = ResourceManager.resources.GetString("radioButtonKolmogorovSmirnov");
            this.textBlock3.Text = ResourceManager.resources.GetString("textBlockTitle");
            this.selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// 이전에 저장된 Config Element의 값을 로딩 합니다.
        /// </summary>
        /// <returns></returns>
        private bool initConfigValues()
        {
            // Fills the inputs with the last saved variable and title. The variable is not checked
            // against the sheet until focus leaves the box or OK is pressed.
            this.variableTextBox.Text = this.configElement.Variable.Value;
            this.titleTextBox.Text = this.configElement.Title.Value;
            return true;
        } // private bool initConfigValues()


        /// <summary>
        /// 부모 윈도우 객체, UI Control 초기화 전에 수행되어야 할 일반 변수들을 초기화 합니다.
        /// </summary>
        private void initValues()
        {
            this.variableTextBoxOrigThickness = this.variableTextBox.BorderThickness;
            this.variableTextBoxOrigBrush = this.variableTextBox.BorderBrush;
        } // private void initValues()


        /// <summary>
        /// 윈도우 오픈시 UI 콘트롤의 값을 초기화 해줍니다.
        /// </summary>
        private void initUIElement()
        {
            // The alert area starts hidden. The two percentile text boxes stay disabled until
            // their radio buttons are checked.
            this.alertTextBlock.Visibility = System.Windows.Visibility.Collapsed;
            this.atYTextBox.IsEnabled = false;
            this.atDataTextBox.IsEnabled = false;
        }
        #endregion LifeCycle Functions


        #region Private Functions

        /// <summary>
        /// 좌측의 ListBox를 읽어 들입니다.
        /// </summary>
        /// <returns></returns>
        private int readItemListBox()
        {
            // Only the backing list is cleared, not itemListBox.Items. A second call would add the
            // rows again to the list box.
            this.listItemContainer.Clear();

            Worksheet sheet = SheetManager.getCurSheet();

            // This call also fills SheetManager.sheetAllValidCells, which the loop below walks. On
            // failure, OK is disabled and zero is returned.
            if (!SheetManager.setCurrentAllValidContents(sheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                this.okButton.IsEnabled = false;
                return 0;
            }

            // Keeps one entry per column. A column is added the first time any of its valid cells
            // is seen, and later cells in that column are skipped.
            foreach (Cell cell in SheetManager.sheetAllValidCells)
            {
                int curColumn = cell.Column;
                bool alreadyInserted = false;

                foreach (Tuple<int, string, string> tuple in this.listItemContainer)
                {
                    if (tuple.Item1 == curColumn)
                    {
                        alreadyInserted = true;
                    }
                } // foreach (Tuple<int, string> tuple in listItemContainer)

                if (alreadyInserted == false)
                {
                    string headerText = sheet.ColumnHeaders[curColumn].Text;

                    if (headerText == null)
                    {
                        // With no header text, the column letters are taken from the cell address.
                        // The lazy group stops before the first digit run, so "AB12" gives "AB".
                        headerText = Regex.Match(cell.Address.ToString(), @"(.*?)([0-9]+)").Groups[1].ToString();
                    } // if (sheet.ColumnHeaders[curColumn] == null)


                    string valueText = string.Empty;

                    try
                    {
                        // Row 0 is treated as the column's name. For example, a column B with
                        // "Height" in its first row yields (1, "B", "Height"), using the control's
                        // zero-based column index.
                        if (sheet.Cells[0, curColumn].Data != null)
                        {
                            valueText = sheet.Cells[0, curColumn].Data.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }


                    Tuple<int, string, string> tupleItem = new Tuple<int, string, string>(curColumn, headerText, valueText);
                    this.listItemContainer.Add(tupleItem);
                } // if (alreadyInserted == false)
            } // foreach (Cell cell in SheetManager.sheetAllValidCells)

            // Sorting by column index makes list box positions match list indexes.
            // itemListBox_MouseDoubleClick and selectButton_Click rely on this when they index
            // listItemContainer by SelectedIndex.
            this.listItemContainer = this.listItemContainer.OrderBy(x => x.Item1).ToList();

            foreach (Tuple<int, string, string> tupleItem in this.listItemContainer)
            {
                ListBoxItem item = new ListBoxItem();
                // Pads the header to six characters so the values line up, for example "B" becomes
                // "B     Height". Headers longer than six are not cut.
                item.Content = tupleItem.Item2.PadRight(6) + tupleItem.Item3.ToString();
                this.itemListBox.Items.Add(item);
            }

            return this.listItemContainer.Count;
        } // private int readItemListBox()

        #endregion Private Functions


        #region Event Functions

        /// <summary>
        /// [X] 버튼이 눌러 짐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Cancel 버튼이 눌러짐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// 입력 폼에 입력된 항목을 점검 합니다.
        /// <para>열 번호가 있는지 확인 합니다.</para>
        /// </summary>
        /// <returns></returns>
        bool checkValidation(string variable)
        {
            // Passes if TextboxTool finds the text among the column entries collected by
            // readItemListBox.
            if (TextboxTool.isColumnItem(this.listItemContainer, variable))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// OK 버튼 클릭시 발생
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // An empty list means the sheet had nothing to offer, so OK does nothing.
            if (this.listItemContainer.Count == 0)
            {
                return;
            }

            if (!this.checkValidation(this.variableTextBox.Text))
            {
                this.alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                // The error border set here stays until alertTextBlockState(false) is called,
                // which restores the original border.
                TextboxTool.setErrorTextBox(this.variableTextBox);
                return;
            }

            this.alertTextBlockState(false);

            List<string> dataStrArray = new List<string>();
            // Re-reads the current sheet's valid cells first, so the column data below comes from
            // the sheet as it is now, not as it was when the window opened.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(this.listItemContainer, this.variableTextBox.Text), ref dataStrArray);

            // 변수의 값을 변경 할 수 있는 타입인지 점검
            if (CommonLibrary.Utils.CommonUtils.IsConvertToDouble(dataStrArray) == false)
            {
                this.alertTextBlockState(true, "입력된 시트의 데이터가 올바르지 않습니다.");
                return;
            }

            //값을 저장 한다.
            this.configElement.Variable.Value = this.variableTextBox.Text;
            this.configElement.Title.Value = this.titleTextBox.Text;

            try
            {
                DistributionTestNormalInput inputData = new DistributionTestNormalInput();

                // Fixed settings: normal distribution, a 0.95 confidence level sent as a string,
                // and a set estimation method. The radio button choices on the form are not read
                // here.
                inputData.DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL;
                inputData.ConfidenceLevel = "0.95";
                inputData.EstimatedMode = (int)QI_PROBABILITY_ESTIMATE_METHOD.QI_EST_MTHD_MD;
                inputData.Values = dataStrArray;

                // .Result blocks the UI thread until the engine reply arrives.
                DistributionTestNormalOutput result = this.mainWindow.WebClient.DistributionTestNormalAsync(inputData).Result;

                // A reply code other than QI_SUCCESS shows the engine's message and keeps the
                // dialog open so the user can retry.
                if (result.Code != Constant.QI_SUCCESS)
                {
                    log.Error(result.Message);
                    this.alertTextBlockState(true, result.Message);
                    return;
                }            

                BasicStatisticsNormalityTestWindow.UserInput data = new BasicStatisticsNormalityTestWindow.UserInput();

                data.title = this.titleTextBox.Text;
                data.variable = this.variableTextBox.Text;

                // 엔진 출력 묶음 구조체
                int addedId = ProjectManager.GetNewId();
                EngineFunctionType functionType = EngineFunctionType.NORMALITY_TEST;
                // The chart parameters combine the engine contents with the user input, marked as
                // launched from this single menu.
                BasicStatisticsNormalityTestChartParams elementParams = new BasicStatisticsNormalityTestChartParams(result.Contents, data, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu);
                BasicStatisticsNormalityTestChartUserControl userControl = new BasicStatisticsNormalityTestChartUserControl(elementParams);
                // JsonKey is the parameter class name and JsonString is those parameters
                // serialized, which is the pair the main window receives with the control.
                EngineResult engineResult = new EngineResult
                {
                    Id = addedId,
                    EngineFunctionType = functionType,
                    Title = userControl.titleTextBlock.Text,
                    JsonKey = elementParams.GetType().Name,
                    JsonString = Newtonsoft.Json.JsonConvert.SerializeObject(elementParams)
                };

                this.mainWindow.EngineResultAdd(engineResult, userControl);
            }
            catch (QdaEngineException ex)
            {
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
                return;
            }

            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 차트를 표시합니다.");
            ResponseManager.SetStateTextAsync("Normality Test Chart를 표시합니다.", StateTextType.NORMAL);
            // The dialog closes only after a result has been added to the main window.
            this.Close();
        }


        /// <summary>
        /// 전체 판넬에 마우스 DOWN 발생시 윈도우 이동
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the borderless window be dragged from anywhere with the left button.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }


        /// <summary>
        /// 리스트 박스상의 항목을 더블클릭 하면 발생
        /// Variable textbox에 클릭된 항목의 값을 설정함
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBox itemListBox = sender as ListBox;

            if (itemListBox == null)
            {
                log.Error("sender 객체를 취득 할 수 없습니다.");
                return;
            } // if (lisboxItem == null)


            // SelectedIndex is -1 when the double-click did not land on an item.
            if (itemListBox.SelectedIndex == -1)
            {
                return;
            } // if (BasicStatisticListBox.SelectedIndex == -1)

            // Item1 = column index, Item2 = header Text, Item3 = value text
            Tuple<int, string, string> tuples = this.listItemContainer[itemListBox.SelectedIndex];

            // Prefers the row-0 value as the variable name and falls back to the column header
            // when the first row is empty.
            if (tuples.Item3 != string.Empty)
            {
                this.variableTextBox.Text = tuples.Item3;
            }
            else
            {
                this.variableTextBox.Text = tuples.Item2;
            }

            // A valid pick clears any earlier alert and error border.
            this.alertTextBlockState(false);
        }


        /// <summary>
        /// Variable 텍스트 박스 포커스를 잃을 시 발생, 값의 유호성 검사
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void variableTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;

            if (textBox == null)
            {
                log.Error("sender 객체를 취득 할 수 없습니다.");
                return;
            }

            // Shows an alert for an unknown variable but does not set the error border. Only
            // okButton_Click does that.
            if (!TextboxTool.isColumnItem(this.listItemContainer, textBox.Text))
            {
                this.alertTextBlockState(true, "Variable 값이 올바르지 않습니다.");
                return;
            }

            this.alertTextBlockState(false);
        }


        /// <summary>
        /// Variable 입력 텍스트박스에 엔터 입력시 발생, 포커스 LostFocus 발생 시키는 역할
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void variableTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                TextBox textBox = sender as TextBox;

                if (textBox == null)
                {
                    log.Error("sender 객체를 취득 할 수 없습니다.");
                    return;
                }

                // Raises LostFocus by hand so Enter runs the same check without moving focus.
                textBox.RaiseEvent(new RoutedEventArgs(TextBox.LostFocusEvent));
            }
        }


        /// <summary>
        /// Select 버튼 클릭시 발생
        /// Variable Textbox의 값을 설정함
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            // With no selection, Select leaves the variable box as it is.
            if (this.itemListBox.SelectedIndex == -1)
            {
                return;
            }

            // Item1 = column index, Item2 = header Text, Item3 = value text
            Tuple<int, string, string> tuples = this.listItemContainer[this.itemListBox.SelectedIndex];

            // Same choice as the double-click path: the row-0 value if present, otherwise the
            // header.
            if (tuples.Item3 != string.Empty)
            {
                this.variableTextBox.Text = tuples.Item3;
            }
            else
            {
                this.variableTextBox.Text = tuples.Item2;
            }

            this.alertTextBlockState(false);
        }


        /// <summary>
        /// alert Text Block 상태 설정
        /// </summary>
        /// <param name="boolean"></param>
        /// <param name="message"></param>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Showing an alert sets its text. Hiding it clears the text and also undoes any error
            // border on the variable box.
            if (isVisible == true)
            {
                this.alertTextBlock.Visibility = System.Windows.Visibility.Visible;
                this.alertTextBlock.Text = message;
            }
            else
            {
                this.alertTextBlock.Visibility = System.Windows.Visibility.Collapsed;
                this.alertTextBlock.Text = string.Empty;

                this.resetVariableTextBox();
            } // if (boolean == true) else
        }// private void alertTextBlockState(bool boolean, string message = "")


        /// <summary>
        /// Variable TextBox의 Setting 정보를 초기화 합니다.
        /// </summary>
        private void resetVariableTextBox()
        {
            // Uses the values saved in initValues. If called before initValues, it would set the
            // border to the property defaults instead.
            this.variableTextBox.BorderBrush = this.variableTextBoxOrigBrush;
            this.variableTextBox.BorderThickness = this.variableTextBoxOrigThickness;
        }

        /// <summary>
        /// Each percentile radio button turns its own text box on when checked and off when
        /// unchecked.
        /// </summary>
        private void atYRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.atYTextBox.IsEnabled = true;
        }

        private void atYRadioButton_Unchecked(object sender, RoutedEventArgs e)
        {
            this.atYTextBox.IsEnabled = false;
        }

        private void atDataRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.atDataTextBox.IsEnabled = true;
        }

        private void atDataRadioButton_Unchecked(object sender, RoutedEventArgs e)
        {
            this.atDataTextBox.IsEnabled = false;
        }
        #endregion Event Functions
    } // public partial class BasicStatisticsNormalityTestWindow : Window
} // namespace QI4A
