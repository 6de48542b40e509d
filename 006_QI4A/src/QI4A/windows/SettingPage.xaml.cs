/*
 * Wizard page that collects a part count, an operator count and a repeat count through three
 * numeric up-down controls, which start at 10, 3 and 2. The wizard type passed to the constructor
 * picks the page title and decides which input page receives the counts when Next is pressed. All
 * moves go through the shared MsaManager.navigationService. Back returns to the previous page, or
 * opens a new home page when there is no history.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// Interaction logic for SettingPage.xaml
    /// </summary>
    public partial class SettingPage : Page
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Plain holder for the three counts that is handed to the next page; it uses public
        /// fields, not properties.
        /// </summary>
        public class Data
        {
            public int partNumbers;
            public int operators;
            public int repeat;
        }

        /// <summary>
        /// Set once in the constructor, before initUIElement runs, because both the title switch
        /// and the Next routing read it.
        /// </summary>
        private MsaWizardType msaWizardType;

        public SettingPage(MsaWizardType type = MsaWizardType.MeasurementRepeat)
        {
            InitializeComponent();
            // Bindings in the XAML resolve against the page itself.
            DataContext = this;

            this.msaWizardType = type;

            // Must follow InitializeComponent, which creates the named controls this method writes
            // to.
            initUIElement();
        }

        private void initUIElement()
        {
            Background = System.Windows.Media.Brushes.Transparent;
            partNumbersNumericUpDown.Value = 10;
            operatorsNumericUpDown.Value = 3;
            repeatNumericUpDown.Value = 2;

            // Any type other than the two measurement kinds falls to the default branch, the
            // attribute step.
            switch (msaWizardType)
            {
                default:
                    this.Title = "2단계 : (계수형) 부품 수/측정자 수/측정 횟수 지정";
                    this.textBlock.Text = "설명: ";
                    break;
                case MsaWizardType.MeasurementRepeat:
                    this.Title = "3단계 : (계량형 - 비파괴 검사) 부품 수/측정자 수/측정 횟수 지정";
                    this.textBlock.Text = "설명: ";
                    break;
                case MsaWizardType.MeasurementNoRepeat:
                    this.Title = "3단계 : (계량형 - 파괴 검사) 부품 수/측정자 수/측정 횟수 지정";
                    this.textBlock.Text = "설명: ";
                    break;
            }
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            // NavigationService.GoBack throws when there is no back entry, so a fresh home page is
            // opened in that case.
            if (MsaManager.navigationService.CanGoBack == true)
            {
                MsaManager.navigationService.GoBack();
            }
            else
            {
                MsaManager.navigationService.Navigate(new MsaHomePage());
            }
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // If any control is empty, the step stops after a notice.
            if (checkValidation() == false)
            {
                MsaManager.msaWindow.showMessageAsync("알림", "입력된 값이 올바르지 않습니다.");
                return;
            }

            // Value is a nullable double, and unwrapping it cannot throw here because
            // checkValidation rejected nulls; the cast drops any fraction, so 2.7 becomes 2.
            int partNumbers = (int)partNumbersNumericUpDown.Value.Value;
            int operators = (int)operatorsNumericUpDown.Value.Value;
            int repeat = (int)repeatNumericUpDown.Value.Value;

            Data data = new Data
            {
                partNumbers = partNumbers,
                operators = operators,
                repeat = repeat
            };

            // The default branch goes to the attribute input page; both measurement types share
            // MeasurementInputPage and pass their type along.
            switch(msaWizardType)
            {
                default:
                    MsaManager.navigationService.Navigate(new AttributeInputPage(data));
                    break;
                case MsaWizardType.MeasurementRepeat:
                    MsaManager.navigationService.Navigate(new MeasurementInputPage(data, MsaWizardType.MeasurementRepeat));
                    break;
                case MsaWizardType.MeasurementNoRepeat:
                    MsaManager.navigationService.Navigate(new MeasurementInputPage(data, MsaWizardType.MeasurementNoRepeat));
                    break;
            }
        }

        /// <summary>
        /// Only the presence of a value is tested, not the size of each count.
        /// </summary>
        private bool checkValidation()
        {
            if (partNumbersNumericUpDown.Value == null)
                return false;
            if (operatorsNumericUpDown.Value == null)
                return false;
            if (repeatNumericUpDown.Value == null)
                return false;

            return true;
        }
    }
}
