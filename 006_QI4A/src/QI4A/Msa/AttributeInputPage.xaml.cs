/*
 * Collects the general information for an attribute-type measurement study on one wizard page: an
 * operator grid and a part-number grid, each with one editable row per configured count, plus the
 * text boxes inside rightGrid. Keyboard, mouse, focus and cell-change events, and the defaults
 * button, each rerun checkValidation to enable or disable the next button. On next, the grid texts
 * and text-box values are packed into a GeneralInfo and passed with the wizard type and repeat
 * count to AttributeInputDataPage. The known-variable checkbox switches the wizard type and shows
 * or hides the spec input.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QI4A
{
    /// <summary>
    /// AttributeInputPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AttributeInputPage : Page
    {
        private readonly static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These three counts are copied from SettingPage.Data; the first two fix how many grid
        /// rows exist, and the repeat count is only passed on to the next page.
        /// </summary>
        private int settingPartNumbers = 0;
        private int settingOperators = 0;
        private int settingRepeat = 0;
        /// <summary>
        /// Starts as the unknown variant in initValues and is switched only by the checkbox
        /// handlers.
        /// </summary>
        private MsaWizardType msaWizardType;

        public AttributeInputPage(SettingPage.Data data)
        {
            // Must run first, because initValues and initUIElement use the named controls that
            // InitializeComponent creates.
            InitializeComponent();
            this.initValues(data);
            this.initUIElement();
        }

        private void initValues(SettingPage.Data data)
        {
            this.msaWizardType = MsaWizardType.AttributeStandardKnownVariableStandardUnknown;

            settingPartNumbers = data.partNumbers;
            settingOperators = data.operators;
            settingRepeat = data.repeat;

            // One empty row per operator; a count of zero or less leaves the grid empty, and the
            // validation loops over it then pass.
            var operatorRowList = new System.Collections.ObjectModel.ObservableCollection<RowData>();
            for (int i=0; i<this.settingOperators; ++i)
            {
                operatorRowList.Add(new RowData(null));
            }
            this.operatorsDataGrid.ItemsSource = operatorRowList;

            var partNumbersRowList = new System.Collections.ObjectModel.ObservableCollection<RowData>();
            for (int i = 0; i < this.settingPartNumbers; ++i)
            {
                partNumbersRowList.Add(new RowData(null));
            }
            this.partNumbersDataGrid.ItemsSource = partNumbersRowList;
        }

        /// <summary>
        /// Row wrapper whose cellText backs a grid cell; it starts as null, which checkValidation
        /// treats as missing input.
        /// </summary>
        public class RowData
        {
            public string cellText { get; set; }

            /// <summary>
            /// Plain properties raise no change notification, so code that sets cellText must call
            /// Items.Refresh to update the grid.
            /// </summary>
            public RowData(string text)
            {
                this.cellText = text;
            }
        }

        private void initUIElement()
        {
            this.Background = System.Windows.Media.Brushes.Transparent;

            beforeButton.IsEnabled = MsaManager.navigationService.CanGoBack;
            nextButton.IsEnabled = MsaManager.navigationService.CanGoForward;

            // Starts unchecked with the spec panel collapsed, matching the unknown wizard type set
            // in initValues.
            knownVariableStandardCheckBox.IsChecked = false;
            this.upperSpeclowerSpecStackPanel.Visibility = Visibility.Collapsed;

            foreach (var column in this.operatorsDataGrid.Columns)
            {
                // Star width 1 on every column splits the grid width equally among them.
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }

            foreach (var column in this.partNumbersDataGrid.Columns)
            {
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }

            this.Title = "3단계 : (계수형) 일반 정보 입력";
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // Validation runs again here because inputs may have changed since the button was last
            // enabled.
            if (checkValidation() == false)
            {
                MsaManager.msaWindow.showMessageAsync("알림", "입력된 값이 올바르지 않은 항목이 있습니다.");
                return;
            }

            var operators = new List<string>();
            foreach (var item in this.operatorsDataGrid.Items)
            {
                if ((item is RowData) == false) { break; }
                operators.Add((item as RowData).cellText);
            }

            var partNumbers = new List<string>();
            foreach (var item in this.partNumbersDataGrid.Items)
            {
                if ((item is RowData) == false) { break; }
                partNumbers.Add((item as RowData).cellText);
            }

            double tolerance;
            // The parse result is ignored, so blank or non-numeric text gives a tolerance of 0.
            double.TryParse(this.upperSpeclowerSpecTextBox.Text, out tolerance);

            var generalInfo = new GeneralInfo()
            {
                sampleName = this.sampleNameTextBox.Text,
                attribute = this.attributeTextBox.Text,
                appraiser = this.appraiserTextBox.Text,
                successValue = this.successValueTextBox.Text,
                confidenceLevel = this.confidenceLevelTextBox.Text,
                tolerance = tolerance
            };

            // The lists keep grid display order, one entry per row.
            MsaManager.navigationService.Navigate(new AttributeInputDataPage(this.msaWizardType, operators, partNumbers, generalInfo, this.settingRepeat));
        }

        /// <summary>
        /// Returns false at the first problem: a non-RowData grid item, a blank or whitespace-only
        /// cell, or a blank TextBox under rightGrid. When the checkbox is checked, the spec text
        /// must also parse as a double.
        /// </summary>
        private bool checkValidation()
        {
            /* operators 입력 확인 */
            foreach (var item in this.operatorsDataGrid.Items)
            {
                if ((item is RowData) == false) { return false; }

                var rowData = (item as RowData);
                if (string.IsNullOrWhiteSpace(rowData.cellText)) { return false; }
            }

            /* partNumbers 입력 확인 */
            foreach (var item in this.partNumbersDataGrid.Items)
            {
                if ((item is RowData) == false) { return false; }

                var rowData = (item as RowData);
                if (string.IsNullOrWhiteSpace(rowData.cellText)) { return false; }
            }

            /* rightGrid 내 TextBox 확인 */
            foreach (var item in MsaManager.FindVisualChildren<TextBox>(this.rightGrid))
            {
                if (string.IsNullOrWhiteSpace(item.Text)) { return false; }
            }

            /* 기지분산 발생으로 인한 규격 확인 */
            if (this.knownVariableStandardCheckBox.IsChecked == true)
            {
                double upperSpec;
                // Only the format is tested here; the parsed value is discarded.
                if (double.TryParse(this.upperSpeclowerSpecTextBox.Text, out upperSpec) == false) { return false; }
            }

            /* 모든 입력이 완료되었는지 확인 */
            return true;
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            if (MsaManager.navigationService.CanGoBack)
            {
                MsaManager.navigationService.GoBack();
            }
        }

        private void Page_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click outside a grid clears that grid's selection, so a later Delete key press
            // there finds no selected row.
            if (this.operatorsDataGrid.IsMouseOver == false)
            {
                this.operatorsDataGrid.SelectedIndex = -1;
            }

            if (this.partNumbersDataGrid.IsMouseOver == false)
            {
                this.partNumbersDataGrid.SelectedIndex = -1;
            }

            this.nextButton.IsEnabled = checkValidation();
        }

        private void defaultValuesButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in this.operatorsDataGrid.Items)
            {
                var operatorData = item as RowData;
                if (operatorData == null) { break; }

                // The row position picks the letter: index 0 gives A and index 2 gives C. From
                // index 26 on the loop stops, so any later rows keep their old text.
                int index = this.operatorsDataGrid.Items.IndexOf(item);
                if (index >= 26) { break; }

                char name = Convert.ToChar('A' + index);
                // Turns the single letter into a one-character string through its ASCII byte.
                operatorData.cellText = System.Text.Encoding.ASCII.GetString(new byte[] { System.Convert.ToByte(name) });
            }
            // RowData does not notify the grid of changes, so without Refresh the new text would
            // not be shown.
            this.operatorsDataGrid.Items.Refresh();

            int partNumber = 1;
            foreach (var item in this.partNumbersDataGrid.Items)
            {
                var partItem = item as RowData;
                if (partItem == null) { break; }

                // D3 pads to three digits, so part 7 becomes PA-007; part 1000 prints as PA-1000.
                partItem.cellText = "PA-" + partNumber.ToString("D3");
                partNumber += 1;
            }
            this.partNumbersDataGrid.Items.Refresh();

            // Only these four boxes get defaults; confidence level and spec stay as typed, so
            // validation may still fail.
            this.sampleNameTextBox.Text = "핀";
            this.attributeTextBox.Text = "두께";
            this.successValueTextBox.Text = "0";
            this.appraiserTextBox.Text = "홍길동";

            this.nextButton.IsEnabled = checkValidation();
        }

        private void commonDataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                deleteKeyEvent(sender, e);
            }
        }

        private void deleteKeyEvent(object sender, KeyEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid == null) { return; }
            // While a cell is being edited, Delete goes to the TextBox and removes characters as
            // usual.
            if (e.OriginalSource is TextBox) { return; }

            var selectedRow = dataGrid.SelectedItem as RowData;
            if (selectedRow == null) { return; }

            // The text is cleared but the row is kept, so the row count still matches the
            // configured count. Handled then stops the grid from deleting the row itself.
            selectedRow.cellText = string.Empty;

            dataGrid.Items.Refresh();

            e.Handled = true;
        }

        /// <summary>
        /// Holds the values read from the text boxes; tolerance is 0 when the spec text did not
        /// parse.
        /// </summary>
        public class GeneralInfo
        {
            public string sampleName;
            public string attribute;
            public string appraiser;
            public string successValue;
            public string confidenceLevel;
            public double tolerance;
        }

        private void allTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.nextButton.IsEnabled = checkValidation();
        }

        private void partNumbersDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Changing cells commits edits, so revalidating here keeps the next button in step
            // with the grid contents.
            this.nextButton.IsEnabled = checkValidation();
        }

        private void operatorsDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            this.nextButton.IsEnabled = checkValidation();
        }

        private void knownVariableStandardCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.upperSpeclowerSpecStackPanel.Visibility = Visibility.Visible;
            // Checking means the variable standard is known, which requires the spec value shown
            // in this panel.
            this.msaWizardType = MsaWizardType.AttributeStandardKnownVariableStandardKnown;
        }

        private void knownVariableStandardCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.upperSpeclowerSpecStackPanel.Visibility = Visibility.Collapsed;
            this.msaWizardType = MsaWizardType.AttributeStandardKnownVariableStandardUnknown;
        }
    }
}
