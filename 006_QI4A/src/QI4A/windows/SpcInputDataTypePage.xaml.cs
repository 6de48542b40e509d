/*
 * First wizard step: two radio buttons choose between entering new data and using sheet data, and
 * the Next button opens the matching page. The choice is kept in a field that only the radio
 * handlers set, and Next is enabled by whichever radio is checked first. The Back button's state
 * is set once, after the page loads.
 */
using NLog;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// SpcInputDataTypePage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SpcInputDataTypePage : Page
    {
        /// <summary>
        /// Set only by the two radio handlers. Until one of them runs, it holds the enum's default
        /// value.
        /// </summary>
        private SpcWizardInputDataType spcWizardInputDataType;

        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        public SpcInputDataTypePage()
        {
            InitializeComponent();

            // Queued at Loaded priority, so the navigation journal is read after construction
            // rather than while the page is still being built.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, (Action)(() =>
            {
                initUIElement();
            }));
        }

        #region Loading UI
        private void initUIElement()
        {
            Background = Brushes.Transparent;

            //스택 된 NavigationStack에 있은 페이지가 없으면 이전버튼은 비활성화한다.
            if (SpcManager.navigationService.CanGoBack)
            {
                // Back is enabled only when the journal holds an earlier page to return to.
                beforeButton.IsEnabled = true;
            }
            else
            {
                beforeButton.IsEnabled = false;
            }
        }

        #endregion

        private void inputNewDataRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Next stays disabled until a choice exists. Either radio handler enables it, so the
            // first check is enough.
            if (!nextButton.IsEnabled)
            {
                nextButton.IsEnabled = true;
            }

            spcWizardInputDataType = SpcWizardInputDataType.InputNewData;
        }

        private void inputSheetDataRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!nextButton.IsEnabled)
            {
                nextButton.IsEnabled = true;
            }

            spcWizardInputDataType = SpcWizardInputDataType.InputSheetData;
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // New data goes to the subgroup-size page, and sheet data goes to the sheet-input
            // page.
            if (spcWizardInputDataType == SpcWizardInputDataType.InputNewData)
            {
                SpcManager.navigationService.Navigate(new SpcDataSettingPage());
                return;
            }
            else if (spcWizardInputDataType == SpcWizardInputDataType.InputSheetData)
            {
                SpcManager.navigationService.Navigate(new SpcInputSheetData());
                return;
            }

            // Reached only when the field holds neither choice. The error is logged and no
            // navigation happens.
            log.Error("타입이 선택되지 않았습니다.");
        }
    }
}
