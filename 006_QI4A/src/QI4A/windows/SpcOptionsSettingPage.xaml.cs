/*
 * Wizard page for the lower and upper spec limits. The limits are validated, then written into the
 * shared config, which later steps read. For new data, Next goes to the data-entry page. For data
 * already held in the wizard model, Next sends the normal process capability request straight away
 * and goes to the control chart page on success. Back prefers the navigation journal and otherwise
 * rebuilds the previous page that matches the input type. The estimate and options buttons open
 * modal dialogs that are given this page.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonQILibrary;
using NLog;
using CommonQILibrary.Models;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using RootOutput = QIEngineWrapper.Models.RootOutput;

namespace QI4A
{
    /// <summary>
    /// SpcOptionsSettingPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SpcOptionsSettingPage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        private SpcWizardModel spcWizardModel = new SpcWizardModel();

        /// <summary>
        /// Chooses the branch taken by both the Next and Back buttons.
        /// </summary>
        private SpcWizardInputDataType spcWizardInputDataType;

        public SpcWizardOptions configOptionsElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions;
        public SpcWizardWindow configElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow;

        /// <summary>
        /// The model argument replaces the field's fresh instance, even when it is null. Only the
        /// sheet-data branch of nextButton_Click reads it, so that path needs a model whose
        /// dataList is filled.
        /// </summary>
        public SpcOptionsSettingPage(SpcWizardInputDataType _spcWizardInputDataType, SpcWizardModel _spcWizardModel = null)
        {
            InitializeComponent();
            // The page is its own data context, so XAML bindings resolve against this page's
            // members.
            DataContext = this;
            spcWizardInputDataType = _spcWizardInputDataType;
            spcWizardModel = _spcWizardModel;
            
            initUIElement();
        }

        private void initUIElement()
        {
            // Labels and button captions come from the resource manager, not from the XAML.
            textBlock3.Text = ResourceManager.resources.GetString("textBlockLowerSpec");
            textBlock4.Text = ResourceManager.resources.GetString("textBlockUpperSpec");
            estimateButton.Content = ResourceManager.resources.GetString("buttonEstimate");
            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");

            Background = Brushes.Transparent;
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            if (SpcManager.navigationService.CanGoBack)
            {
                SpcManager.navigationService.GoBack();
                return;
            }
       
            // Reached only when the journal has no back entry; a fresh previous page is built to
            // match the input type.
            if (spcWizardInputDataType == SpcWizardInputDataType.InputNewData)
            {
                SpcManager.navigationService.Navigate(new SpcDataSettingPage());
            }
            else
            {
                SpcManager.navigationService.Navigate(new SpcInputSheetData());
            }
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            if (!checkValidation()) return;
            
            // The config is written only after validation passes. Both the data-entry page and the
            // request below read the limits from there, not from the text boxes.
            configElement.LowerSpec.Value = lowerSpecTextBox.Text;
            configElement.UpperSpec.Value = upperSpecTextBox.Text;
            
            if (spcWizardInputDataType == SpcWizardInputDataType.InputNewData)
            {
                SpcManager.navigationService.Navigate(new SpcInputDataPage());
            }
            else
            {
                // Built the same way as on the data-entry page, except that Measures comes from
                // the model passed in. This includes the subgroup-size-of-1 choice of standard
                // deviation mode.
                var input = new ProcessCapabilityNormalInput
                {
                    DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL, // fixed - normal
                    Measures = spcWizardModel.dataList,
                    SubgroupSize = configElement.SubGroupSize.Value.ToString(),
                    LowerSpecLimit = configElement.LowerSpec.Value,
                    UpperSpecLimit = configElement.UpperSpec.Value,
                    Tolerance = configOptionsElement.K.Value,
                    StandardDeviationEstimateMode = Convert.ToDouble(configElement.SubGroupSize.Value) == 1 ? configOptionsElement.EqualToOneStandardDeviationMode.Value :configOptionsElement.OverOneStandardDeviationMode.Value,
                    UseUBCForOverallAnalysis = Convert.ToBoolean(configOptionsElement.UbcForOverall.Value) ? 1 : 0,
                    UseUBCForWithinSubgroupAnalysis = Convert.ToBoolean(configOptionsElement.UbcForWithin.Value)  ? 1 : 0,
                    Target = configOptionsElement.Target.Value,
                    MovingRange = configOptionsElement.UseMovingRangeOfLength.Value
                };
                
                // Blocks the UI thread until the engine replies; on failure the user stays on this
                // page with the message shown.
                var result = mainWindow.WebClient.ProcessCapabilityNormalAsync(input).Result;
                if (result.Code != Constant.QI_SUCCESS)
                {
                    log.Error(result.Message);
                    SpcManager.spcWindow.showMessageAsync($"알림", result.Message);
                    return;
                }

                SpcManager.navigationService.Navigate(new SpcControlChartPage(spcWizardModel));
            }
        }

        private bool checkValidation()
        {
            // At least one limit is required, so a one-sided spec such as an empty lower limit
            // with an upper limit of 10 passes. When both are empty, only the lower box is marked.
            if (String.IsNullOrEmpty(lowerSpecTextBox.Text) && String.IsNullOrEmpty(upperSpecTextBox.Text))
            {
                TextboxTool.setErrorTextBox(lowerSpecTextBox);
                SpcManager.spcWindow.showMessageAsync($"알림", $"규격 하한, 규격 상한 둘 중 하나의 값은 입력되어야 합니다.");
                return false;
            }

            if (!String.IsNullOrEmpty(lowerSpecTextBox.Text))
            {
                try
                {
                    Convert.ToDouble(lowerSpecTextBox.Text);
                }
                catch (Exception exception)
                {
                    log.Error(exception);
                    TextboxTool.setErrorTextBox(lowerSpecTextBox);
                    SpcManager.spcWindow.showMessageAsync($"알림", exception.Message);
                    return false;
                }
            }

            if (!String.IsNullOrEmpty(upperSpecTextBox.Text))
            {
                try
                {
                    Convert.ToDouble(upperSpecTextBox.Text);
                }
                catch (Exception exception)
                {
                    log.Error(exception);
                    TextboxTool.setErrorTextBox(upperSpecTextBox);
                    SpcManager.spcWindow.showMessageAsync($"알림", exception.Message);
                    return false;
                }
            }
            
            return true;
        }

        private void lowerSpecTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled rejects the typed characters. Only the new text in e.Text is
            // checked, not the whole box content, which is why checkValidation parses the full
            // value again.
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }

        private void upperSpecTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }

        private void estimateButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog gets this page, which gives it the page's public config fields.
            new SPCWizardEstimationWindow(this).ShowDialog();
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            new SPCWizardOptionsWindow(this).ShowDialog();
        }
    }
}
