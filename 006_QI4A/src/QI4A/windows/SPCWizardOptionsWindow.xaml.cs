/*
 * Lets the user edit the SPC wizard options held in
 * ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions. The constructor fills in localized labels,
 * sets fixed enable states, and loads the stored values into the controls. OK checks the tolerance
 * field, turns the checked radio buttons into integer codes, and writes every value back into the
 * same options element before closing. Cancel and the x button close the window without writing
 * anything. The display codes are 0 auto, 1 parts-per and 2 percents. The chart type codes are 0
 * auto, 1 Xbar-R and 2 Xbar-S, and SpcControlChartPage reads them to pick a chart.
 */
namespace QI4A
{
    using CommonQILibrary.Models;
    using MahApps.Metro.Controls;
    using NLog;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// SPCWizardOptionsWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SPCWizardOptionsWindow : MetroWindow
    {
        private static readonly NLog.Logger log = LogManager.GetCurrentClassLogger();
        #region field

        #region caller
        private SpcOptionsSettingPage callerWindow { get; set; }
        /// <summary>
        /// The options element is read once in the constructor and written once in okButton_Click,
        /// and it is the only state the loading and saving paths share.
        /// </summary>
        private SpcWizardOptions configOptionsElement { get; set; }

        /// <summary>
        /// A field initializer runs before the constructor body, and Single() throws unless exactly
        /// one MainWindow is open at that moment.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        #endregion

        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent must run first so the named controls exist. configOptionsElement
        /// must be assigned before initOptionValues reads from it.
        /// </summary>
        public SPCWizardOptionsWindow(SpcOptionsSettingPage caller)
        {
            this.InitializeComponent();
            this.callerWindow = caller;
            this.configOptionsElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions;

            InitLangugeResource();

            this.initUIElement();

            // The bool result is ignored here, so if loading fails partway the exception is only
            // logged and the controls filled so far keep their values.
            this.initOptionValues();
        }
        #endregion

        #region event

        /// <summary>
        /// These enable states are fixed and do not depend on the loaded options, so the
        /// within-subgroup, overall and confidence-interval controls are always disabled.
        /// </summary>
        private void initUIElement()
        {
            this.targetTextBox.IsEnabled = true;
            this.withinSubCheckBox.IsEnabled = false;
            this.overallCheckBox.IsEnabled = false;
            this.partsPerRadioButton.IsEnabled = true;
            this.percentsRadioButton.IsEnabled = true;
            this.inclConfIntervalCheckBox.IsEnabled = false;
            this.confiLevelTextBox.IsEnabled = false;
            this.confiIntervalComboBox.IsEnabled = false;
        }

        /// <summary>
        /// Every label comes from a resource key. autoRadioButton2 reuses the radioButtonAuto key,
        /// and the xbarR/xbarS radio buttons get no text here.
        /// </summary>
        private void InitLangugeResource()
        {
            this.targetTextBlock.Text = ResourceManager.resources.GetString("textBlockTarget");
            this.toleranceKTextBlock.Text = ResourceManager.resources.GetString("textBlockToleranceK");
            this.performAnalysisTextBlock.Text = ResourceManager.resources.GetString("textBlockPerformAnalysis");
            this.withinSubCheckBox.Content = ResourceManager.resources.GetString("checkBoxWithinSub");
            this.overallCheckBox.Content = ResourceManager.resources.GetString("checkBoxOverall");
            this.displayTextBlock.Text = ResourceManager.resources.GetString("textBlockDisplay");
            this.autoRadioButton.Content = ResourceManager.resources.GetString("radioButtonAuto");
            this.partsPerRadioButton.Content = ResourceManager.resources.GetString("radioButtonPartsPer");
            this.percentsRadioButton.Content = ResourceManager.resources.GetString("radioButtonPercents");
            this.controlChartTypeTextBlock.Text = ResourceManager.resources.GetString("textBlockControlChartType");
            this.autoRadioButton2.Content = ResourceManager.resources.GetString("radioButtonAuto");
            this.inclConfIntervalCheckBox.Content = ResourceManager.resources.GetString("checkBoxInclConfInterval");
            this.confidencelevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            this.confIntervalTextBlock.Text = ResourceManager.resources.GetString("textBlockConfInterval");
            this.twoSideComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemTwoSide");
            this.oneSideComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemOneSide");
            this.titleTextBlock.Text = ResourceManager.resources.GetString("textBlockTitle");
            this.characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");

            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }


        /// <summary>
        /// Stored codes 0, 1 and 2 each check one radio button, and any other code falls to
        /// default, which leaves that group as the XAML set it. Any exception while reading the
        /// options returns false.
        /// </summary>
        private bool initOptionValues()
        {
            try
            {
                this.targetTextBox.Text = this.configOptionsElement.Target.Value;
                this.toleranceTextBox.Text = this.configOptionsElement.K.Value;

                switch (this.configOptionsElement.Display.Value)
                {
                    case 0:
                        this.autoRadioButton.IsChecked = true;
                        break;
                    case 1:
                        this.partsPerRadioButton.IsChecked = true;
                        break;
                    case 2:
                        this.percentsRadioButton.IsChecked = true;
                        break;
                    default:
                        break;
                }
                switch (this.configOptionsElement.ControlChartType.Value)
                {
                    case 0:
                        this.autoRadioButton2.IsChecked = true;
                        break;
                    case 1:
                        this.xbarRRadioButton.IsChecked = true;
                        break;
                    case 2:
                        this.xbarSRadioButton.IsChecked = true;
                        break;
                    default:
                        break;
                }
                this.characteristicItemTextBox.Text = this.configOptionsElement.CharacteristicItem.Value;
                this.titleTextBox.Text = this.configOptionsElement.Title.Value;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the exact text "0" is refused, so "0.0" or "00" passes. okButton_Click calls this
        /// after the text has already been checked as a double.
        /// </summary>
        private bool checkValidation()
        {
            if(this.toleranceTextBox.Text=="0")
            {
                alertTextBlockState(true, "공차는 0이 들어갈 수 없습니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hidden keeps the block's layout space, so showing and hiding the alert does not shift
        /// the other controls.
        /// </summary>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            if (isVisible)
            {
                this.alertTextBlock.Visibility = Visibility.Visible;
                this.alertTextBlock.Text = message;
            }
            else
            {
                this.alertTextBlock.Visibility = Visibility.Hidden;
                this.alertTextBlock.Text = string.Empty;
            }
        }
        #endregion

        #region control event

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Nothing is written to the options element unless both checks pass, so a rejected
        /// tolerance leaves the stored configuration unchanged.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            //입력부분 check
            if (!TextboxTool.checkDoubleAndAddTooltip(toleranceTextBox))
                return;

            if (!this.checkValidation())
                return;

            // Both codes start at 0, so if no radio button in a group is checked the saved value
            // is auto. For example, with percents checked displayValue becomes 2.
            int displayValue = 0;
            int controlChartType = 0;
            // IsChecked is a nullable bool, and Convert.ToBoolean turns its boxed null into false,
            // so an indeterminate button counts as unchecked.
            if (Convert.ToBoolean(this.autoRadioButton.IsChecked))
            {
                displayValue = 0;
            }
            else if (Convert.ToBoolean(this.partsPerRadioButton.IsChecked))
            {
                displayValue = 1;
            }
            else if (Convert.ToBoolean(this.percentsRadioButton.IsChecked))
            {
                displayValue = 2;
            }

            if (Convert.ToBoolean(this.autoRadioButton2.IsChecked))
            {
                controlChartType = 0;
            }
            else if (Convert.ToBoolean(this.xbarRRadioButton.IsChecked))
            {
                controlChartType = 1;
            }
            else if (Convert.ToBoolean(this.xbarSRadioButton.IsChecked))
            {
                controlChartType = 2;
            }

            //입력 값 반영
            this.configOptionsElement.K.Value = this.toleranceTextBox.Text;

            // Target and the two text fields below are saved exactly as typed, with no numeric
            // check like the one tolerance got.
            this.configOptionsElement.Target.Value = this.targetTextBox.Text;

            this.configOptionsElement.Display.Value = displayValue;
            this.configOptionsElement.ControlChartType.Value = controlChartType;
            this.configOptionsElement.CharacteristicItem.Value = this.characteristicItemTextBox.Text;
            this.configOptionsElement.Title.Value = this.titleTextBox.Text;
  
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// DragMove only works while the left button is held and throws otherwise, which is why the
        /// button is checked first. This lets the window be moved by dragging anywhere on it.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
        #endregion

        private void toleranceTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }
    }
}
