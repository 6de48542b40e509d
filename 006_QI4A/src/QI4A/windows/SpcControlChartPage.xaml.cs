/*
 * Builds the control-chart step of the SPC wizard, and all of the work happens inside the
 * constructor. It reads the subgroup size and chart-type option, picks Xbar-R or Xbar-S, and sends
 * the measurements through the main window's web client. It then builds two line series, the mean
 * chart and the range or standard-deviation chart, and stores them on the shared SpcWizardModel.
 * Finally it opens a ControlChartViewWindow and writes a one-line summary. Next hands the same
 * model to the normality test page, and before steps back through the navigation history.
 */
namespace QI4A
{
    using CommonQILibrary.Models;
    using MahApps.Metro.Controls;
    using NLog;
    using OxyPlot;
    using QIEngineWrapper;
    using QIEngineWrapper.Models;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// SpcControlChartPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SpcControlChartPage : Page
    {
        private static readonly NLog.Logger log = LogManager.GetCurrentClassLogger();
        #region field

        #region windowReference
        /// <summary>
        /// Single() throws unless exactly one MainWindow is open when this page is created.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        #endregion

        #region caller

        /// <summary>
        /// The instance created here is replaced by the constructor argument. The model carries the
        /// measurement list and the chart results from page to page.
        /// </summary>
        private SpcWizardModel spcWizardModel = new SpcWizardModel();
        /// <summary>
        /// The members line up with the chart-type codes 0 auto, 1 Xbar-R and 2 Xbar-S used in
        /// showChart.
        /// </summary>
        private enum SpcControlChartType
        {
            auto,
            xbarR,
            xbarS,
        };

        #endregion window



        #endregion

        #region constructor
        /// <summary>
        /// The model must be assigned before showChart, because showChart reads dataList and stores
        /// its results on this object.
        /// </summary>
        public SpcControlChartPage(SpcWizardModel _spcWizardModel)
        {
            this.InitializeComponent();



            this.initUIElement();

            this.spcWizardModel = _spcWizardModel;

            showChart();


        }

        #endregion

        #region event

        private void initUIElement()
        {
            this.Background =Brushes.Transparent;
        }

        #endregion event

        #region Method

        #region draw showChart



        private void showChart()
        {

            string warningMessage = "입력데이터를 정상적으로 초기화 하지 못했습니다.";

            int subSize = Convert.ToInt32(ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.SubGroupSize.Value);
            int chartType = ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.ControlChartType.Value;
            // Auto mode picks the chart from the subgroup size. A size of 5 or less gives Xbar-R
            // (1), and a size of 6 or more gives Xbar-S (2).
            if (chartType == 0)// auto select
            {
                if (subSize <= 5) // Xbar-R 관리도
                {
                    chartType = 1;
                }
                else
                {
                    chartType = 2;
                }
            }
            switch (chartType)
            {
                case 1://xbar-R

                    var inputControlChartXbarRModel = new ControlChartXbarRInput()
                    {
                        Measures = spcWizardModel.dataList,
                        StandardDeviationEstimateMode = ProjectManager.Config.Qda.ControlChart.XbarR.XbarROptions.StandardDeviationEstimateMode.Value,
                        UseUBCForStandardDeviation = System.Convert.ToBoolean(ProjectManager.Config.Qda.ControlChart.XbarR.XbarROptions.UseUBCForStandardDeviation.IsChecked) ? 1 : 0,
                        SubgroupSize = subSize.ToString(),
                        StandardDeviationFromCenterLine = ProjectManager.Config.Qda.ControlChart.XbarR.XbarROptions.Option1.Value,
                    };
                    // .Result waits synchronously for the engine call, so the page is not built
                    // until the response arrives.
                    var retControlChartXbarRModel = this.mainWindow.WebClient.ControlChartXbarRAsync(inputControlChartXbarRModel).Result;
                    // On a non-success code the message is logged and the method returns before
                    // setText, so the text block keeps whatever the XAML gave it.
                    if (retControlChartXbarRModel.Code != Constant.QI_SUCCESS)
                    {
                        log.Error(retControlChartXbarRModel.Message);
                        return;
                    }
                    // Both series are built from the same engine Contents. A is the Xbar chart and
                    // B is the range chart for the same subgroups.
                    this.spcWizardModel.controlChartResultA = new ResultControlChartLineSeries(ControlChartType.XbarR, this.spcWizardModel.dataList, retControlChartXbarRModel.Contents, ProjectManager.Config.Qda.ControlChart.XbarR.XbarROptions, subSize);
                    this.spcWizardModel.controlChartResultB = new ResultControlChartLineSeries(ControlChartType.XbarRange,this.spcWizardModel.dataList, retControlChartXbarRModel.Contents,ProjectManager.Config.Qda.ControlChart.XbarR.XbarROptions, subSize);
                    
                    this.spcWizardModel.controlChartResultA.title = "Xbar-R 관리도";
                    // If either series failed to initialize, no window is opened and no text is
                    // set, although both results have already been stored on the model.
                    if (!this.spcWizardModel.controlChartResultA.bInit || !this.spcWizardModel.controlChartResultB.bInit)
                    {
                        log.Debug(warningMessage);
                        return;
                    }
                    // The chart type is recorded on the model only after both series are known to
                    // be usable.
                    this.spcWizardModel.controlChartType = ControlChartType.XbarR;
                    new ControlChartViewWindow(this.spcWizardModel.controlChartType, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizard, ProjectManager.Config.Qda.ControlChart.XbarR.XbarRWindow, ProjectManager.Config.Qda.ControlChart.XbarR.XbarROptions, this.spcWizardModel.controlChartResultA, this.spcWizardModel.controlChartResultB).Show();
                    break;
                case 2://xbar-s

                    // This has the same shape as the Xbar-R branch, but every option comes from
                    // the XbarS configuration and the B series is the standard-deviation chart.
                    var inputControlChartXbarSModel = new ControlChartXbarSInput()
                    {
                        Measures = spcWizardModel.dataList,
                        StandardDeviationEstimateMode = ProjectManager.Config.Qda.ControlChart.XbarS.XbarSOptions.StandardDeviationEstimateMode.Value,
                        UseUBCForStandardDeviation = System.Convert.ToBoolean(ProjectManager.Config.Qda.ControlChart.XbarS.XbarSOptions.UseUBCForStandardDeviation.IsChecked) ? 1 : 0,
                        SubgroupSize = subSize.ToString(),
                        StandardDeviationFromCenterLine = ProjectManager.Config.Qda.ControlChart.XbarS.XbarSOptions.Option1.Value,
                    };
                    var retControlChartXbarSModel = this.mainWindow.WebClient.ControlChartXbarSAsync(inputControlChartXbarSModel).Result;
                    if (retControlChartXbarSModel.Code != Constant.QI_SUCCESS)
                    {
                        log.Error(retControlChartXbarSModel.Message);
                        return;
                    }
                    this.spcWizardModel.controlChartResultA = new ResultControlChartLineSeries(ControlChartType.XbarS, this.spcWizardModel.dataList, retControlChartXbarSModel.Contents, ProjectManager.Config.Qda.ControlChart.XbarS.XbarSOptions, subSize);
                    this.spcWizardModel.controlChartResultB = new ResultControlChartLineSeries(ControlChartType.XbarStDev,this.spcWizardModel.dataList, retControlChartXbarSModel.Contents,ProjectManager.Config.Qda.ControlChart.XbarS.XbarSOptions, subSize);
                    this.spcWizardModel.controlChartResultA.title = "Xbar-S 관리도";
                    if (!this.spcWizardModel.controlChartResultA.bInit || !this.spcWizardModel.controlChartResultB.bInit)
                    {
                        log.Debug(warningMessage);
                        return;
                    }
                    this.spcWizardModel.controlChartType = ControlChartType.XbarS;
                    new ControlChartViewWindow(this.spcWizardModel.controlChartType, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizard, ProjectManager.Config.Qda.ControlChart.XbarS.XbarSWindow, ProjectManager.Config.Qda.ControlChart.XbarS.XbarSOptions, this.spcWizardModel.controlChartResultA, this.spcWizardModel.controlChartResultB).Show();
                    break;

            }
            this.setText(this.spcWizardModel.controlChartResultA,this.spcWizardModel.controlChartResultB);

        }


        /// <summary>
        /// Reports an abnormal state if either series has any error points, and an in-control state
        /// otherwise. Both messages are followed by a sentence saying the wizard continues to the
        /// normality test.
        /// </summary>
        private void setText(ResultControlChartLineSeries resultA,ResultControlChartLineSeries resultB)
        {
            // Starting from null is harmless, because string concatenation treats null as an empty
            // string.
            string text = null;
            if (resultA.errorLinePoints.Count > 0 || resultB.errorLinePoints.Count>0)
            {
                text += "이상이 발생이 발생하고 있습니다.";
            }
            else
            {
                text += "관리 상태입니다.";
            }
            text += " 계속해서 정규분포 검정을 진행합니다.";
            textBlock.Text = text;
        }
        #endregion Method
        #endregion control Chart

        /// <summary>
        /// The same model instance is passed forward, so the normality test page sees the data and
        /// chart results built here.
        /// </summary>
        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            var spcNormalPage = new SpcNormalityTestPage(spcWizardModel);

            SpcManager.navigationService.Navigate(spcNormalPage);
        }

        /// <summary>
        /// Without back history, for example when this page was the first one navigated to, a fresh
        /// SpcInputDataTypePage is opened instead.
        /// </summary>
        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            if(SpcManager.navigationService.CanGoBack)
                SpcManager.navigationService.GoBack();
            else
            {
              SpcManager.navigationService.Navigate(new SpcInputDataTypePage()); 
            }
         
        }
    }
}
