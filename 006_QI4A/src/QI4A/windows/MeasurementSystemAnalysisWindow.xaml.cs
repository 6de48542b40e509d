/*
 * Hosts the measurement-system-analysis wizard: a window whose frame starts on MsaHomePage and
 * whose Navigated handler redraws a five-box step indicator for each page type. The constructor
 * sets up the window before passing itself to MsaManager.init, and closing the window calls
 * MsaManager.clear. The two message methods are async void, so callers cannot await them and carry
 * on while the MahApps dialog is still open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using NLog;
using MahApps.Metro.Controls.Dialogs;

namespace QI4A
{
    /// <summary>
    /// Interaction logic for MeasurementSystemAnalysisWindow.xaml
    /// </summary>
    public partial class MeasurementSystemAnalysisWindow : MahApps.Metro.Controls.MetroWindow
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        public const string logConfigFilePath = "./config/logging.config";

        // 창 네비게이터
        public System.Windows.Navigation.NavigationService naviService { get; private set; }

        public async void showMessageAsync(string title, string message)
        {
            await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, title, message);
        }

        public async void showMessageNotImplAsync()
        {
            await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, "알림", "기능이 구현되지 않았습니다.");
        }

        public MeasurementSystemAnalysisWindow()
        {
            InitializeComponent();

            initUIElement();

            // Runs after initUIElement, so the frame's Source is already set when MsaManager
            // receives the window.
            MsaManager.init(this);
        }
        private void initUIElement()
        {
            Title = "측정시스템분석";

            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            SaveWindowPosition = true;
            ShowMinButton = false;            
            ShowMaxRestoreButton = false;
            ResizeMode = System.Windows.ResizeMode.CanResize;

            // The relative URI loads the home page into the frame. The resulting navigation raises
            // partFrame_Navigated, which draws the home-page step state.
            partFrame.Source = new System.Uri("/src/QI4A/Msa/MsaHomePage.xaml", System.UriKind.Relative);
        }

        private void partFrame_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Navigated can report null content, and then the indicator is left unchanged.
            if (e.Content == null)
            {
                return;
            }

            // This check stands alone, outside the else-if chain below. The home page collapses
            // steps 2 to 5 and highlights step 1.
            if (e.Content is MsaHomePage)
            {
                step2Border.Visibility = Visibility.Collapsed;
                step3Border.Visibility = Visibility.Collapsed;
                step4Border.Visibility = Visibility.Collapsed;
                step5Border.Visibility = Visibility.Collapsed;

                step1Border.Background = this.FindResource("AccentColorBrush") as Brush;
            }

            // The type-selection path shows all five steps and relabels steps 2 to 5 for that
            // flow.
            if (e.Content is MeasurementTypePage)
            {
                step2Border.Visibility = Visibility.Visible;
                step3Border.Visibility = Visibility.Visible;
                step4Border.Visibility = Visibility.Visible;
                step5Border.Visibility = Visibility.Visible;

                step1Border.Background = Brushes.LightGray;
                step2Border.Background = this.FindResource("AccentColorBrush") as Brush;
                step3Border.Background = Brushes.LightGray;

                step2TextBlock.Text = "2. 검사 방법 선택";
                step3TextBlock.Text = "3. 부품/측정자/측정 횟수 지정";
                step4TextBlock.Text = "4. 일반 정보 입력";
                step5TextBlock.Text = "5. 측정값 입력";
            }
            else if (e.Content is SettingPage)
            {
                // Only MeasurementTypePage makes step 5 visible, and MsaHomePage collapses it. A
                // collapsed step 5 therefore means the four-step flow, with relabelled steps and
                // step 2 highlighted. Otherwise SettingPage is step 3 of five.
                if (step5Border.Visibility == Visibility.Collapsed)
                {
                    step2Border.Visibility = Visibility.Visible;
                    step3Border.Visibility = Visibility.Visible;
                    step4Border.Visibility = Visibility.Visible;

                    step2TextBlock.Text = "2. 부품/측정자/측정 횟수 지정";
                    step3TextBlock.Text = "3. 일반 정보 입력";
                    step4TextBlock.Text = "4. 측정값 입력";

                    step1Border.Background = Brushes.LightGray;
                    step2Border.Background = this.FindResource("AccentColorBrush") as Brush;
                    step3Border.Background = Brushes.LightGray;
                }
                else
                {
                    step2Border.Background = Brushes.LightGray;
                    step3Border.Background = this.FindResource("AccentColorBrush") as Brush;
                    step4Border.Background = Brushes.LightGray;
                }
            }
            else if (e.Content is MeasurementInputPage)
            {
                // Each later page greys its neighbours and highlights its own step. The attribute
                // pages sit one step earlier (3 and 4) than the measurement pages (4 and 5).
                step3Border.Background = Brushes.LightGray;
                step4Border.Background = this.FindResource("AccentColorBrush") as Brush;
                step5Border.Background = Brushes.LightGray;
            }
            else if (e.Content is AttributeInputPage)
            {
                step2Border.Background = Brushes.LightGray;
                step3Border.Background = this.FindResource("AccentColorBrush") as Brush;
                step4Border.Background = Brushes.LightGray;
            }
            else if (e.Content is MeasurementInputDataPage)
            {
                step4Border.Background = Brushes.LightGray;
                step5Border.Background = this.FindResource("AccentColorBrush") as Brush;
            }
            else if (e.Content is AttributeInputDataPage)
            {
                step3Border.Background = Brushes.LightGray;
                step4Border.Background = this.FindResource("AccentColorBrush") as Brush;
            }
        }

        private void MetroWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clears MsaManager's state when the window closes, whether or not the wizard was
            // finished.
            MsaManager.clear();
        }
    }
}
