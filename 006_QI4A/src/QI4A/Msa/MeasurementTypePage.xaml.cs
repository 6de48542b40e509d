/*
 * Lets the user choose between repeated and non-repeated measurement and steers the wizard through
 * the shared MsaManager.navigationService. Each radio-button handler stores the choice in
 * selectedType and enables Next. Next then navigates to a SettingPage built with the matching
 * MsaWizardType. Before uses journal history when it exists; otherwise it returns to MsaHomePage,
 * but only for the Repeat choice. Button states are set after construction, once the queued
 * Loaded-priority work runs.
 */
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace QI4A
{
    /// <summary>
    /// MeasurementTypePage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MeasurementTypePage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        private enum SelectedType
        {
            Repeat,

            NoRepeat
        }

        private SelectedType selectedType;

        public MeasurementTypePage()
        {
            InitializeComponent();
            // Queued at Loaded priority instead of being called directly, so the navigation
            // service's back and forward state is read after the constructor has returned.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new System.Action(() =>
            {
                this.initUIElement();
            }));
        }

        private void initUIElement()
        {
            this.Background = Brushes.Transparent;

            // 처음 페이지 진입 시 Before Button 상태
            // 처음 페이지 진입 시 Next Button 상태
            // 초기 페이지 버튼 상태 설정
            beforeButton.IsEnabled = MsaManager.navigationService.CanGoBack;
            // Next starts disabled unless forward history exists, and checking either radio button
            // turns it on.
            nextButton.IsEnabled = MsaManager.navigationService.CanGoForward;
        }
        private void repeatRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!nextButton.IsEnabled)
            {
                nextButton.IsEnabled = true;
            }
            this.selectedType = SelectedType.Repeat;
        }

        private void noRepeatRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!nextButton.IsEnabled)
            {
                nextButton.IsEnabled = true;
            }
            this.selectedType = SelectedType.NoRepeat;
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // selectedType holds Repeat, the enum's zero value, until a radio button is checked.
            // So when forward history alone has enabled Next, it opens the repeat SettingPage.
            switch (this.selectedType)
            {
                case SelectedType.Repeat:
                    MsaManager.navigationService.Navigate(new SettingPage(MsaWizardType.MeasurementRepeat));
                    break;
                case SelectedType.NoRepeat:
                    MsaManager.navigationService.Navigate(new SettingPage(MsaWizardType.MeasurementNoRepeat));
                    break;
                default:
                    log.Error("타입이 선택되지 않았습니다.");
                    break;
            }
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            if (MsaManager.navigationService.CanGoBack)
            {
                MsaManager.navigationService.GoBack();
            }
            else
            {
                //없을 경우 메뉴 페이지로 이동
                switch (this.selectedType)
                {
                    // With no back history, only the Repeat choice navigates to MsaHomePage, and
                    // NoRepeat leaves the page where it is.
                    case SelectedType.Repeat:
                        MsaManager.navigationService.Navigate(new MsaHomePage());
                        break;
                    case SelectedType.NoRepeat:
                        break;
                    default:
                        log.Error("타입이 선택되지 않았습니다.");
                        break;
                }
            }
        }
    }
}
