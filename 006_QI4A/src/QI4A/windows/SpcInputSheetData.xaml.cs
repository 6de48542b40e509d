/*
 * Wizard page where the user picks the sheet data for SPC. The data is either one column split
 * into subgroups of a fixed size, or several columns whose subgroup size comes from
 * SheetManager.getRowsValidDataString. Double-clicking a column in the list fills whichever column
 * text box is the current target. nextButton_Click checks the inputs, collects the values as
 * strings, stores the inputs in configElement, and moves through SpcManager.navigationService to
 * the options page, passing the data in a SpcWizardModel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonQILibrary.Models;
using NLog;

namespace QI4A
{
    /// <summary>
    /// SpcInputSheetData.xaml에 대한 상호 작용 논리 (시트 데이터 선택)
    /// </summary>
    public partial class SpcInputSheetData : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Carries the collected dataList to the next page; one model per page instance.
        /// </summary>
        private SpcWizardModel spcWizardModel = new SpcWizardModel();
        private List<SheetManager.ColumnItemForList> listItemContainer = new List<SheetManager.ColumnItemForList>();
        /// <summary>
        /// Target for list double-clicks. The radio buttons and GotFocus set it; it stays null
        /// until one of them fires.
        /// </summary>
        private TextBox focusedColumnTextBox;

        /// <summary>
        /// Shared configuration node that keeps the inputs between runs of the wizard.
        /// </summary>
        public SpcWizardWindow configElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow;

        public SpcInputSheetData()
        {
            InitializeComponent();

            initUIElement();
        }

        private void initUIElement()
        {
            Background = Brushes.Transparent;

            // When the sheet has no columns, Next is disabled, but the stored inputs are still
            // loaded below.
            if (SheetManager.readColumnItemForLists(ref listItemContainer) == 0)
            {
                alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                nextButton.IsEnabled = false;
            }

            foreach (SheetManager.ColumnItemForList item in listItemContainer)
            {
                itemListBox.Items.Add(new ListBoxItem { Content = item.columnName.PadRight(6) + item.columnData });
            }

            singleColumnDatasTextBox.Text = configElement.SingleColumnDatas.Value;
            multiColumnDatasTextBox.Text = configElement.MultiColumnDatas.Value;
            subgroupSizeTextBox.Text = configElement.SubGroupSize.Value.ToString();

            // A stored "1" selects multi-column mode and any other value selects single-column.
            // Checking the button raises its Checked handler, which enables the matching boxes and
            // sets the target.
            if (configElement.InputTypeIndex.Value == "1")
                multiColumnRadioButton.IsChecked = true;
            else
                singleColumnRadioButton.IsChecked = true;
        }

        private void singleColumnRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            singleColumnDatasTextBox.IsEnabled = true;
            subgroupSizeTextBox.IsEnabled = true;
            multiColumnDatasTextBox.IsEnabled = false;
            focusedColumnTextBox = singleColumnDatasTextBox;
        }

        private void multiColumnRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            singleColumnDatasTextBox.IsEnabled = false;
            subgroupSizeTextBox.IsEnabled = false;
            multiColumnDatasTextBox.IsEnabled = true;
            focusedColumnTextBox = multiColumnDatasTextBox;
        }

        private void columnDatasTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            focusedColumnTextBox = sender as TextBox;
        }

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (itemListBox.SelectedIndex == -1 || focusedColumnTextBox == null)
                return;

            SheetManager.ColumnItemForList item = listItemContainer[itemListBox.SelectedIndex];
            string columnText = item.columnData != string.Empty ? item.columnData : item.columnName;

            // In multi-column mode a name is appended after a space, e.g. "A" and then a
            // double-click on B gives "A B"; otherwise the target's text is replaced.
            if (focusedColumnTextBox == multiColumnDatasTextBox && multiColumnDatasTextBox.Text.Trim() != string.Empty)
                multiColumnDatasTextBox.Text = multiColumnDatasTextBox.Text.Trim() + " " + columnText;
            else
                focusedColumnTextBox.Text = columnText;

            alertTextBlockState(false);
        }

        private void subgroupSizeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Blocks typed characters that isIntegerText rejects; pasted text doesn't pass through
            // this event, so nextButton_Click parses the value again.
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            // Goes back when the navigation history has a page; otherwise it opens a new data-type
            // page.
            if (SpcManager.navigationService.CanGoBack)
            {
                SpcManager.navigationService.GoBack();
                return;
            }
            SpcManager.navigationService.Navigate(new SpcInputDataTypePage());
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> dataList = new List<string>();
            int subgroupSize;

            // Refreshed before either read path uses the sheet contents.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());

            if (singleColumnRadioButton.IsChecked == true)
            {
                int columnIndex = TextboxTool.getColumnIndex(listItemContainer, singleColumnDatasTextBox.Text);
                // A negative index means the text names no listed column.
                if (columnIndex < 0)
                {
                    TextboxTool.setErrorTextBox(singleColumnDatasTextBox);
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return;
                }

                // Must parse as an int of at least 1, which also rules out dividing by zero below.
                if (!int.TryParse(subgroupSizeTextBox.Text.Trim(), out subgroupSize) || subgroupSize < 1)
                {
                    TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                    alertTextBlockState(true, "부분군 크기는 1 이상의 정수값이 입력되어야 합니다.");
                    return;
                }

                SheetManager.getColValidDataString(columnIndex, ref dataList);

                // The count must be a whole multiple of the subgroup size, e.g. 25 values with
                // size 5 pass and 24 fail.
                if (dataList.Count % subgroupSize != 0)
                {
                    alertTextBlockState(true, "데이터 수가 부분군 크기의 자연수 배수가 아닙니다.");
                    return;
                }
            }
            else
            {
                // A non-empty message means the columns could not be read, and it is shown as is;
                // on success the helper also sets subgroupSize.
                string message = SheetManager.getRowsValidDataString(listItemContainer, multiColumnDatasTextBox.Text, ref dataList, out subgroupSize);
                if (message != string.Empty)
                {
                    TextboxTool.setErrorTextBox(multiColumnDatasTextBox);
                    alertTextBlockState(true, message);
                    return;
                }
            }

            // Checked in both modes: at least one value, and all of them must pass
            // checkDoubleValidation.
            if (dataList.Count == 0 || !SheetManager.checkDoubleValidation(dataList))
            {
                alertTextBlockState(true, "입력된 시트의 데이터가 올바르지 않습니다.");
                return;
            }

            alertTextBlockState(false);

            // The inputs are stored only after every check passes.
            configElement.InputTypeIndex.Value = singleColumnRadioButton.IsChecked == true ? "0" : "1";
            configElement.SingleColumnDatas.Value = singleColumnDatasTextBox.Text;
            configElement.MultiColumnDatas.Value = multiColumnDatasTextBox.Text;
            configElement.SubGroupSize.Value = subgroupSize;

            spcWizardModel.dataList = dataList;

            SpcManager.navigationService.Navigate(new SpcOptionsSettingPage(SpcWizardInputDataType.InputSheetData, spcWizardModel));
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
                // Collapsed frees the layout space, and clearing the alert also removes the error
                // marks from all three inputs.
                alertTextBlock.Visibility = Visibility.Collapsed;
                alertTextBlock.Text = string.Empty;

                TextboxTool.resetErrorTextBox(singleColumnDatasTextBox);
                TextboxTool.resetErrorTextBox(subgroupSizeTextBox);
                TextboxTool.resetErrorTextBox(multiColumnDatasTextBox);
            }
        }
    }
}
