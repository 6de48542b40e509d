/*
 * Builds the SPC wizard's final report window from one SpcWizardModel by placing three chart user
 * controls in three content hosts: a control chart, a basic statistics and normality test chart,
 * and a capability analysis chart. The control chart's settings come from the XbarR config when
 * the model's type is XbarR, and from the XbarS config for every other type. The capability chart
 * is built either from the model's normal-analysis fields or from its non-normal ones, depending
 * on the model's capability analysis type. The window title comes from the wizard config, with a
 * fixed default text.
 */
using NLog;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;
using QIEngineWrapper.Models;
using System.Windows;
using System.Windows.Controls;

namespace QI4A
{
    /// <summary>
    /// Interaction logic for SpcResultChartWindow.xaml
    /// </summary>
    public partial class SpcResultChartWindow : Window
    {
        private ControlChartViewUserControl controlChartViewUserControl;
        private BasicStatisticsNormalityTestChartUserControl basicStatisticsNormalityTestChartUserControl;
        /// <summary>
        /// One field is used for both the normal and the non-normal capability chart, despite its
        /// name.
        /// </summary>
        private CapabilityAnalysisNormalChartUserControl capabilityAnalysisNormalChartUserControl;

        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        public SpcResultChartWindow(SpcWizardModel spcWizardModel)
        {
            InitializeComponent();

            // The three ChartManager calls prepare the window, its size and its events before any
            // content is set.
            ChartManager.initChartWindow(this);
            ChartManager.initChartWindowSize(this);
            ChartManager.initChartWindowEvent(this);

            // A null or empty configured title falls back to the default report title.
            titleTextBlock.Text = string.IsNullOrEmpty(ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.Title.Value) ? "SPC 마법사 최종 리포트" : ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.Title.Value;

            // Declared dynamic so the same two variables can take whichever chart type's window
            // and options objects are picked below. Member binding on them then happens at run
            // time.
            dynamic controlchartParamsUserInput;
            dynamic config;
            // Only XbarR selects the XbarR settings; any other chart type uses the XbarS settings.
            if (spcWizardModel.controlChartType == ControlChartType.XbarR)
            {
                controlchartParamsUserInput = ProjectManager.Config.Qda.ControlChart.XbarR.XbarRWindow;
                config = ProjectManager.Config.Qda.ControlChart.XbarR.XbarROptions;
            }
            else
            {
                controlchartParamsUserInput = ProjectManager.Config.Qda.ControlChart.XbarS.XbarSWindow;
                config = ProjectManager.Config.Qda.ControlChart.XbarS.XbarSOptions;
            }

            // Both control chart results from the model are passed on, and the control decides how
            // to use them.
            controlChartViewUserControl = new ControlChartViewUserControl(
                                        new ControlChartParams(
                                                                spcWizardModel.controlChartType,
                                                                ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizardSingleView,
                                                                controlchartParamsUserInput,
                                                                config,
                                                                spcWizardModel.controlChartResultA,
                                                                spcWizardModel.controlChartResultB
                                                                )
                                       );
            controlChart.Content = controlChartViewUserControl;

            // The normality test chart is built from the model's normal distribution test output
            // together with the user's input data.
            basicStatisticsNormalityTestChartUserControl = new BasicStatisticsNormalityTestChartUserControl(
                                        new BasicStatisticsNormalityTestChartParams(
                                                                                    spcWizardModel.distributionTestNormalOutputContents,
                                                                                    spcWizardModel.userInput,
                                                                                    ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizardSingleView
                                                                                    )
                                                                                    );
            basicStatisticsNormalityTestChart.Content = basicStatisticsNormalityTestChartUserControl;

            // The normal case uses its own data list and its own normality test output. The return
            // skips the non-normal build below.
            if (spcWizardModel.capabilityAnalysisType == CapabilityAnalysisType.Normal)
            {

                capabilityAnalysisNormalChartUserControl = new CapabilityAnalysisNormalChartUserControl(
                                            new CapabilityAnalysisParams(
                                                                         CapabilityAnalysisType.Normal,
                                                                         spcWizardModel.processCapabilityNormalOutputContents,
                                                                         spcWizardModel.capabilityAnalysisNormalDataList,
                                                                         ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizardSingleView,
                                                                         spcWizardModel.capabilityAnalysisNormalDistributionTestNormalOutputContents)
                                            );

                capabilityAnalysisNormalChart.Content = capabilityAnalysisNormalChartUserControl;
                return;
            }

            // The non-normal case uses the general data list and the non-normal capability output,
            // with no normality test output. The cast gives the null a static type for the
            // constructor call.
            capabilityAnalysisNormalChartUserControl = new CapabilityAnalysisNormalChartUserControl(
                                            new CapabilityAnalysisParams(
                                                                         CapabilityAnalysisType.NonNormal,
                                                                         spcWizardModel.processCapabilityNonnormalOutputContents,
                                                                         spcWizardModel.dataList,
                                                                         ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizardSingleView,
                                                                         (DistributionTestNormalOutputContents)null));

            capabilityAnalysisNormalChart.Content = capabilityAnalysisNormalChartUserControl;
        }
    }
}
