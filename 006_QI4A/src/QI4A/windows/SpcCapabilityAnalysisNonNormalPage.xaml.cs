/*
 * Wizard step that runs a non-normal process capability analysis when the page is constructed. It
 * sends the shared wizard model's measurements and distribution choice, together with the
 * configured spec limits, to the engine. On success it stores the engine output in that model and
 * opens a chart window. The buttons close the wizard, step back, or open a report window built
 * from the same model.
 */
using CommonQILibrary.Models;
using NLog;
using OxyPlot.Wpf;
using QIEngineWrapper;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// SpcCapabilityAnalysisNonNormalPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SpcCapabilityAnalysisNonNormalPage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Single() requires exactly one MainWindow to be open when the page is created; its
        /// WebClient makes the engine call.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        private SpcWizardModel spcWizardModel = new SpcWizardModel();
        /// <summary>
        /// Configuration is read once, when the page is constructed.
        /// </summary>
        public SpcWizardOptions configOptionsElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions;
        public SpcWizardWindow configElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow;
        
        public SpcCapabilityAnalysisNonNormalPage(SpcWizardModel _spcWizardModel)
        {
            this.InitializeComponent();
            // Replaces the default model with the instance shared by the wizard pages, so results
            // written here are visible to later steps.
            this.spcWizardModel = _spcWizardModel;
            initUIElement();
            // Runs during construction, so navigating to this page immediately triggers the engine
            // call.
            showChart();
        }

        private void initUIElement()
        {
            this.Background = Brushes.Transparent;
            this.beforeButton.IsEnabled = SpcManager.navigationService.CanGoBack;
        }

        private void showChart()
        {
            try
            {
                // The distribution code is the enum chosen on the previous page, cast to int for
                // the engine.
                ProcessCapabilityNonnormalInput processCapabilityNonnormalInput = new ProcessCapabilityNonnormalInput()
                {
                    DistributionCode = (int)spcWizardModel.nonnormalDistributionType,
                    Measures = spcWizardModel.dataList,
                    LowerSpecLimit = configElement.LowerSpec.Value,
                    UpperSpecLimit = configElement.UpperSpec.Value,
                };

                // .Result blocks the calling thread until the engine call completes.
                var output = mainWindow.WebClient.ProcessCapabilityNonnormalAsync(processCapabilityNonnormalInput).Result;

                // On a non-success code the page logs the message, shows it, and returns before
                // storing output, so the model keeps its previous contents.
                if (output.Code != Constant.QI_SUCCESS)
                {
                    log.Error(output.Message);
                    ResponseManager.popUpErrorUserMessageBox(output.Message);
                    return;
                }

                // Stored so that the report window opened by runSpcReportButton_Click can use
                // these results.
                spcWizardModel.processCapabilityNonnormalOutputContents = output.Contents;

                CapabilityAnalysisNormalChartWindow capabilityAnalysisNormalChartWindow = new CapabilityAnalysisNormalChartWindow(
                    CapabilityAnalysisType.NonNormal, output.Contents, spcWizardModel.dataList, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizard);

                capabilityAnalysisNormalChartWindow.Show();
            }
            catch (QdaEngineException ex)
            {
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
            }
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)SpcManager.spcWindow).Close();
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            if (SpcManager.navigationService.CanGoBack)
                SpcManager.navigationService.GoBack();
        }

        private void runSpcReportButton_Click(object sender, RoutedEventArgs e)
        {
            // The report window receives the whole model, including any output stored by
            // showChart.
            SpcResultChartWindow spcResultWindow = new SpcResultChartWindow(spcWizardModel);
            spcResultWindow.Show();
        }
    }
}
