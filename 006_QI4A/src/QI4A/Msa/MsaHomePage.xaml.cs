/*
 * Serves as the first wizard page, where the user picks measurement or appraisal. The radio
 * handlers record the choice and enable Next, and Next navigates through the shared
 * MsaManager.navigationService. Measurement goes to MeasurementTypePage, and Appraisal goes
 * straight to a SettingPage for MsaWizardType.AttributeStandardKnownVariableStandardUnknown.
 * Before never navigates and only logs an error.
 */
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// MsaHomePage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MsaHomePage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        private enum SelectedType
        {
            Measurement,
            Appraisal
        }

        private SelectedType selectedType;

        public MsaHomePage()
        {
            InitializeComponent();
            // Called synchronously, unlike in MeasurementTypePage, so the button states reflect
            // the navigation service as it stood before this page was navigated to.
            initUIElement();
        }

        private void initUIElement()
        {
            this.Background = Brushes.Transparent;

            // 처음 페이지 진입 시 Before Button 상태
            // 처음 페이지 진입 시 Next Button 상태
            // 초기 페이지 버튼 상태 설정
            beforeButton.IsEnabled = MsaManager.navigationService.CanGoBack;
            nextButton.IsEnabled = MsaManager.navigationService.CanGoForward;
        }
        private void measurementRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!nextButton.IsEnabled)
            {
                nextButton.IsEnabled = true;
            }
            this.selectedType = SelectedType.Measurement;
        }

        private void appraisalRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!nextButton.IsEnabled)
            {
                nextButton.IsEnabled = true;
            }
            this.selectedType = SelectedType.Appraisal;
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // selectedType starts as Measurement, the enum's zero value, so MeasurementTypePage is
            // the target when only forward history has enabled Next.
            switch (this.selectedType)
            {
                case SelectedType.Measurement:
                    MsaManager.navigationService.Navigate(new MeasurementTypePage());
                    break;
                case SelectedType.Appraisal:
                    MsaManager.navigationService.Navigate(new SettingPage(MsaWizardType.AttributeStandardKnownVariableStandardUnknown));
                    break;
                default:
                    log.Error("타입이 선택되지 않았습니다.");
                    break;
            }
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            // There is nowhere before the home page, so the button is a no-op apart from this log
            // entry.
            log.Error("홈 페이지의 뒤로 이동 할 수 없습니다.");
        }
    }
}
