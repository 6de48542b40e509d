/*
 * Second wizard step on the new-data path: it reads a subgroup size and a data count per subgroup
 * from two numeric spinners, writes both into the shared SPC wizard config and moves on to the
 * options page. Going back uses the navigation journal when it can, or otherwise opens the
 * input-type page.
 */
using MahApps.Metro.Controls;
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// SpcDataSettingPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SpcDataSettingPage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        public SpcDataSettingPage()
        {
            InitializeComponent();

            DataContext = this;

            initUIElement();
        }
        #region Loading UI
        private void initUIElement()
        {
            this.Background = Brushes.Transparent;

            // Starting values shown when the page opens: 5 per subgroup and 10 per subgroup.
            subgroupSizeNumericUpDown.Value = 5;
            dataSizeBySubgroupNumericUpDown.Value = 10;
        }

        #endregion

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            // If the journal holds an earlier page, return to it. Otherwise open a new
            // SpcInputDataTypePage so the button still leads somewhere.
            if (SpcManager.navigationService.CanGoBack)
            {
                SpcManager.navigationService.GoBack();
                return;
            }
            SpcManager.navigationService.Navigate(new SpcInputDataTypePage());
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // Validation only checks that both spinners hold a value; neither range is checked
            // here.
            if (!checkValidation())
            {
                SpcManager.spcWindow.showMessageAsync("알림", "입력된 값이 올바르지 않습니다.");
                return;
            }
            // The int cast truncates any fraction, so 5.7 becomes 5.
            var subgroupSize = (int)subgroupSizeNumericUpDown.Value;
            var dataSizeBySubgroup = (int)dataSizeBySubgroupNumericUpDown.Value;

            // The next page gets only the input type and null, so the sizes reach later steps only
            // through this shared config.
            ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.SubGroupSize.Value = subgroupSize;
            ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.DataSizeBySubgroup.Value = dataSizeBySubgroup;

            SpcManager.navigationService.Navigate(new SpcOptionsSettingPage(SpcWizardInputDataType.InputNewData, null));
        }

        private bool checkValidation()
        {
            if (!subgroupSizeNumericUpDown.Value.HasValue)
            {
                return false;
            }
            if (!dataSizeBySubgroupNumericUpDown.Value.HasValue)
            {
                return false;
            }

            return true;
        }
    }
}
