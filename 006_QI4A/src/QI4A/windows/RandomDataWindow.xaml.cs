/*
 * Collects parameters for one of seven random-number distributions, asks the engine web client to
 * generate that many values, and hands them to SheetManager with the sheet columns the user picks.
 * The constructor takes the option set for the distribution type from the shared project config,
 * labels and fills the inputs from it, then, once the window has loaded, lists the sheet's
 * columns. Columns move from that list into a panel of removable chips. On OK the chips are mapped
 * back to column names, the text boxes are written into the option set and validated, the engine
 * is called, and the window closes. listItemContainer and the list box share one order, which the
 * selection code relies on.
 */
using CommonQILibrary.Models;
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

namespace QI4A
{
    /// <summary>
    /// RandomDataWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RandomDataWindow : Window
    {
        /// <summary>
        /// Shared by all instances; most failures in this window are only logged, except where an
        /// alert or popup is set explicitly.
        /// </summary>
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Option set for the current distribution, taken from ProjectManager.Config in
        /// optionValueInit. The text boxes are loaded from it on open and written back to it in
        /// setOptionValue, because checkValidation and runEngine read it rather than the boxes.
        /// </summary>
        public RandomDataDistributionOption configElement { get; set; }
        /// <summary>
        /// Set once by the constructor; it picks the title, the option set, the validation rules
        /// and which engine request runEngine builds.
        /// </summary>
        public RandomDataType type { get; private set; }

        /// <summary>
        /// Initialised before the constructor body runs; Single throws unless exactly one
        /// MainWindow is open. It becomes the Owner and supplies the WebClient used in runEngine.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        /// <summary>
        /// Sheet columns kept in the same order as the itemListBox entries, so a list box index is
        /// also an index here; refilled by readItemListBox.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();

        /// <summary>
        /// Static texts are set first, then the option boxes are filled from the config; a failed
        /// option load is only logged and the window still opens. The column list is read later at
        /// Loaded priority, after the window has loaded, and an empty result disables the select
        /// button.
        /// </summary>
        public RandomDataWindow(RandomDataType _type)
        {
            InitializeComponent();

            this.Owner = mainWindow;
            this.type = _type;

            this.InitLangugeResource();
            if (!optionValueInit()) { log.Debug("초기값을 입력하지 못했습니다."); }

            this.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Loaded,
            new Action(() =>
            {
                // Only a count of exactly zero reaches this branch; the -1 error result is logged
                // inside readItemListBox.
                if (readItemListBox() == 0)
                {
                    // Tells the user there is no sheet data to read; with the select button
                    // disabled, no chips can be added.
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    selectButton.IsEnabled = false;
                }
            }));
        }

        /// <summary>
        /// Sets the title from the distribution type, then the fixed labels and button captions
        /// from resource strings. A type outside the seven cases leaves the title as designed.
        /// </summary>
        private void InitLangugeResource()
        {
            switch (this.type)
            {
                case RandomDataType.Uniform:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuUniform");
                    break;
                case RandomDataType.Normal:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuNormal");
                    break;
                case RandomDataType.Gamma:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuGamma");
                    break;
                case RandomDataType.Triangular:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuTriangular");
                    break;
                case RandomDataType.Exponential:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuExponential");
                    break;
                case RandomDataType.Lognormal:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuLognormal");
                    break;
                case RandomDataType.Weibull:
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuWeibull");
                    break;
            }
            numberOfRowsTextBlock.Text = ResourceManager.resources.GetString("textBlockNumberOfRows");
            decimalPointTextBlock.Text = ResourceManager.resources.GetString("textBlockDecimalPoint");
            storeInColumnTextBlock.Text = ResourceManager.resources.GetString("textBlockStoreInColumn");

            // These two items let the user say whether the first option is a scale or a failure
            // rate; runEngine compares SelectedItem against them.
            ScaleComboBoxItem.Content = ResourceManager.resources.GetString("textBlockScale");
            FailureRateComboBoxItem.Content = ResourceManager.resources.GetString("textBlockFailureRate");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");

            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// Binds configElement by type, then builds the option area from InputTypeCount: 2 hides
        /// the third row and 3 shows all three. Label keys are "textBlock" plus the option name
        /// with spaces removed, so an option named "Standard Deviation" looks up
        /// "textBlockStandardDeviation". Any exception, such as a null configElement for an
        /// unlisted type, is logged and returns false.
        /// </summary>
        private bool optionValueInit()
        {
            switch (this.type)
            {
                case RandomDataType.Uniform:
                    this.configElement = ProjectManager.Config.Qda.BasicStatistics.RandomData.Uniform;
                    break;
                case RandomDataType.Normal:
                    this.configElement = ProjectManager.Config.Qda.BasicStatistics.RandomData.Normal;
                    break;
                case RandomDataType.Gamma:
                    this.configElement = ProjectManager.Config.Qda.BasicStatistics.RandomData.Gamma;
                    break;
                case RandomDataType.Triangular:
                    this.configElement = ProjectManager.Config.Qda.BasicStatistics.RandomData.Triangular;
                    break;
                case RandomDataType.Exponential:
                    this.configElement = ProjectManager.Config.Qda.BasicStatistics.RandomData.Exponential;
                    break;
                case RandomDataType.Lognormal:
                    this.configElement = ProjectManager.Config.Qda.BasicStatistics.RandomData.Lognormal;
                    break;
                case RandomDataType.Weibull:
                    this.configElement = ProjectManager.Config.Qda.BasicStatistics.RandomData.Weibull;
                    break;
            }

            try
            {
                // Counts other than 2 or 3 leave the option labels and boxes as designed.
                switch (this.configElement.InputTypeCount.Value)
                {
                    case 2:
                        this.option3Grid.Visibility = Visibility.Hidden;
                        this.optionTextBlock1.Text = ResourceManager.resources.GetString("textBlock" + this.configElement.Option1.Name.Replace(" ", String.Empty));
                        this.optionTextBlock2.Text = ResourceManager.resources.GetString("textBlock" + this.configElement.Option2.Name.Replace(" ", String.Empty));
                        this.optionTextBox1.Text = this.configElement.Option1.Value;
                        this.optionTextBox2.Text = this.configElement.Option2.Value;
                        break;
                    case 3:
                        // Lognormal's first two options describe ln(X), so their labels come from
                        // the mean and standard deviation strings with an "ln(X) " prefix instead
                        // of from the option names.
                        if (!this.type.Equals(RandomDataType.Lognormal))
                        {
                            this.optionTextBlock1.Text = ResourceManager.resources.GetString("textBlock" + this.configElement.Option1.Name.Replace(" ", String.Empty));
                            this.optionTextBlock2.Text = ResourceManager.resources.GetString("textBlock" + this.configElement.Option2.Name.Replace(" ", String.Empty));
                            this.optionTextBlock3.Text = ResourceManager.resources.GetString("textBlock" + this.configElement.Option3.Name.Replace(" ", String.Empty));
                        }
                        else
                        {
                            this.optionTextBlock1.Text = "ln(X) " + ResourceManager.resources.GetString("textBlockMean");
                            this.optionTextBlock2.Text = "ln(X) " + ResourceManager.resources.GetString("textBlockStandardDeviation");
                            this.optionTextBlock3.Text = ResourceManager.resources.GetString("textBlock" + this.configElement.Option3.Name.Replace(" ", String.Empty));
                        }

                        this.optionTextBox1.Text = this.configElement.Option1.Value;
                        this.optionTextBox2.Text = this.configElement.Option2.Value;
                        this.optionTextBox3.Text = this.configElement.Option3.Value;
                        break;
                }

                // For Gamma, Exponential and Weibull the first label is swapped for the
                // scale/failure-rate combo box, since Option1 can mean either.
                switch (this.type)
                {
                    case RandomDataType.Uniform:
                    case RandomDataType.Normal:
                    case RandomDataType.Triangular:
                    case RandomDataType.Lognormal:
                        this.scaleAndFailureRateComboBox.Visibility = Visibility.Collapsed;
                        this.optionTextBlock1.Visibility = Visibility.Visible;
                        break;

                    case RandomDataType.Gamma:
                    case RandomDataType.Exponential:
                    case RandomDataType.Weibull:
                        this.scaleAndFailureRateComboBox.Visibility = Visibility.Visible;
                        this.optionTextBlock1.Visibility = Visibility.Collapsed;
                        break;
                }

                // Decimal places are shown as text and parsed back with Convert.ToInt32 in
                // setOptionValue.
                this.decimalPointTextBox.Text = this.configElement.DecimalPoint.Value.ToString();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the text boxes into configElement so later steps see the user's values. An empty
        /// row count shows an alert and returns false. A decimal-point box that is not an integer
        /// makes Convert.ToInt32 throw, which is logged and returns false with no alert. Option
        /// values are stored as text without parsing.
        /// </summary>
        private bool setOptionValue()
        {
            try
            {
                // Only emptiness is checked here; the count itself goes to the engine as text.
                if (numberOfRowsTextBox.Text == String.Empty)
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }

                // Mirrors optionValueInit, so only the boxes shown for the current count are
                // copied.
                switch (Convert.ToInt32(this.configElement.InputTypeCount.Value))
                {
                    case 2:
                        this.configElement.Option1.Value = this.optionTextBox1.Text;
                        this.configElement.Option2.Value = this.optionTextBox2.Text;
                        break;
                    case 3:
                        this.configElement.Option1.Value = this.optionTextBox1.Text;
                        this.configElement.Option2.Value = this.optionTextBox2.Text;
                        this.configElement.Option3.Value = this.optionTextBox3.Text;
                        break;
                }

                this.configElement.DecimalPoint.Value = Convert.ToInt32(this.decimalPointTextBox.Text);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A double-click adds the selected columns the same way the select button does.
        /// </summary>
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is ListBox)) { log.Error("리스트박스 객체를 취득 할 수 없습니다."); return; }

            addColumnNameToTextBox();
        }

        /// <summary>
        /// Turns the list box selection into chips in listItemWrapPanel. Each selected ListBoxItem
        /// is found by its position in Items. Because readItemListBox added the entries in
        /// listItemContainer order, that position also indexes the column. A column whose name or
        /// data already appears on a chip is skipped, so selecting it again adds nothing.
        /// </summary>
        private void addColumnNameToTextBox()
        {
            int index = itemListBox.SelectedIndex;
            // -1 means nothing is selected, so an alert is shown and no chips change.
            if (index == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            List<int> selectedItemIndexList = new List<int>();
            SheetManager.ColumnItemForList listItem = listItemContainer[index];

            // SelectedItems holds ListBoxItem objects, so each one's index is found by comparing
            // it with every entry in Items; selecting the first and third entries yields indexes 0
            // and 2.
            foreach (ListBoxItem item in itemListBox.SelectedItems)
            {
                for (int i = 0; i < itemListBox.Items.Count; ++i)
                {
                    if (itemListBox.Items[i].Equals(item)) { selectedItemIndexList.Add(i); }
                }
            }

            foreach (int tmpIndex in selectedItemIndexList)
            {
                listItem = listItemContainer[tmpIndex];

                bool isExistFlag = false;
                foreach (var border in MainWindow.FindVisualChildren<Border>(listItemWrapPanel))
                {
                    var textBlock = border.Child as TextBlock;
                    if (textBlock == null) { continue; }

                    // Both forms are tested because a chip may show either one; column "C2" with
                    // data "Weight" has the chip "Weight".
                    if (textBlock.Text.Equals(listItem.columnName) || textBlock.Text.Equals(listItem.columnData))
                    {
                        isExistFlag = true;
                        break;
                    }
                }

                if (!isExistFlag)
                {
                    // A chip shows the column's data when there is any, otherwise its name.
                    if (listItem.columnData != String.Empty)
                    {
                        this.listItemWrapPanel.Children.Add(makeBorderTextBlock(listItem.columnData));
                    }
                    else
                    {
                        this.listItemWrapPanel.Children.Add(makeBorderTextBlock(listItem.columnName));
                    }
                }
            }

            // Clears any earlier alert once the selection is processed, even if every column was
            // already present.
            alertTextBlockState(false);
        }

        /// <summary>
        /// Hidden, not Collapsed, keeps the alert's space in the layout, so showing it does not
        /// shift other controls.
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
                this.alertTextBlock.Visibility = Visibility.Hidden;
                this.alertTextBlock.Text = String.Empty;
            }
        }

        /// <summary>
        /// Builds one chip; clicking it calls border_MouseLeftButtonDown, which removes it from its
        /// panel.
        /// </summary>
        private Border makeBorderTextBlock(string text)
        {
            TextBlock textBlock = new TextBlock()
            {
                Text = text,
                Foreground = Brushes.Black,
                Padding = new Thickness(5, 2, 5, 2),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };

            var border = new Border()
            {
                Child = textBlock,
                Background = Brushes.Silver,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(3)
            };
            border.MouseLeftButtonDown += border_MouseLeftButtonDown;
            return border;
        }

        /// <summary>
        /// Fills listItemContainer and itemListBox from SheetManager in the same order. Returns the
        /// column count, or -1 if reading throws. itemListBox is not cleared here; the constructor
        /// calls this once.
        /// </summary>
        private int readItemListBox()
        {
            listItemContainer.Clear();
            try
            {
                listItemContainer = SheetManager.getColumnItemForListColumnHeadersList();
                foreach (SheetManager.ColumnItemForList item in listItemContainer)
                {
                    var listBoxItem = new ListBoxItem();
                    // The name is padded to six characters so the data lines up; "C1" with
                    // "Height" shows as "C1    Height".
                    listBoxItem.Content = item.columnName.PadRight(6) + item.columnData.ToString();
                    this.itemListBox.Items.Add(listBoxItem);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return -1;
            }

            return listItemContainer.Count;
        }

        /// <summary>
        /// Removes the clicked chip by finding the first panel child with the same text. Chip texts
        /// stay unique because addColumnNameToTextBox skips text that is already shown.
        /// </summary>
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var border = sender as Border;
            if (border == null) { return; }

            var textBlock = border.Child as TextBlock;
            if (textBlock == null) { return; }

            var panel = border.Parent as WrapPanel;
            if (panel == null) { return; }

            foreach (Border b in panel.Children)
            {
                var tblock = b.Child as TextBlock;
                if (tblock == null) { return; }
                if (tblock.Text.Equals(textBlock.Text))
                {
                    // Returning straight after Remove means the Children collection is not
                    // enumerated after it changes.
                    panel.Children.Remove(b);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs the steps in order: gather target columns, copy the boxes into configElement,
        /// validate, generate, then hand the result to the sheet and close. A failed step returns
        /// early and leaves the window open so the input can be corrected.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing to do when the sheet offered no columns.
            if (listItemContainer.Count == 0) { return; }

            List<string> selectedColumnNameList = getSelectColumnList(this.listItemWrapPanel);

            if (selectedColumnNameList.Count == 0)
            {
                alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return;
            }

            alertTextBlockState(false);

            // Must run before checkValidation, which reads configElement rather than the text
            // boxes.
            if (!setOptionValue()) { log.Debug("옵션값을 저장하지 못했습니다."); return; }

            if (!checkValidation(type))
            {
                log.Debug("옵션값이 올바르지 않습니다.");
                return;
            }

            DataTable dataTable;
            string message;

            try
            {
                dataTable = runEngine();
                // runEngine returns an empty table when the engine reports an error or a call
                // throws, so zero rows is treated as a failed run and a popup is shown.
                if (dataTable.Rows.Count == 0)
                {
                    ResponseManager.popUpErrorUserMessageBox("엔진이 정상적으로 실행되지 않았습니다.");
                    return;
                }
            }
            catch (QdaEngineException ex)
            {
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
                return;
            }

            // The success message goes to the main state text as a normal state.
            message = "Random Data 결과입니다.";
            log.Debug(message);
            ResponseManager.SetStateTextAsync(message, StateTextType.NORMAL);

            // Passes the target column names and the one-column table of generated values to
            // SheetManager.
            SheetManager.setColumnItemForDataTable(selectedColumnNameList, dataTable);

            Close();
        }

        /// <summary>
        /// Maps each chip back to a column name in listItemContainer. A chip matches when its text
        /// equals the upper-cased column name, or, for a column with data, when its upper-cased
        /// text equals the upper-cased data. A column is added twice if both tests pass. Names come
        /// out in chip order.
        /// </summary>
        private List<string> getSelectColumnList(WrapPanel panel)
        {
            // Sheet에 실제로 입력될 값
            List<string> selectedColumnNameList = new List<string>();

            // 실제 입력되는 값을 조합
            foreach (var border in MainWindow.FindVisualChildren<Border>(panel))
            {
                var textBlock = border.Child as TextBlock;
                if (textBlock == null) { continue; }

                foreach (var item in listItemContainer)
                {
                    // Upper-cased once per column and used by both tests below.
                    var listItemName = item.columnName.ToUpper();
                    var listItemData = item.columnData.ToUpper();
                    // Column indicator list 에서 data 취득
                    if (listItemName.Equals(textBlock.Text))
                    {
                        selectedColumnNameList.Add(item.columnName);
                    }
                    // Column indicator list 에서 data 취득
                    if (!listItemData.Equals(String.Empty) && listItemData.Equals(textBlock.Text.ToUpper()))
                    {
                        selectedColumnNameList.Add(item.columnName);
                    }
                }
            }

            return selectedColumnNameList;
        }

        private bool checkValidation(RandomDataType type)
        {
            try
            {
                switch (type)
                {
                    case RandomDataType.Uniform:
                        // Equal bounds also fail; min 3 and max 3 is rejected.
                        if (Convert.ToDouble(this.configElement.Option1.Value) >= Convert.ToDouble(this.configElement.Option2.Value))
                        {
                            TextboxTool.setErrorTextBox(optionTextBox1);
                            TextboxTool.setErrorTextBox(optionTextBox2);
                            alertTextBlockState(true, "최대값은 최소값보다 커야합니다.");
                            return false;
                        }
                        break;
                    case RandomDataType.Normal:
                        // Option2 holds the standard deviation, which must be positive; any mean
                        // passes.
                        if (Convert.ToDouble(this.configElement.Option2.Value) <= 0)
                        {
                            TextboxTool.setErrorTextBox(optionTextBox2);
                            alertTextBlockState(true, "표준편차는 0보다 커야합니다.");
                            return false;
                        }
                        break;
                    case RandomDataType.Exponential:
                        if (Convert.ToDouble(this.configElement.Option1.Value) <= 0)
                        {
                            TextboxTool.setErrorTextBox(optionTextBox1);
                            alertTextBlockState(true, "고장률은 0보다 커야합니다.");
                            return false;
                        }
                        break;
                    case RandomDataType.Lognormal:
                        if (Convert.ToDouble(this.configElement.Option2.Value) <= 0)
                        {
                            TextboxTool.setErrorTextBox(optionTextBox2);
                            alertTextBlockState(true, "표준편차는 0보다 커야합니다.");
                            return false;
                        }
                        break;
                    case RandomDataType.Triangular:
                        // Here Option1 and Option2 are the minimum and maximum and Option3 is the
                        // mode.
                        if (Convert.ToDouble(this.configElement.Option1.Value) >= Convert.ToDouble(this.configElement.Option2.Value))
                        {
                            TextboxTool.setErrorTextBox(optionTextBox1);
                            TextboxTool.setErrorTextBox(optionTextBox2);
                            alertTextBlockState(true, "최대값은 최소값보다 커야합니다.");
                            return false;
                        }
                        // Bounds are inclusive: with min 1 and max 5, a mode of 1 or 5 passes
                        // while 0.5 or 6 fails.
                        if (Convert.ToDouble(this.configElement.Option3.Value) < Convert.ToDouble(this.configElement.Option1.Value) || Convert.ToDouble(this.configElement.Option3.Value) > Convert.ToDouble(this.configElement.Option2.Value))
                        {
                            TextboxTool.setErrorTextBox(optionTextBox1);
                            TextboxTool.setErrorTextBox(optionTextBox2);
                            TextboxTool.setErrorTextBox(optionTextBox3);
                            alertTextBlockState(true, "최빈값은 최소값과 최대값 사이에 있어야 합니다.");
                            return false;
                        }
                        break;
                    case RandomDataType.Weibull:
                        // Option1 is whichever of scale or failure rate the combo box selects.
                        if (Convert.ToDouble(this.configElement.Option1.Value) <= 0)
                        {
                            TextboxTool.setErrorTextBox(optionTextBox1);
                            alertTextBlockState(true, "척도 모수는 0보다 커야합니다.");
                            return false;
                        }
                        if (Convert.ToDouble(this.configElement.Option2.Value) <= 0)
                        {
                            TextboxTool.setErrorTextBox(optionTextBox2);
                            alertTextBlockState(true, "형상 모수는 0보다 커야합니다.");
                            return false;
                        }
                        break;
                    case RandomDataType.Gamma:
                        if (Convert.ToDouble(this.configElement.Option1.Value) <= 0)
                        {
                            TextboxTool.setErrorTextBox(optionTextBox1);
                            alertTextBlockState(true, "형상 모수는 0보다 커야합니다.");
                            return false;
                        }
                        if (Convert.ToDouble(this.configElement.Option2.Value) <= 0)
                        {
                            TextboxTool.setErrorTextBox(optionTextBox2);
                            alertTextBlockState(true, "고장률은 0보다 커야합니다.");
                            return false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the engine request for the current type, blocks on the web client's async call
        /// with .Result, and adds each returned string as a row of a one-column DataTable. Every
        /// request sends Seed 1 and passes the row count and decimal places as text. On an error
        /// code the engine message is shown in the alert. On an exception it is logged. Either way
        /// the table is returned as it stands.
        /// </summary>
        private DataTable runEngine()
        {
            DataTable dataTable = new DataTable();
            // One unnamed column, so Rows.Add with a single string fills each row.
            dataTable.Columns.Add();

            try
            {
                switch (this.type)
                {
                    case RandomDataType.Uniform:
                        {
                            var input = new QIEngineWrapper.Models.RandomGenerateUniformInput
                            {
                                DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_UNIFORM,
                                Seed = 1,
                                Count = this.numberOfRowsTextBox.Text,
                                MinValue = this.configElement.Option1.Value,
                                MaxValue = this.configElement.Option2.Value,
                                DecimalPoint = this.configElement.DecimalPoint.Value.ToString()
                            };
                            var output = mainWindow.WebClient.RandomGenerateUniformAsync(input).Result;
                            // A non-success code leaves the table empty, which okButton_Click
                            // reports as a failed run.
                            if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS) { log.Error(output.Message); alertTextBlockState(true, output.Message); return dataTable; }

                            foreach (string value in output.Contents.RandomData)
                            {
                                dataTable.Rows.Add(value);
                            }
                        }
                        break;
                    case RandomDataType.Normal:
                        {
                            var input = new QIEngineWrapper.Models.RandomGenerateNormalInput
                            {
                                DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL,
                                Seed = 1,
                                Count = this.numberOfRowsTextBox.Text,
                                Mean = this.configElement.Option1.Value,
                                StandardDeviation = this.configElement.Option2.Value,
                                DecimalPoint = this.configElement.DecimalPoint.Value.ToString()
                            };
                            var output = mainWindow.WebClient.RandomGenerateNormalAsync(input).Result;
                            if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS) { log.Error(output.Message); alertTextBlockState(true, output.Message); return dataTable; }

                            foreach (string value in output.Contents.RandomData)
                            {
                                dataTable.Rows.Add(value);
                            }
                        }
                        break;
                    case RandomDataType.Exponential:
                        {
                            var input = new QIEngineWrapper.Models.RandomGenerateExponentialInput
                            {
                                DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_EXPONENTIAL,
                                Seed = 1,
                                Count = this.numberOfRowsTextBox.Text,
                                FailureRate = (this.scaleAndFailureRateComboBox.SelectedItem == this.FailureRateComboBoxItem) ? this.configElement.Option1.Value : "",
                                Scale = (this.scaleAndFailureRateComboBox.SelectedItem == this.ScaleComboBoxItem) ? this.configElement.Option1.Value : "",
                                Location = this.configElement.Option2.Value,
                                DecimalPoint = this.configElement.DecimalPoint.Value.ToString()
                            };

                            var output = mainWindow.WebClient.RandomGenerateExponentialAsync(input).Result;
                            if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS) { log.Error(output.Message); alertTextBlockState(true, output.Message); return dataTable; }

                            foreach (string value in output.Contents.RandomData)
                            {
                                dataTable.Rows.Add(value);
                            }
                        }
                        break;
                    case RandomDataType.Lognormal:
                        {
                            var input = new QIEngineWrapper.Models.RandomGenerateLognormalInput
                            {
                                DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_LOGNORMAL,
                                Seed = 1,
                                Count = this.numberOfRowsTextBox.Text,
                                lnXMean = this.configElement.Option1.Value,
                                lnXStandardDeviation = this.configElement.Option2.Value,
                                Location = this.configElement.Option3.Value,
                                DecimalPoint = this.configElement.DecimalPoint.Value.ToString()
                            };

                            var output = mainWindow.WebClient.RandomGenerateLognormalAsync(input).Result;
                            if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS) { log.Error(output.Message); alertTextBlockState(true, output.Message); return dataTable; }

                            foreach (string value in output.Contents.RandomData)
                            {
                                dataTable.Rows.Add(value);
                            }
                        }
                        break;
                    case RandomDataType.Triangular:
                        {
                            var input = new QIEngineWrapper.Models.RandomGenerateTriangularInput
                            {
                                DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_TRIANGULAR,
                                Seed = 1,
                                Count = this.numberOfRowsTextBox.Text,
                                MinValue = this.configElement.Option1.Value,
                                MaxValue = this.configElement.Option2.Value,
                                Mode = this.configElement.Option3.Value,
                                DecimalPoint = this.configElement.DecimalPoint.Value.ToString()
                            };

                            var output = mainWindow.WebClient.RandomGenerateTriangularAsync(input).Result;
                            if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS) { log.Error(output.Message); alertTextBlockState(true, output.Message); return dataTable; }

                            foreach (string value in output.Contents.RandomData)
                            {
                                dataTable.Rows.Add(value);
                            }
                        }
                        break;
                    case RandomDataType.Weibull:
                        {
                            var input = new QIEngineWrapper.Models.RandomGenerateWeibullInput
                            {
                                DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_WEIBULL,
                                Seed = 1,
                                Count = this.numberOfRowsTextBox.Text,
                                FailureRate = (this.scaleAndFailureRateComboBox.SelectedItem == this.FailureRateComboBoxItem) ? this.configElement.Option1.Value : "",
                                Scale = (this.scaleAndFailureRateComboBox.SelectedItem == this.ScaleComboBoxItem) ? this.configElement.Option1.Value : "",
                                Shape = this.configElement.Option2.Value,
                                Location = this.configElement.Option3.Value,
                                DecimalPoint = this.configElement.DecimalPoint.Value.ToString()
                            };

                            var output = mainWindow.WebClient.RandomGenerateWeibullAsync(input).Result;
                            if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS) { log.Error(output.Message); alertTextBlockState(true, output.Message); return dataTable; }

                            foreach (string value in output.Contents.RandomData)
                            {
                                dataTable.Rows.Add(value);
                            }
                        }
                        break;
                    case RandomDataType.Gamma:
                        {
                            var input = new QIEngineWrapper.Models.RandomGenerateGammaInput
                            {
                                DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_GAMMA,
                                Seed = 1,
                                Count = this.numberOfRowsTextBox.Text,
                                FailureRate = (this.scaleAndFailureRateComboBox.SelectedItem == this.FailureRateComboBoxItem) ? this.configElement.Option1.Value : "",
                                Scale = (this.scaleAndFailureRateComboBox.SelectedItem == this.ScaleComboBoxItem) ? this.configElement.Option1.Value : "",
                                Shape = this.configElement.Option2.Value,
                                Location = this.configElement.Option3.Value,
                                DecimalPoint = this.configElement.DecimalPoint.Value.ToString()
                            };

                            var output = mainWindow.WebClient.RandomGenerateGammaAsync(input).Result;
                            if (output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS) { log.Error(output.Message); alertTextBlockState(true, output.Message); return dataTable; }

                            foreach (string value in output.Contents.RandomData)
                            {
                                dataTable.Rows.Add(value);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);

                return dataTable;
            }
            return dataTable;
        }

        /// <summary>
        /// Closing this way skips setOptionValue, so edits in the boxes are not written to
        /// configElement.
        /// </summary>
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// DragMove requires the left button to be down, hence the check; it lets the window be
        /// dragged from any free area.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left) DragMove();
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            addColumnNameToTextBox();
        }

        /// <summary>
        /// Rejects each typed chunk that is not integer text, keeping the row count numeric.
        /// </summary>
        private void numberOfRowsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        /// <summary>
        /// Allows decimal text for parameters; the other two option boxes use the same filter.
        /// </summary>
        private void optionTextBox1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }

        private void optionTextBox2_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }

        private void optionTextBox3_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }
    }
}
