/*
 * Copies what the user entered in the options window into configOptionsElement when OK is clicked,
 * then closes the window and reports through ResponseManager or the log. The chart type held in
 * type decides which fields are copied. Variable-data charts (XbarR, XbarS, Xrm, Xbar) store eight
 * test options plus the standard-deviation settings. Attribute charts (P, NP, U, C, LaneyP,
 * LaneyU) store only the first four options, and any other type leaves the element unchanged.
 */
using System.Diagnostics;
using System.Windows;
using NLog;

namespace QI4A {
    /// <summary>
    /// ControlChartOptionWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ControlChartOptionWindow : Window {

        /// <summary>
        /// 결과를 설정합니다.
        /// </summary>
        /// <param name="sender">이벤트 발생 객체</param>
        /// <param name="e">이벤트 인자</param>
        private void okButton_Click(object sender, RoutedEventArgs e) {
            bool ActionChecker = false;

            // Any chart type not listed falls to default and writes nothing, so
            // configOptionsElement keeps whatever values it already held.
            switch (type) {
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                case ControlChartType.Xrm:
                case ControlChartType.Xbar:
                    configOptionsElement.CharacteristicItem.Value = characteristicItemTextBox.Text;
                    // SelectedIndex is stored as a string, and with no selection WPF reports -1,
                    // which is saved as "-1".
                    configOptionsElement.TestTypeIndex.Value = testSelectionComboBox.SelectedIndex.ToString();
                    configOptionsElement.Option1.Value = kIndex01TextBox.Text;
                    configOptionsElement.Option2.Value = kIndex02TextBox.Text;
                    configOptionsElement.Option3.Value = kIndex03TextBox.Text;
                    configOptionsElement.Option4.Value = kIndex04TextBox.Text;
                    configOptionsElement.Option5.Value = kIndex05TextBox.Text;
                    configOptionsElement.Option6.Value = kIndex06TextBox.Text;
                    configOptionsElement.Option7.Value = kIndex07TextBox.Text;
                    configOptionsElement.Option8.Value = kIndex08TextBox.Text;
                    // GetValueOrDefault turns an indeterminate (null) check box state into false,
                    // so each stored IsChecked is a plain true or false.
                    configOptionsElement.Option1.IsChecked = optionIndex01CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option2.IsChecked = optionIndex02CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option3.IsChecked = optionIndex03CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option4.IsChecked = optionIndex04CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option5.IsChecked = optionIndex05CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option6.IsChecked = optionIndex06CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option7.IsChecked = optionIndex07CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option8.IsChecked = optionIndex08CheckBox.IsChecked.GetValueOrDefault();
                    // Mode 2 is stored only when the R-bar radio button is checked; any other
                    // state, including null, stores 3.
                    configOptionsElement.StandardDeviationEstimateMode.Value = (rBarRadioButton.IsChecked == true) ? 2 : 3;
                    configOptionsElement.UseUBCForStandardDeviation.IsChecked = useUnbiasingConstantsCheckBox.IsChecked.GetValueOrDefault();
                    break;
                case ControlChartType.P:
                case ControlChartType.NP:
                case ControlChartType.U:
                case ControlChartType.C:
                case ControlChartType.LaneyP:
                case ControlChartType.LaneyU:
                    // Same characteristic and test-index copy as the variable-data branch, but
                    // only options 1 to 4 are written, so options 5 to 8 and the
                    // standard-deviation fields keep their prior values.
                    configOptionsElement.CharacteristicItem.Value = characteristicItemTextBox.Text;
                    configOptionsElement.TestTypeIndex.Value = testSelectionComboBox.SelectedIndex.ToString();
                    configOptionsElement.Option1.Value = kIndex01TextBox.Text;
                    configOptionsElement.Option2.Value = kIndex02TextBox.Text;
                    configOptionsElement.Option3.Value = kIndex03TextBox.Text;
                    configOptionsElement.Option4.Value = kIndex04TextBox.Text;
                    configOptionsElement.Option1.IsChecked = optionIndex01CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option2.IsChecked = optionIndex02CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option3.IsChecked = optionIndex03CheckBox.IsChecked.GetValueOrDefault();
                    configOptionsElement.Option4.IsChecked = optionIndex04CheckBox.IsChecked.GetValueOrDefault();
                    break;
                default:
                    break;
            }


            // The window is closed before the status text or log entry is produced.
            Close();

            if (ActionChecker) {
                // SetStateTextAsync is not awaited, so the handler returns without waiting for the
                // status text to update.
                ResponseManager.SetStateTextAsync("옵션을 설정하였습니다.", StateTextType.NORMAL);
            } else {
                log.Debug("옵션을 설정하는 도중 오류가 발생하였습니다.");
                return;
            }

        }
    }
}
