/*
 * Collects the general information for a measurement-system study. The page builds one empty row
 * per part and one per operator from the setting data and lets the user fill those rows and the
 * text boxes. On Next it packs the values into a GeneralInfo and hands that, the two row lists and
 * the repeat count to MeasurementInputDataPage. msaWizardType must be set before initUIElement,
 * which reads it to choose the title, the layout and the config source for the interaction text.
 * Focus loss, cell changes, page clicks and the default-values button rerun checkValidation to
 * decide whether Next is enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using NLog;
using MahApps.Metro.Controls.Dialogs;
using System.Collections.ObjectModel;

namespace QI4A
{
    /// <summary>
    /// Interaction logic for MeasurementInputPage.xaml
    /// </summary>
    public partial class MeasurementInputPage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Copied from the SettingPage data in initValues. The part and operator counts size the
        /// two grids; the repeat count is only passed on to the next page.
        /// </summary>
        private int settingPartNumbers = 0;
        private int settingOperators = 0;
        private int settingRepeat = 0;

        private MsaWizardType msaWizardType = MsaWizardType.MeasurementRepeat;

        /// <summary>
        /// One editable grid cell. It raises no change notifications, so code that changes cellText
        /// calls Items.Refresh so the grid shows the new text.
        /// </summary>
        public class RowData
        {
            public string cellText { get; set; }

            public RowData(string text)
            {
                cellText = text;
            }
        }

        /// <summary>
        /// Plain text fields handed to MeasurementInputDataPage. studyVariation and tolerance carry
        /// numbers as strings.
        /// </summary>
        public class GeneralInfo
        {
            public string sampleName;
            public string attribute;
            public string spec;
            public string mUnitFirst;
            public string mUnitSecond;
            public string mName;
            public string mNumber;
            public string estimatorName;
            public string studyVariation;
            public string removeInteraction;
            public string tolerance;
        }

        public MeasurementInputPage(SettingPage.Data data, MsaWizardType type = MsaWizardType.MeasurementRepeat)
        {
            InitializeComponent();

            initValues(data);
            msaWizardType = type;
            initUIElement();
        }

        private void initValues(SettingPage.Data data)
        {
            settingPartNumbers = data.partNumbers;
            settingOperators = data.operators;
            settingRepeat= data.repeat;

            // cell initialize
            ObservableCollection<RowData> partItemsSource = new ObservableCollection<RowData>();
            // Rows start with null text, so validation fails until every row is filled. A count of
            // zero leaves the grid empty, and an empty grid passes validation.
            for (int i = 0; i < settingPartNumbers; ++i)
            {
                partItemsSource.Add(new RowData(null));
            }
            partNumbersDataGrid.ItemsSource = partItemsSource;

            ObservableCollection<RowData> operatorItemsSource = new ObservableCollection<RowData>();
            for (int i = 0; i < settingOperators; ++i)
            {
                operatorItemsSource.Add(new RowData(null));
            }
            operatorsDataGrid.ItemsSource = operatorItemsSource;
        }

        // Init button to default state
        private void initUIElement()
        {
            Background = System.Windows.Media.Brushes.Transparent;

            // These reflect the navigation history at construction. Only nextButton is changed
            // later, by the validation calls.
            beforeButton.IsEnabled = MsaManager.navigationService.CanGoBack;
            nextButton.IsEnabled = MsaManager.navigationService.CanGoForward;

            // The first tolerance option is the default, so the bound-entry panel stays hidden and
            // Next sends "0" unless the second option is chosen.
            toleranceIncludeRadioButton1.IsChecked = true;
            upperSpeclowerSpecStackPanel.Visibility = Visibility.Collapsed;

            var gageRnRStudy = ProjectManager.Config.Qda.GageStudy.GageRnRStudy;
            // Prefilled from the project config. NoRepeat reads the nested ANOVA option and the
            // other types read the plain ANOVA option.
            removeInteractionTextBox.Text = (msaWizardType == MsaWizardType.MeasurementNoRepeat
                ? gageRnRStudy.GageRnRStudyNestedAnovaOption : gageRnRStudy.GageRnRStudyAnovaOption).RemoveInteraction.Value;

            // A star width of 1 on every column splits the grid's width equally.
            foreach (DataGridColumn column in operatorsDataGrid.Columns)
            {
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }

            foreach (DataGridColumn column in partNumbersDataGrid.Columns)
            {
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
            }

            if (msaWizardType == MsaWizardType.MeasurementRepeat)
            {
                Title = "4단계 : (계량형 비파괴 검사) 일반 정보 입력";
            }
            else if (msaWizardType == MsaWizardType.MeasurementNoRepeat)
            {
                Title = "4단계 : (계량형 파괴 검사) 일반 정보 입력";
                // NoRepeat hides the interaction label and box and moves the tolerance controls up
                // one grid row to close the gap.
                label9.Visibility = Visibility.Collapsed;
                removeInteractionTextBox.Visibility = Visibility.Collapsed;
                label10.SetValue(Grid.RowProperty, 1);
                upperSpeclowerSpecStackPanel.SetValue(Grid.RowProperty, 2);
                toleranceStackPanel.SetValue(Grid.RowProperty, 1);
            }
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // Checked again here because the button state is refreshed only on certain events.
            if (checkValidation() == false)
            {
                MsaManager.msaWindow.showMessageAsync("알림", "입력된 값이 올바르지 않은 항목이 있습니다.");
                return;
            }

            // 값 설정
            List<string> partNumbers = new List<string>();
            // Collection stops at the first item that is not a RowData, so only the leading
            // RowData rows are sent.
            foreach (var row in partNumbersDataGrid.Items)
            {
                RowData rowData = row as RowData;

                if (rowData == null)
                { break; }

                partNumbers.Add(rowData.cellText);
            }

            List<string> operators = new List<string>();
            foreach (var row in operatorsDataGrid.Items)
            {
                RowData rowData = row as RowData;

                if (rowData == null)
                { break; }

                operators.Add(rowData.cellText);
            }

            string tolerance;

            // With the first option checked, tolerance is "0". Otherwise the raw text of the
            // spec-bound box is sent unparsed.
            if (toleranceIncludeRadioButton1.IsChecked == true)
                tolerance = "0";
            else
                tolerance = upperSpeclowerSpecTextBox.Text;

            // cf stays 0 if neither study-variation option is checked. Convert.ToString uses the
            // current culture, so 5.15 becomes "5,15" under a culture with a comma decimal
            // separator.
            double cf = 0;
            if (studyVariationRadioButton1.IsChecked == true)
                cf = 5.15;
            else if (studyVariationRadioButton2.IsChecked == true)
                cf = 6;

            GeneralInfo generalInfo = new GeneralInfo()
            {
                sampleName = sampleNameTextBox.Text,
                attribute = attributeTextBox.Text,
                spec = specTextBox.Text,
                mUnitFirst = mUnitFirstTextBox.Text,
                mUnitSecond = mUnitSecondTextBox.Text,
                mName = mNameTextBox.Text,
                mNumber = mNumberTextBox.Text,
                estimatorName = estimatorNameTextBox.Text,
                studyVariation = Convert.ToString(cf),
                removeInteraction = removeInteractionTextBox.Text,
                tolerance = Convert.ToString(tolerance)
            };

            // The lists keep grid order and travel with settingRepeat and the wizard type.
            MsaManager.navigationService.Navigate(new MeasurementInputDataPage(msaWizardType, operators, partNumbers, generalInfo, settingRepeat));
        }

        /// <summary>
        /// Returns false at the first non-RowData item or blank cell in the operator grid, then in
        /// the part grid, then at the first blank text box under dataInputGrid2. It returns true
        /// only when all of these pass.
        /// </summary>
        private bool checkValidation()
        {
            foreach (var row in operatorsDataGrid.Items)
            {
                RowData rowData = row as RowData;

                if (rowData == null)
                { return false; }

                if (string.IsNullOrWhiteSpace(rowData.cellText) == true)
                {
                    return false;
                }
            }

            foreach (var row in partNumbersDataGrid.Items)
            {
                RowData rowData = row as RowData;

                if (rowData == null)
                { return false; }

                if (string.IsNullOrWhiteSpace(rowData.cellText) == true)
                {
                    return false;
                }
            }

            // Every TextBox that FindVisualChildren yields under dataInputGrid2 must hold
            // non-blank text.
            IEnumerable<TextBox> items = MsaManager.FindVisualChildren<TextBox>(dataInputGrid2);
            foreach (var item in items)
            {
                if (string.IsNullOrWhiteSpace(item.Text) == true)
                {
                    return false;
                }
            }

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
            // A click outside a grid clears that grid's selection, so a later Delete key finds no
            // selected row there.
            if (operatorsDataGrid.IsMouseOver == false)
            {
                operatorsDataGrid.SelectedIndex = -1;
            }

            if (partNumbersDataGrid.IsMouseOver == false)
            {
                partNumbersDataGrid.SelectedIndex = -1;
            }

            nextButton.IsEnabled = checkValidation();
        }

        private void defaultValuesButton_Click(object sender, RoutedEventArgs e)
        {
            // Operators get letters starting at A, so index 2 gives "C". The i >= 26 stop keeps
            // the letters within A to Z, and rows past the 26th keep their current text.
            for (int i = 0; i < operatorsDataGrid.Items.Count; ++i)
            {
                RowData rowData = operatorsDataGrid.Items[i] as RowData;

                if (rowData == null || i >= 26)
                { break; }

                rowData.cellText = "" + (char)('A' + i);
            }
            operatorsDataGrid.Items.Refresh();

            for (int i = 0; i < partNumbersDataGrid.Items.Count; ++i)
            {
                RowData rowData = partNumbersDataGrid.Items[i] as RowData;

                if (rowData == null)
                { break; }

                // D3 pads the number to three digits: index 0 gives "PA-001" and index 11 gives
                // "PA-012", while index 999 gives "PA-1000".
                rowData.cellText = "PA-" + (i + 1).ToString("D3");
            }
            partNumbersDataGrid.Items.Refresh();

            // Only these eight boxes are filled. The interaction and spec-bound boxes keep their
            // text, so validation can still fail if one of those is blank.
            sampleNameTextBox.Text = "핀";
            attributeTextBox.Text = "두께";
            specTextBox.Text = "30";
            mUnitFirstTextBox.Text = "0.1";
            mUnitSecondTextBox.Text = "mm";
            mNameTextBox.Text = "두께측정기";
            mNumberTextBox.Text = "KK-101";
            estimatorNameTextBox.Text = "홍길동";

            nextButton.IsEnabled = checkValidation();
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
            DataGrid dg = sender as DataGrid;
            if (dg == null) { return; }
            // While a cell editor TextBox has the key, Delete is left to the editor for normal
            // character deletion.
            if (e.OriginalSource is TextBox) { return; }

            RowData rowData = dg.SelectedItem as RowData;

            if (rowData == null) { return; }

            // Clears only the selected row's text and keeps the row. Setting Handled stops the
            // DataGrid's own Delete-key handling.
            rowData.cellText = string.Empty;
            dg.Items.Refresh();

            e.Handled = true;
        }

        /// <summary>
        /// Re-evaluates Next whenever any text box wired to this handler loses focus.
        /// </summary>
        private void allTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            nextButton.IsEnabled = checkValidation();
        }

        private void partNumbersDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            nextButton.IsEnabled = checkValidation();
        }

        private void operatorsDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            nextButton.IsEnabled = checkValidation();
        }

        private void toleranceIncludeRadioButton1_Checked(object sender, RoutedEventArgs e)
        {
            // Hides the bound-entry panel. Next then ignores its text and sends "0".
            upperSpeclowerSpecStackPanel.Visibility = Visibility.Collapsed;
        }

        private void toleranceIncludeRadioButton2_Checked(object sender, RoutedEventArgs e)
        {
            upperSpeclowerSpecStackPanel.Visibility = Visibility.Visible;
        }
    }
}
