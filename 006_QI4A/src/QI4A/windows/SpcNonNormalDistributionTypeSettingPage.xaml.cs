/*
 * Wizard step where the user picks a non-normal distribution with radio buttons. The choice is
 * written into the shared wizard model, and the next page, which runs the analysis as soon as it
 * is built, is pushed onto the wizard's navigation.
 */
using CommonQILibrary.Models;
using NLog;
using OxyPlot.Wpf;
using QIEngineWrapper;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// SpcNonNormalDistributionTypeSettingPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SpcNonNormalDistributionTypeSettingPage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        private SpcWizardModel spcWizardModel = new SpcWizardModel();
        public SpcNonNormalDistributionTypeSettingPage(SpcWizardModel _spcWizardModel)
        {
            this.InitializeComponent();
            // Keeps the model shared across the wizard pages so the chosen distribution reaches
            // the next step.
            this.spcWizardModel = _spcWizardModel;
            initUIElement();
        }

        private void initUIElement()
        {
            this.Background = Brushes.Transparent;
            this.beforeButton.IsEnabled = SpcManager.navigationService.CanGoBack;
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true treats null as unchecked. If no
            // button is checked, the model keeps whatever distribution it already held.
            if (exponentialRadioButton.IsChecked == true)
                spcWizardModel.nonnormalDistributionType = QI_DISTIBUTION_CODE.QI_DIST_EXPONENTIAL;
            else if (lognormalRadioButton.IsChecked == true)
                spcWizardModel.nonnormalDistributionType = QI_DISTIBUTION_CODE.QI_DIST_LOGNORMAL;
            else if(weibullRadioButton.IsChecked == true)
                spcWizardModel.nonnormalDistributionType = QI_DISTIBUTION_CODE.QI_DIST_WEIBULL;

            // Constructing the next page starts the capability analysis straight away with the
            // value just set.
            SpcManager.navigationService.Navigate(
                new SpcCapabilityAnalysisNonNormalPage(spcWizardModel));
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            // The guard avoids calling GoBack when the journal has no earlier page.
            if (SpcManager.navigationService.CanGoBack)
                SpcManager.navigationService.GoBack();
        }
    }
}
