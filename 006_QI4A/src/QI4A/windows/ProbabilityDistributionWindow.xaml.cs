/*
 * Opens a dialog that applies one of seven probability distributions (uniform, normal, gamma,
 * triangular, exponential, lognormal or Weibull) to a sheet column and writes the results into
 * another column. The constructor picks the matching option block from the project config by type,
 * fills labels and option boxes from it, then lists the sheet's columns once the window has
 * loaded. The user double-clicks or selects list items to fill the input and output boxes in turn;
 * a two-entry queue tracks which box is filled next and which one is highlighted. On OK, the
 * window copies the options back into the config element, validates them, sends the input column
 * to the engine client for PDF, CDF or inverse CDF, and writes the returned values to the output
 * column. Closing the window by any path copies the option boxes back into the config element
 * again.
 */
using CommonQILibrary.Models;
using NLog;
using QI4A.Classes;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using unvell.ReoGrid;

namespace QI4A
{
    /// <summary>
    /// ProbabilityDistributionWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ProbabilityDistributionWindow : Window
    {
        //-----------------------------------------------------------//
        // log
        //-----------------------------------------------------------//
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        //-----------------------------------------------------------//
        // member
        //-----------------------------------------------------------//
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        //-----------------------------------------------------------//
        // perbability distribution's type
        //-----------------------------------------------------------//
        public ProbabilityDistributionType type { get; private set; }

        //-----------------------------------------------------------//
        // config element
        //-----------------------------------------------------------//
        public ProbabilityDistributionOption configElement { get; set; }

        //-----------------------------------------------------------//
        // list item container
        //-----------------------------------------------------------//
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();

        //-----------------------------------------------------------//
        // text box information to store original values.
        //-----------------------------------------------------------//
        class OrigTextBoxInfo
        {
            /// <summary>
            /// Border brush snapshot taken from inputItemTextBox in initValues, before any
            /// highlight is applied; TextboxTool.resetTextBox uses it to undo error styling on a
            /// filled box.
            /// </summary>
            public Brush borderBrush;
            /// <summary>
            /// Background snapshot; targetTextBoxGoNext and Window_MouseMove put it back on any box
            /// that stops being the highlighted target.
            /// </summary>
            public Brush backgroundBrush;
            /// <summary>
            /// Border thickness snapshot, passed together with the border brush when a filled box
            /// has its error styling reset.
            /// </summary>
            public Thickness thickness;
        }

        //-----------------------------------------------------------//
        // text box information to store original values.
        //-----------------------------------------------------------//
        OrigTextBoxInfo origTextBoxInfo = new OrigTextBoxInfo();

        //-----------------------------------------------------------//
        //  text box's queue
        //-----------------------------------------------------------//
        private Queue<TextBox> targetTextBox = new Queue<TextBox>();


        //-----------------------------------------------------------//
        //-----------------------------------------------------------//
        public ProbabilityDistributionWindow(ProbabilityDistributionType _type)
        {
            // InitializeComponent has to come first because every later step reads or writes named
            // XAML controls. The mainWindow field is already set by its initializer, and Single()
            // throws unless exactly one MainWindow is open.
            InitializeComponent();
            Owner = mainWindow;
            // The type must be stored before InitLangugeResource and initValues run, because both
            // switch on it to pick the title and the config block.
            type = _type;

            InitLangugeResource();

            // initValues must run before optionValueInit: it assigns configElement and takes the
            // brush snapshot, and optionValueInit reads configElement straight away.
            initValues();

            // A failed option setup is only logged at debug level; the window still opens, with
            // whatever labels and values were set before the exception.
            if (optionValueInit() == false)
            {
                log.Debug("초기값을 입력하지 못했습니다.");
            }

            // Runs after the option boxes hold their initial config values, so the error handling
            // it installs sees the boxes in their loaded state.
            TextboxErrorControl.MakeTextboxErrorControl(this);

            // read sheet's column items
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() => {
                //-----------------------------------------------------------//
                // read item list box
                //-----------------------------------------------------------//
                if (readItemListBox() == 0)
                {
                    // This runs in a callback queued at Loaded dispatcher priority, so the sheet
                    // is read only after construction returns and layout has been processed. When
                    // zero columns come back, the alert is shown and the select button is disabled
                    // so nothing can be picked.
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");

                    // Double-clicking the list still works here, but the list is empty, so
                    // addColumnNameToTextBox stops at its no-selection check.
                    selectButton.IsEnabled = false;
                }
            }));
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 언어를 리소스로 초기화를 한다.
        /// </summary>
        //-----------------------------------------------------------//
        private void InitLangugeResource()
        {
            //-----------------------------------------------------------//
            // Title
            //-----------------------------------------------------------//
            switch (type) {
                // Each distribution type maps to its own menu resource string. There is no default
                // branch, so a type not listed keeps the title text from the XAML, and the suffix
                // below is still appended to it.
                case ProbabilityDistributionType.Uniform:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuUniform");
                    break;
                case ProbabilityDistributionType.Normal:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuNormal");
                    break;
                case ProbabilityDistributionType.Gamma:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuGamma");
                    break;
                case ProbabilityDistributionType.Triangular:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuTriangular");
                    break;
                case ProbabilityDistributionType.Exponential:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuExponential");
                    break;
                case ProbabilityDistributionType.Lognormal:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuLognormal");
                    break;
                case ProbabilityDistributionType.Weibull:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuWeibull");
                    break;

            }
            // The suffix is appended after the switch, so every title ends with it, including one
            // left from the XAML.
            titleTextBlock.Text += " 분포";
            // The three radio buttons pick the calculation mode that setOptionValue later stores
            // as PDF, CDF or inverse CDF.
            probabilityRadioButton.Content = ResourceManager.resources.GetString("radioButtonProbability");
            cumulativeColumnRadioButton.Content = ResourceManager.resources.GetString("radioButtonCumulativeColumn");
            inverseRadioButton.Content = ResourceManager.resources.GetString("radioButtonInverse");

            // These two combo items are only visible for exponential, Weibull and gamma;
            // okButton_Click compares the selected item to them to decide whether Option1 is sent
            // as scale or as failure rate.
            ScaleComboBoxItem.Content = ResourceManager.resources.GetString("textBlockScale");
            FailureRateComboBoxItem.Content = ResourceManager.resources.GetString("textBlockFailureRate");

            // Labels for the input column box, the output column box and the decimal place box.
            textBlock.Text = ResourceManager.resources.GetString("inputItemTextBlock");
            textBlock1.Text = ResourceManager.resources.GetString("outputItemTextBlock");
            textBlock2.Text = ResourceManager.resources.GetString("decimalPlaceTextBlock");

            // Labels for the select, OK and cancel buttons, all taken from the same resource
            // manager.
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 옵션값을 초기화한다.
        /// </summary>
        //-----------------------------------------------------------//
        private bool optionValueInit()
        {
            try
            {
                // InputTypeCount decides how many option boxes are used. A value that
                // Convert.ToInt32 cannot convert throws, and the catch below turns that into a
                // false return.
                int inputTypeCount = Convert.ToInt32(configElement.InputTypeCount.Value);
                switch (inputTypeCount)
                {
                    // Two parameters: the third option row is hidden and only Option1 and Option2
                    // are loaded.
                    case 2:
                        {
                            // Hidden, not Collapsed, keeps the row's layout space, so the dialog
                            // keeps the same size for two-parameter and three-parameter types.
                            option3Grid.Visibility = Visibility.Hidden;

                            // The resource key is "textBlock" plus the option name with spaces
                            // removed, so a name such as "Standard Deviation" looks up
                            // "textBlockStandardDeviation".
                            optionTextBlock1.Text = ResourceManager.resources.GetString("textBlock" + configElement.Option1.Name.Replace(" ", ""));
                            optionTextBlock2.Text = ResourceManager.resources.GetString("textBlock" + configElement.Option2.Name.Replace(" ", ""));

                            optionTextBox1.Text = configElement.Option1.Value;
                            optionTextBox2.Text = configElement.Option2.Value;
                            break;
                        }
                    // Three parameters: all three option rows are labelled and loaded from Option1
                    // to Option3.
                    case 3:
                        {
                            // Lognormal gets fixed labels for its first two options, which are
                            // then read as the mean and standard deviation of ln(X); its third
                            // label still comes from the config name.
                            if (type.Equals(ProbabilityDistributionType.Lognormal))
                            {
                                optionTextBlock1.Text = "ln(X) " + ResourceManager.resources.GetString("textBlockMean");
                                optionTextBlock2.Text = "ln(X) " + ResourceManager.resources.GetString("textBlockStandardDeviation");
                                optionTextBlock3.Text = ResourceManager.resources.GetString("textBlock" + configElement.Option3.Name.Replace(" ", ""));
                            }
                            else
                            {
                                optionTextBlock1.Text = ResourceManager.resources.GetString("textBlock" + configElement.Option1.Name.Replace(" ", ""));
                                optionTextBlock2.Text = ResourceManager.resources.GetString("textBlock" + configElement.Option2.Name.Replace(" ", ""));
                                optionTextBlock3.Text = ResourceManager.resources.GetString("textBlock" + configElement.Option3.Name.Replace(" ", ""));
                            }
                            // The box values are the raw config strings; nothing is parsed or
                            // checked here, and checkValidation does that only when OK is pressed.
                            optionTextBox1.Text = configElement.Option1.Value;
                            optionTextBox2.Text = configElement.Option2.Value;
                            optionTextBox3.Text = configElement.Option3.Value;
                            break;
                        }
                }
                // The decimal place is loaded whatever the input count, including counts other
                // than 2 or 3, which leave the option boxes untouched.
                decimalPlaceTextBox.Text = configElement.DecimalPlace.Value;

                // Types whose first option is a single fixed quantity show a plain label. Types
                // whose first option can be either scale or failure rate hide that label and show
                // the combo box in its place.
                switch (type)
                {
                    case ProbabilityDistributionType.Uniform:
                    case ProbabilityDistributionType.Normal:
                    case ProbabilityDistributionType.Lognormal:
                    case ProbabilityDistributionType.Triangular:
                        scaleAndFailureRateComboBox.Visibility = Visibility.Collapsed;
                        optionTextBlock1.Visibility = Visibility.Visible;
                        break;
                    case ProbabilityDistributionType.Exponential:
                    case ProbabilityDistributionType.Weibull:
                    case ProbabilityDistributionType.Gamma:
                        // For these three types the combo box stands in for the first label; its
                        // selection decides which request field receives Option1 on OK.
                        scaleAndFailureRateComboBox.Visibility = Visibility.Visible;
                        optionTextBlock1.Visibility = Visibility.Collapsed;
                        break;
                }

            }
            catch (Exception e)
            {
                // Any exception, such as a null configElement or an unconvertible count, is
                // logged. Controls set before the failure keep their new values.
                log.Error(e);
                return false;
            }
            return true;
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 초기값을 설정한다.
        /// </summary>
        //-----------------------------------------------------------//
        private void initValues()
        {
            // The order of enqueueing sets the cycle: the input box is the first target, then the
            // output box, then back to the input box.
            targetTextBox.Enqueue(inputItemTextBox);
            targetTextBox.Enqueue(outputItemTextBox);

            // The snapshot is taken from the input box before anything changes its look, so it
            // holds the XAML defaults that all later restores go back to.
            origTextBoxInfo.borderBrush = inputItemTextBox.BorderBrush;
            origTextBoxInfo.backgroundBrush = inputItemTextBox.Background;
            origTextBoxInfo.thickness = inputItemTextBox.BorderThickness;

            // All seven distribution option blocks sit under this one config node, so this window
            // reads and writes that config through configElement.
            ProbabilityDistribution configs = ProjectManager.Config.Qda.BasicStatistics.ProbabilityDistribution;

            // The type selects which block configElement points to. The default branch leaves
            // configElement null, so optionValueInit then throws and returns false.
            switch (type)
            {
                case ProbabilityDistributionType.Uniform:
                    configElement = configs.Uniform;
                    break;
                case ProbabilityDistributionType.Normal:
                    configElement = configs.Normal;
                    break;
                case ProbabilityDistributionType.Gamma:
                    configElement = configs.Gamma;
                    break;
                case ProbabilityDistributionType.Triangular:
                    configElement = configs.Triangular;
                    break;
                case ProbabilityDistributionType.Exponential:
                    configElement = configs.Exponential;
                    break;
                case ProbabilityDistributionType.Lognormal:
                    configElement = configs.Lognormal;
                    break;
                case ProbabilityDistributionType.Weibull:
                    configElement = configs.Weibull;
                    break;
                default:
                    break;
            }
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 옵션 값을 config 객체에 저장한다.
        /// </summary>
        //-----------------------------------------------------------//
        private bool setOptionValue()
        {
            try
            {
                // Exactly one checked radio button sets the mode. If none is checked, the mode
                // already stored in the config stays as it was.
                if (probabilityRadioButton.IsChecked == true)
                {
                    configElement.ProbabilityCalculationMode.Value = (int)ProbabilityCalculationModeType.PDF;
                }
                else if (cumulativeColumnRadioButton.IsChecked == true)
                {
                    configElement.ProbabilityCalculationMode.Value = (int)ProbabilityCalculationModeType.CDF;
                }
                else if (inverseRadioButton.IsChecked == true)
                {
                    configElement.ProbabilityCalculationMode.Value = (int)ProbabilityCalculationModeType.InverseCDF;
                }
                // The decimal place is stored as the raw text from the box; it goes to the engine
                // unchanged in every request.
                configElement.DecimalPlace.Value = decimalPlaceTextBox.Text;
                

                // As in optionValueInit, the count decides whether two or three option boxes are
                // copied; other counts copy none.
                int inputTypeCount = Convert.ToInt32(configElement.InputTypeCount.Value);

                switch (inputTypeCount)
                {
                    case 2:
                        {
                            configElement.Option1.Value = optionTextBox1.Text;
                            configElement.Option2.Value = optionTextBox2.Text;

                            break;
                        }
                    case 3:
                        {
                            configElement.Option1.Value = optionTextBox1.Text;
                            configElement.Option2.Value = optionTextBox2.Text;
                            configElement.Option3.Value = optionTextBox3.Text;

                            break;
                        }
                }
            }
            catch (Exception e)
            {
                // An exception here is logged and reported as false; okButton_Click only logs that
                // and goes on to validate whatever values are stored.
                log.Error(e);
                return false;
            }
            return true;
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 리스트박스 아이템을 설정한다.
        /// </summary>
        //-----------------------------------------------------------//
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The handler is meant for the item list box; any other sender is logged and ignored.
            if (!(sender is ListBox))
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            
            // add the column name to the text box
            addColumnNameToTextBox();
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 리스트박스 아이템을 텍스트박스에 추가한다.
        /// </summary>
        //-----------------------------------------------------------//
        private void addColumnNameToTextBox()
        {

            // SelectedIndex is -1 when nothing is selected; the alert explains this, and neither
            // target box nor queue changes.
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            // The list box index is used directly as an index into listItemContainer. This relies
            // on readItemListBox adding one list box item per container entry, in the same order.
            SheetManager.ColumnItemForList listItem = listItemContainer[itemListBox.SelectedIndex];

            // Peek leaves the current target at the front of the queue; targetTextBoxGoNext moves
            // it after the text is set.
            TextBox target = targetTextBox.Peek();
            // Column data is preferred when it is not empty; otherwise the column name is written
            // into the target box.
            if (listItem.columnData != string.Empty)
            {    // Conmtents가 있으면 Contents를 입력
                target.Text = listItem.columnData;
            }
            else
            {    // Contetns가 없으면 Column Name을 입력
                target.Text = listItem.columnName;
            }
            // Filling a box clears any error border that validation may have set on it, using the
            // original brush and thickness.
            TextboxTool.resetTextBox(target, origTextBoxInfo.borderBrush, origTextBoxInfo.thickness);

            // target text box changed next text box
            targetTextBoxGoNext();

            // After a successful fill the queue has been rotated to the next box, and any earlier
            // alert is cleared.
            alertTextBlockState(false, "");
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 하단알림 TextBlock 객체의 상태를 변경한다.
        /// </summary>
        //-----------------------------------------------------------//
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Visible shows the message text; the message defaults to empty when the caller passes
            // none.
            if (isVisible)
            {
                alertTextBlock.Visibility = Visibility.Visible;
                alertTextBlock.Text = message;
            }
            else
            {
                // Hidden, not Collapsed, keeps the alert's space in the layout, so showing or
                // hiding it does not shift the other controls.
                alertTextBlock.Visibility = Visibility.Hidden;
                alertTextBlock.Text = string.Empty;
            }

        }

        //-----------------------------------------------------------//
        /// <summary>
        /// text block을 만든다.
        /// </summary>
        /// <returns></returns>
        //-----------------------------------------------------------//
        private Border makeBorderTextBlock(string text)
        {
            // Builds a silver, rounded chip that shows the given text as black, centered, padded
            // text.
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Foreground = Brushes.Black;
            textBlock.Padding = new Thickness(5, 2, 5, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;

            // The TextBlock is the Border's direct child; border_MouseLeftButtonDown and
            // getSelectColumnList both rely on that shape to read the text back.
            Border border = new Border()
            {
                Child = textBlock,
                Background = Brushes.Silver,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(3)
            };
            // Clicking a chip with the left button runs border_MouseLeftButtonDown, which removes
            // that chip from its WrapPanel.
            border.MouseLeftButtonDown += border_MouseLeftButtonDown;

            return border;
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 아이템 리스트박스의 정보를 읽어온다.
        /// </summary>
        /// <returns>컬럼 아이템의 개수</returns>
        //-----------------------------------------------------------//
        private int readItemListBox()
        {
            // The container is cleared and then replaced below by the list that SheetManager
            // returns.
            listItemContainer.Clear();
            SheetManager.getCurSheet();

            try {
                // Each returned column becomes one list box item, added in container order;
                // addColumnNameToTextBox depends on that order.
                listItemContainer = SheetManager.getColumnItemForListColumnHeadersList();
                foreach (SheetManager.ColumnItemForList item in listItemContainer)
                {
                    ListBoxItem lbi = new ListBoxItem();
                    // The name is padded to at least six characters before the data is appended,
                    // so "A" becomes "A" followed by five spaces and then the data. Longer names
                    // are not cut.
                    lbi.Content = item.columnName.PadRight(6) + item.columnData.ToString();

                    itemListBox.Items.Add(lbi);
                }
            }
            catch(Exception e)
            {
                log.Error(e);
                // Any exception while reading is logged and returns -1, which differs from the 0
                // returned for a sheet with no columns.
                return -1;
            }
            // The return value is the number of columns read, which the constructor compares
            // against zero.
            return listItemContainer.Count;
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// border가 왼쪽 버튼 down 이벤트가 발생하면 발생한다.
        /// </summary>
        //-----------------------------------------------------------//
        void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The sender must be a Border whose child is a TextBlock and whose parent is a
            // WrapPanel; if any step fails, the click is ignored.
            Border border = sender as Border;
            if (border == null)
            {
                return;
            }

            TextBlock txtBlock = border.Child as TextBlock;
            if (txtBlock == null)
            {
                return;
            }

            // The chip is located in its parent panel by text, not by reference, so the first chip
            // with equal text is the one removed.
            WrapPanel wrapPanel = border.Parent as WrapPanel;
            if (wrapPanel == null)
            {
                return;
            }

            // The foreach casts every child of the panel to Border, so the panel is expected to
            // hold only chips built by makeBorderTextBlock.
            foreach (Border childBorder in wrapPanel.Children)
			{
                TextBlock txtBlockChild = childBorder.Child as TextBlock;
                if (txtBlockChild == null)
                {
                    // Reaching a child without a TextBlock stops the search, so chips after it are
                    // never checked.
                    return;
                }

                // 해당 컬럼을 텍스트박스에서 찾았으면
                if (txtBlockChild.Text.Equals(txtBlock.Text))
                {
                    // The method returns right after Remove, so the foreach never continues over
                    // the collection it has just changed.
                    wrapPanel.Children.Remove(childBorder);
                    return;
                }
            }
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 옵션값의 유효성을 검사하기위한 텍스트박스를 객체로 잡게하고 타겟 텍스트박스를 다음 객체를 선정한다.
        /// </summary>
        //-----------------------------------------------------------//
        private TextBox targetTextBoxGoNext()
        {
            // Rotates the two-box queue. Starting from [input, output], input is dequeued and
            // enqueued again, giving [output, input]; input gets its original background back and
            // output gets the target highlight.
            TextBox target = targetTextBox.Dequeue();
            targetTextBox.Enqueue(target);

            target.Background = origTextBoxInfo.backgroundBrush;
            // The new front of the queue is the box the next selected column will fill, so only it
            // gets the highlight.
            targetTextBox.Peek().Background = ResourceManager.TargetTextBoxBackGroundBrush;

            // The returned box is the previous target, not the new one; the callers here do not
            // use the value.
            return target;
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// okButton이 이벤트가 발생했을 때
        /// </summary>
        //-----------------------------------------------------------//
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Collects the sheet column indexes to write the results to; only the output column is
            // added, just before writing.
            List<int> columnIndexList = new List<int>();

            // 시트가 열려있지 않으면 취소한다.
            if (listItemContainer.Count == 0)
            {
                // An empty container means no sheet columns were read, so OK does nothing and
                // shows no message.
                return;
            }

            // Both boxes must hold a column before running; the engine needs the input column and
            // the output needs a place to go.
            if (inputItemTextBox.Text == "" || outputItemTextBox.Text == "")
            {
                alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return;
            }

            // Clears any earlier alert before the option checks, so only a message from this run
            // is shown.
            alertTextBlockState(false, "");

            //-----------------------------------------------------------//
            // option 설정
            //-----------------------------------------------------------//
            if (setOptionValue() == false)
            {
                // A failure to store options is only logged; validation then runs on the values
                // already stored in the config.
                log.Debug("옵션값을 저장하지 못했습니다.");
            }

            // 옵션값을 검사한다.
            if (checkValidation(type) == false)
            {
                // checkValidation has already marked the bad boxes and shown its message, or
                // logged a parse error, so OK just stops here.
                log.Debug("옵션값이 올바르지 않습니다.");
                return;
            }

            //-----------------------------------------------------------//
            // 텍스트 박스로부터 절대(공백이 포함되지 않은)값을 가져온다.
            // column1을 배열에 넣는다.
            //-----------------------------------------------------------//
            List<string> column = new List<string>();
            // Refreshes the current sheet's valid contents first, so the column read on the next
            // line reflects the sheet as it is now.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            // The input box text is mapped back to a column index through listItemContainer, and
            // that column's valid values are collected as strings.
            SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, inputItemTextBox.Text), ref column);
            // With no values in the input column there is nothing to send, so the alert is shown
            // and no request is made.
            if (column.Count == 0)
            {
                alertTextBlockState(true, "입력한 컬럼의 데이터가 없습니다.");
                return;
            }

            // Starts empty; a type that matches no branch below leaves it empty, so an empty table
            // is written to the output column.
            IList<string> results = new List<string>();

            try
            {
                // Dispatch is two-level: distribution type first, then calculation mode. Every
                // leaf builds its own request type with the distribution code, the mode, the input
                // column, the options and the decimal place.
                switch (type)
                {
                    case ProbabilityDistributionType.Uniform:
                        {
                            // The stored mode is compared with the enum values cast to int; any
                            // other value takes the default branch, which logs and returns without
                            // writing anything.
                            switch (configElement.ProbabilityCalculationMode.Value)
                            {
                                case (int)ProbabilityCalculationModeType.PDF:
                                    {

                                        // Uniform: Option1 is sent as the minimum and Option2 as
                                        // the maximum; checkValidation has already required the
                                        // minimum to be below the maximum.
                                        CalculateProbabilityUniformPDFInput input = new CalculateProbabilityUniformPDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_UNIFORM,
                                            CalculateMode = (int)ProbabilityCalculationModeType.PDF,
                                            Values = column,
                                            MinValue = configElement.Option1.Value,
                                            MaxValue = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        // Result waits synchronously for the engine call, so the
                                        // window does not respond to input until the response
                                        // arrives.
                                        CalculateProbabilityUniformPDFOutput output = mainWindow.WebClient.CalculateProbabilityUniformPDFAsync(input).Result;
                                        // Any code other than QI_SUCCESS is logged and shown in
                                        // the alert, and the window stays open so the user can
                                        // change options and retry.
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        // On success the engine's calculated values become the
                                        // results, one per input value in whatever order the
                                        // engine returns.
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                // Same uniform parameters as the PDF branch, sent as a CDF
                                // request.
                                case (int)ProbabilityCalculationModeType.CDF:
                                    {
                                        CalculateProbabilityUniformCDFInput input = new CalculateProbabilityUniformCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_UNIFORM,
                                            CalculateMode = (int)ProbabilityCalculationModeType.CDF,
                                            Values = column,
                                            MinValue = configElement.Option1.Value,
                                            MaxValue = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityUniformCDFOutput output = mainWindow.WebClient.CalculateProbabilityUniformCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                // Same uniform parameters, sent as an inverse CDF request with the
                                // column values as inputs.
                                case (int)ProbabilityCalculationModeType.InverseCDF:
                                    {
                                        CalculateProbabilityUniformInverseCDFInput input = new CalculateProbabilityUniformInverseCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_UNIFORM,
                                            CalculateMode = (int)ProbabilityCalculationModeType.InverseCDF,
                                            Values = column,
                                            MinValue = configElement.Option1.Value,
                                            MaxValue = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityUniformInverseCDFOutput output = mainWindow.WebClient.CalculateProbabilityUniformInverseCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                // Reached when the stored mode is none of the three modes; the
                                // error is logged and the window stays open with no alert.
                                default:
                                    {
                                        log.Error("옵션값이 정상적으로 설정되지 않았습니다.");
                                        return;
                                    }
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Normal:
                        {
                            switch (configElement.ProbabilityCalculationMode.Value)
                            {
                                case (int)ProbabilityCalculationModeType.PDF:
                                    {

                                        // Normal: Option1 is sent as the mean and Option2 as the
                                        // standard deviation, which checkValidation has required
                                        // to be above zero.
                                        CalculateProbabilityNormalPDFInput input = new CalculateProbabilityNormalPDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.PDF,
                                            Values = column,
                                            Mean = configElement.Option1.Value,
                                            StandardDeviation = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityNormalPDFOutput output =  mainWindow.WebClient.CalculateProbabilityNormalPDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.CDF:
                                    {
                                        CalculateProbabilityNormalCDFInput input = new CalculateProbabilityNormalCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.CDF,
                                            Values = column,
                                            Mean = configElement.Option1.Value,
                                            StandardDeviation = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityNormalCDFOutput output =  mainWindow.WebClient.CalculateProbabilityNormalCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.InverseCDF:
                                    {
                                        CalculateProbabilityNormalInverseCDFInput input = new CalculateProbabilityNormalInverseCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.InverseCDF,
                                            Values = column,
                                            Mean = configElement.Option1.Value,
                                            StandardDeviation = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityNormalInverseCDFOutput output =  mainWindow.WebClient.CalculateProbabilityNormalInverseCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                default:
                                    {
                                        log.Error("옵션값이 정상적으로 설정되지 않았습니다.");
                                        return;
                                    }
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Exponential:
                        {
                            switch (configElement.ProbabilityCalculationMode.Value)
                            {
                                case (int)ProbabilityCalculationModeType.PDF:
                                    {

                                        // Exponential: Option1 goes to FailureRate or to Scale,
                                        // depending on which combo item is selected, and the other
                                        // field gets an empty string. With no item selected, both
                                        // are empty. Option2 is sent as the location.
                                        CalculateProbabilityExponentialPDFInput input = new CalculateProbabilityExponentialPDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_EXPONENTIAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.PDF,
                                            Values = column,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Location = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityExponentialPDFOutput output =  mainWindow.WebClient.CalculateProbabilityExponentialPDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.CDF:
                                    {
                                        // The CDF request uses the same scale or failure rate
                                        // choice from the combo box as the PDF request.
                                        CalculateProbabilityExponentialCDFInput input = new CalculateProbabilityExponentialCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_EXPONENTIAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.CDF,
                                            Values = column,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Location = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityExponentialCDFOutput output =  mainWindow.WebClient.CalculateProbabilityExponentialCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.InverseCDF:
                                    {
                                        // The inverse CDF request also takes the scale or failure
                                        // rate from the combo selection and the location from
                                        // Option2.
                                        CalculateProbabilityExponentialInverseCDFInput input = new CalculateProbabilityExponentialInverseCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_EXPONENTIAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.InverseCDF,
                                            Values = column,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Location = configElement.Option2.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityExponentialInverseCDFOutput output =  mainWindow.WebClient.CalculateProbabilityExponentialInverseCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                default:
                                    {
                                        log.Error("옵션값이 정상적으로 설정되지 않았습니다.");
                                        return;
                                    }
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Lognormal:
                        {
                            switch (configElement.ProbabilityCalculationMode.Value)
                            {
                                case (int)ProbabilityCalculationModeType.PDF:
                                    {

                                        // Lognormal: Option1 and Option2 are the mean and standard
                                        // deviation of ln(X), matching the labels set in
                                        // optionValueInit; Option3 is sent as the location.
                                        CalculateProbabilityLognormalPDFInput input = new CalculateProbabilityLognormalPDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_LOGNORMAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.PDF,
                                            Values = column,
                                            lnXMean = configElement.Option1.Value,
                                            lnXStandardDeviation = configElement.Option2.Value,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityLognormalPDFOutput output =  mainWindow.WebClient.CalculateProbabilityLognormalPDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.CDF:
                                    {
                                        CalculateProbabilityLognormalCDFInput input = new CalculateProbabilityLognormalCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_LOGNORMAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.CDF,
                                            Values = column,
                                            lnXMean = configElement.Option1.Value,
                                            lnXStandardDeviation = configElement.Option2.Value,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityLognormalCDFOutput output =  mainWindow.WebClient.CalculateProbabilityLognormalCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.InverseCDF:
                                    {
                                        CalculateProbabilityLognormalInverseCDFInput input = new CalculateProbabilityLognormalInverseCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_LOGNORMAL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.InverseCDF,
                                            Values = column,
                                            lnXMean = configElement.Option1.Value,
                                            lnXStandardDeviation = configElement.Option2.Value,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityLognormalInverseCDFOutput output =  mainWindow.WebClient.CalculateProbabilityLognormalInverseCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                default:
                                    {
                                        log.Error("옵션값이 정상적으로 설정되지 않았습니다.");
                                        return;
                                    }
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Triangular:
                        {
                            switch (configElement.ProbabilityCalculationMode.Value)
                            {
                                case (int)ProbabilityCalculationModeType.PDF:
                                    {

                                        // Triangular: Option1 is the minimum, Option2 the maximum
                                        // and Option3 the mode; checkValidation requires min < max
                                        // and min <= mode <= max.
                                        CalculateProbabilityTriangularPDFInput input = new CalculateProbabilityTriangularPDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_TRIANGULAR,
                                            CalculateMode = (int)ProbabilityCalculationModeType.PDF,
                                            Values = column,
                                            MinValue = configElement.Option1.Value,
                                            MaxValue = configElement.Option2.Value,
                                            Mode = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityTriangularPDFOutput output =  mainWindow.WebClient.CalculateProbabilityTriangularPDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.CDF:
                                    {
                                        CalculateProbabilityTriangularCDFInput input = new CalculateProbabilityTriangularCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_TRIANGULAR,
                                            CalculateMode = (int)ProbabilityCalculationModeType.CDF,
                                            Values = column,
                                            MinValue = configElement.Option1.Value,
                                            MaxValue = configElement.Option2.Value,
                                            Mode = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityTriangularCDFOutput output =  mainWindow.WebClient.CalculateProbabilityTriangularCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.InverseCDF:
                                    {
                                        CalculateProbabilityTriangularInverseCDFInput input = new CalculateProbabilityTriangularInverseCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_TRIANGULAR,
                                            CalculateMode = (int)ProbabilityCalculationModeType.InverseCDF,
                                            Values = column,
                                            MinValue = configElement.Option1.Value,
                                            MaxValue = configElement.Option2.Value,
                                            Mode = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityTriangularInverseCDFOutput output =  mainWindow.WebClient.CalculateProbabilityTriangularInverseCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                default:
                                    {
                                        log.Error("옵션값이 정상적으로 설정되지 않았습니다.");
                                        return;
                                    }
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Weibull:
                        {
                            switch (configElement.ProbabilityCalculationMode.Value)
                            {
                                case (int)ProbabilityCalculationModeType.PDF:
                                    {

                                        // Weibull: Option1 goes to FailureRate or Scale by combo
                                        // selection, Option2 is the shape and Option3 the
                                        // location.
                                        CalculateProbabilityWeibullPDFInput input = new CalculateProbabilityWeibullPDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_WEIBULL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.PDF,
                                            Values = column,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Shape = configElement.Option2.Value,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityWeibullPDFOutput output =  mainWindow.WebClient.CalculateProbabilityWeibullPDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.CDF:
                                    {
                                        CalculateProbabilityWeibullCDFInput input = new CalculateProbabilityWeibullCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_WEIBULL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.CDF,
                                            Values = column,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Shape = configElement.Option2.Value,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityWeibullCDFOutput output =  mainWindow.WebClient.CalculateProbabilityWeibullCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.InverseCDF:
                                    {
                                        CalculateProbabilityWeibullInverseCDFInput input = new CalculateProbabilityWeibullInverseCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_WEIBULL,
                                            CalculateMode = (int)ProbabilityCalculationModeType.InverseCDF,
                                            Values = column,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Shape = configElement.Option2.Value,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityWeibullInverseCDFOutput output =  mainWindow.WebClient.CalculateProbabilityWeibullInverseCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                default:
                                    {
                                        log.Error("옵션값이 정상적으로 설정되지 않았습니다.");
                                        return;
                                    }
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Gamma:
                        {
                            switch (configElement.ProbabilityCalculationMode.Value)
                            {
                                case (int)ProbabilityCalculationModeType.PDF:
                                    {

                                        // Gamma uses the same mapping as Weibull: Option1 by combo
                                        // selection, Option2 as shape, Option3 as location; only
                                        // the field order in the initializer differs.
                                        CalculateProbabilityGammaPDFInput input = new CalculateProbabilityGammaPDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_GAMMA,
                                            CalculateMode = (int)ProbabilityCalculationModeType.PDF,
                                            Values = column,
                                            Shape = configElement.Option2.Value,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityGammaPDFOutput output =  mainWindow.WebClient.CalculateProbabilityGammaPDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.CDF:
                                    {
                                        CalculateProbabilityGammaCDFInput input = new CalculateProbabilityGammaCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_GAMMA,
                                            CalculateMode = (int)ProbabilityCalculationModeType.CDF,
                                            Values = column,
                                            Shape = configElement.Option2.Value,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityGammaCDFOutput output =  mainWindow.WebClient.CalculateProbabilityGammaCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                case (int)ProbabilityCalculationModeType.InverseCDF:
                                    {
                                        CalculateProbabilityGammaInverseCDFInput input = new CalculateProbabilityGammaInverseCDFInput
                                        {
                                            DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_GAMMA,
                                            CalculateMode = (int)ProbabilityCalculationModeType.InverseCDF,
                                            Values = column,
                                            FailureRate = scaleAndFailureRateComboBox.SelectedItem == FailureRateComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Scale = scaleAndFailureRateComboBox.SelectedItem == ScaleComboBoxItem ? configElement.Option1.Value : string.Empty,
                                            Shape = configElement.Option2.Value,
                                            Location = configElement.Option3.Value,
                                            DecimalPlace = configElement.DecimalPlace.Value
                                        };
                                        CalculateProbabilityGammaInverseCDFOutput output =  mainWindow.WebClient.CalculateProbabilityGammaInverseCDFAsync(input).Result;
                                        if (output.Code != Constant.QI_SUCCESS)
                                        {
                                            log.Error(output.Message);
                                            alertTextBlockState(true, output.Message);
                                            return;
                                        }
                                        results = output.Contents.CalculateValue;
                                        break;
                                    }
                                default:
                                    {
                                        log.Error("옵션값이 정상적으로 설정되지 않았습니다.");
                                        return;
                                    }
                            }
                            break;
                        }
                    // A type outside the seven cases sends no request and leaves results empty, so
                    // an empty table is still written and the window closes.
                    default:
                        break;
                }
            }
            catch (QdaEngineException engineException)
            {
                // Only QdaEngineException is caught here; it is logged and shown in a popup, and
                // the window stays open. Other exceptions from the requests are not caught in this
                // method.
                log.Error(engineException);
                ResponseManager.popUpErrorUserMessageBox(engineException.Message);
                return;
            }

            // The same fixed text goes to the debug log and to the main window's status text,
            // marked as a normal state.
            string logString = "Probability Distribution 결과입니다.";
            log.Debug(logString);
            ResponseManager.SetStateTextAsync(logString, StateTextType.NORMAL);
            //-----------------------------------------------------------//
            // 해당 영역에 맞게 변환하고 DataTable로 변환시킨다.
            //-----------------------------------------------------------//
            DataTable resultsDataTable = setResultsDataTable(results);

            //-----------------------------------------------------------//
            // 설정한 값을 출력시킨다.
            //-----------------------------------------------------------//
            columnIndexList.Add(TextboxTool.getColumnIndex(listItemContainer, outputItemTextBox.Text));

            // The results table is written to the single output column index collected just above,
            // and then the window closes.
            SheetManager.setColumnItemForDataTable(columnIndexList, resultsDataTable);
            // Close raises Window_Closing, which copies the option boxes into configElement once
            // more.
            this.Close();
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 파라미터로 넘겨준 오른쪽 패널 안의 자식들을 모두 얻는다.
        /// </summary>
        /// <returns></returns>
        //-----------------------------------------------------------//
        private List<string> getSelectColumnList(WrapPanel panel)
        {
            // Collects the text of every Border's TextBlock found anywhere under the panel by a
            // visual tree search, not only its direct children; Borders with any other kind of
            // child are skipped.
            List<string> columns = new List<string>();
            List<Border> children = MainWindow.FindVisualChildren<Border>(panel).ToList();
            foreach (Border border in children)
            {
                // 특정 차일드의 차일드를 얻는다.
                TextBlock txtBlock = border.Child as TextBlock;
                if (txtBlock != null)
                {
                    columns.Add(txtBlock.Text);
                }
            }

            return columns;
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 유효성 검사한다.
        /// </summary>
        /// <returns></returns>
        //-----------------------------------------------------------//
        private bool checkValidation(ProbabilityDistributionType type)
        {
            try
            {
                switch (type) {
                    case ProbabilityDistributionType.Uniform:
                        {
                            // Minimum must be strictly less than maximum: 2 and 5 pass, while 5
                            // and 5 fail because equal values trip the >= check.
                            if (Convert.ToDouble(configElement.Option1.Value) >= Convert.ToDouble(configElement.Option2.Value))
                            {
                                TextboxTool.setErrorTextBox(optionTextBox1);
                                TextboxTool.setErrorTextBox(optionTextBox2);
                                alertTextBlockState(true, "최대값은 최소값보다 커야합니다.");
                                return false;
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Normal:
                        {
                            // Only the standard deviation is checked; any mean is accepted, and
                            // zero or a negative value is rejected.
                            if (Convert.ToDouble(configElement.Option2.Value) <= 0)
                            {
                                TextboxTool.setErrorTextBox(optionTextBox2);
                                alertTextBlockState(true, "표준편차는 0보다 커야합니다.");
                                return false;
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Exponential:
                        {
                            // Only Option1 is checked for exponential; the location in Option2 is
                            // not validated here.
                            if (Convert.ToDouble(configElement.Option1.Value) <= 0)
                            {
                                TextboxTool.setErrorTextBox(optionTextBox1);
                                alertTextBlockState(true, "고장률은 0보다 커야합니다.");
                                return false;
                            }

                            break;
                        }
                    case ProbabilityDistributionType.Lognormal:
                        {
                            // Lognormal checks only the ln(X) standard deviation in Option2; the
                            // mean and location are accepted as they are.
                            if (Convert.ToDouble(configElement.Option2.Value) <= 0)
                            {
                                TextboxTool.setErrorTextBox(optionTextBox2);
                                alertTextBlockState(true, "표준편차는 0보다 커야합니다.");
                                return false;
                            }
                            break;
                        }
                    case ProbabilityDistributionType.Triangular:
                        {
                            // The same strict min < max rule as uniform is applied first, so the
                            // mode check below always sees a valid range.
                            if (Convert.ToDouble(configElement.Option1.Value) >= Convert.ToDouble(configElement.Option2.Value))
                            {
                                TextboxTool.setErrorTextBox(optionTextBox1);
                                TextboxTool.setErrorTextBox(optionTextBox2);
                                alertTextBlockState(true, "최대값은 최소값보다 커야합니다.");
                                return false;
                            }

                            // The mode may equal either bound: with min 0 and max 10, a mode of 10
                            // passes and 10.5 fails. All three boxes are marked when it fails.
                            if (Convert.ToDouble(configElement.Option3.Value) < Convert.ToDouble(configElement.Option1.Value) ||
                                Convert.ToDouble(configElement.Option3.Value) > Convert.ToDouble(configElement.Option2.Value))
                            {
                                TextboxTool.setErrorTextBox(optionTextBox1);
                                TextboxTool.setErrorTextBox(optionTextBox2);
                                TextboxTool.setErrorTextBox(optionTextBox3);
                                alertTextBlockState(true, "최빈값은 최소값과 최대값 사이에 있어야 합니다.");
                                return false;
                            }
                            
                            break;
                        }
                    case ProbabilityDistributionType.Weibull:
                        {
                            // Weibull requires both Option1 and Option2 to be above zero; they are
                            // checked in order, so only the first failing box is marked.
                            if (Convert.ToDouble(configElement.Option1.Value) <= 0)
                            {
                                TextboxTool.setErrorTextBox(optionTextBox1);
                                alertTextBlockState(true, "척도 모수는 0보다 커야합니다.");
                                return false;
                            }
                            if (Convert.ToDouble(configElement.Option2.Value) <= 0)
                            {
                                TextboxTool.setErrorTextBox(optionTextBox2);
                                alertTextBlockState(true, "형상 모수는 0보다 커야합니다.");
                                return false;
                            }

                            break;
                        }
                    case ProbabilityDistributionType.Gamma:
                        {
                            // Gamma checks Option1 and then Option2, each for a value above zero,
                            // and stops at the first one that fails.
                            if (Convert.ToDouble(configElement.Option1.Value) <= 0)
                            {
                                TextboxTool.setErrorTextBox(optionTextBox1);
                                alertTextBlockState(true, "형상 모수는 0보다 커야합니다.");
                                return false;
                            }
                            if (Convert.ToDouble(configElement.Option2.Value) <= 0)
                            {
                                TextboxTool.setErrorTextBox(optionTextBox2);
                                alertTextBlockState(true, "고장률은 0보다 커야합니다.");
                                return false;
                            }

                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // A parse or other exception is only logged, so the user gets no alert and no
                // marked box; OK simply does nothing.
                log.Error(e);
                return false;
            }

            return true;
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 결과 목록을 DataTable로 변환한다.
        /// </summary>
        /// <returns></returns>
        //-----------------------------------------------------------//
        private DataTable setResultsDataTable(IList<string> results)
        {
            // DataColumnCollection.Add() with no arguments adds one column with the default name
            // "Column1"; each result string becomes one row in it, in list order.
            DataTable dt = new DataTable();
            dt.Columns.Add();

            foreach (string element in results)
            {
                dt.Rows.Add(element);
            }

            return dt;
        }
        
        //-----------------------------------------------------------//
        /// <summary>
        /// xButton이 Click 이벤트가 발생했을 때
        /// </summary>
        //-----------------------------------------------------------//
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            // The title-bar close button closes the dialog without running a calculation;
            // Window_Closing still saves the option boxes.
            this.Close();
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// cancelButton이 Click 이벤트가 발생했을 때
        /// </summary>
        //-----------------------------------------------------------//
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel also goes through Close, so typed option values are still copied into
            // configElement by Window_Closing.
            this.Close();
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// Window 객체가 MouseDown 이벤트가 발생했을 때
        /// </summary>
        //-----------------------------------------------------------//
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is down, so the check keeps other buttons
            // from starting a drag; the drag is what lets this window be moved.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// selectButton이 Click 이벤트가 발생했을 때
        /// </summary>
        //-----------------------------------------------------------//
        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            // add the column name to the text box
            addColumnNameToTextBox();
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// 창이 닫힐 때
        /// </summary>
        //-----------------------------------------------------------//
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Runs on every close, whether by OK, cancel or the close button, and copies the
                // option boxes into configElement using the same count rule as setOptionValue.
                // Values typed before a cancel are therefore stored as well.
                int inputTypeCount = Convert.ToInt32(configElement.InputTypeCount.Value);
                switch (inputTypeCount)
                {
                    case 2:
                        {
                            configElement.Option1.Value = optionTextBox1.Text;
                            configElement.Option2.Value = optionTextBox2.Text;

                            break;
                        }
                    case 3:
                        {
                            configElement.Option1.Value = optionTextBox1.Text;
                            configElement.Option2.Value = optionTextBox2.Text;
                            configElement.Option3.Value = optionTextBox3.Text;

                            break;
                        }
                }
            }
            catch (Exception exp)
            {
                // An exception, such as a count that does not convert, is only logged; the close
                // is not cancelled.
                log.Error(exp);
            }
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// Window 객체가 MouseMove 이벤트가 발생했을 때
        /// </summary>
        //-----------------------------------------------------------//
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // Scans all list box items on every mouse move to see whether the pointer is over any
            // of them.
            bool isFind = false;
            foreach (ListBoxItem item in itemListBox.Items)
            {
                if (item.IsMouseOver == true)
                {
                    isFind = true;
                    break;
                }
            }

            // The current target box is highlighted while the pointer is over a list item and
            // returned to its original background otherwise, so the user sees which box a pick
            // will fill.
            TextBox target = targetTextBox.Peek();


            if (isFind == true)
            {
                target.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
            {
                target.Background = origTextBoxInfo.backgroundBrush;
            }
        }

        //-----------------------------------------------------------//
        /// <summary>
        /// input textbox GotFocus
        /// </summary>
        //-----------------------------------------------------------//
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Senders that are not text boxes are ignored; the focused box becomes the next fill
            // target below.
            TextBox txtBox = sender as TextBox;
            if (txtBox == null)
            {
                return;
            }

            // Till the point is reached from the queue
            for (var i = 0; i < targetTextBox.Count(); i++)
            {
                // Rotates the queue at most Count times until the focused box is at the front.
                // With [input, output] and focus on output, one rotation gives [output, input]. A
                // box not in the queue goes through a full cycle, which brings back the starting
                // order.
                if (txtBox.Equals(targetTextBox.Peek()))
                {
                    break;
                }
                else
                {
                    // Each rotation also moves the highlight, so the focused box ends up
                    // highlighted as the target.
                    targetTextBoxGoNext();
                }
            }
        }
    }
}
