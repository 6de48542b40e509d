/*
 * Runs process capability analysis under a normal assumption on the data list the normality page
 * prepared, either the raw measurements or Box-Cox transformed values. The constructor calls
 * initUIElement and then showChart. showChart sends two blocking engine requests, the capability
 * calculation built from the shared wizard configuration and a normality test on the same data,
 * and stores both results in the shared SpcWizardModel. When the model carries a Box-Cox lambda, a
 * before-and-after transformation chart window opens, and a capability chart window opens once
 * both requests succeed. The buttons close the wizard window, step back, or open a result chart
 * window for the model.
 */
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using CommonQILibrary.Models;
using System.Windows.Media.Animation;
using static QI4A.ProjectManager;

namespace QI4A
{
    /// <summary>
    /// 1.2.3. 공정능력 분석 (정규분포) page
    /// </summary>
    public partial class SpcCapabilityAnalysisNormalPage : System.Windows.Controls.Page
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Single throws unless exactly one MainWindow is open; its WebClient sends every engine
        /// request on this page.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Read when the page is created; on the Box-Cox path the spec limits here already hold
        /// transformed values written by the normality page.
        /// </summary>
        public CommonQILibrary.Models.SpcWizardOptions configOptionsElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions;
        public CommonQILibrary.Models.SpcWizardWindow configElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow;

        /// <summary>
        /// Replaced by the constructor argument, so the page reads and updates the caller's model
        /// rather than this new instance.
        /// </summary>
        SpcWizardModel spcWizardModel = new SpcWizardModel();

        /// <summary>
        /// 1.2.3.1. 공정능력 분석 (정규분포) page 생성자
        /// </summary>
        public SpcCapabilityAnalysisNormalPage(SpcWizardModel _spcWizardModel)
        {
            InitializeComponent();
            spcWizardModel = _spcWizardModel;
            initUIElement();
            showChart();
        }


        /// <summary>
        /// 가. initUIElement
        /// </summary>
        private void initUIElement()
        {
            this.Background = Brushes.Transparent;

            // Back is disabled when the navigation journal has no earlier page.
            beforeButton.IsEnabled = SpcManager.navigationService.CanGoBack;
        }


        /// <summary>
        /// 가. showChart
        /// </summary>
        private void showChart()
        {
            try
            {


                /// 가.2 공정능력 분석 정규분포 가정 시 분석
                ProcessCapabilityNormalInput processCapabilityNormalInput = new ProcessCapabilityNormalInput()
                {
                    DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL,
                    Measures = spcWizardModel.capabilityAnalysisNormalDataList,  // 측정치 
                    SubgroupSize = configElement.SubGroupSize.Value.ToString(),  // 군내 개수
                    LowerSpecLimit = configElement.LowerSpec.Value, // 규격하한
                    UpperSpecLimit = configElement.UpperSpec.Value, // 규격상한
                    Tolerance = configOptionsElement.K.Value,  // 허용오차율
                    StandardDeviationEstimateMode =
                        Convert.ToDouble(configElement.SubGroupSize.Value) == 1 ?
                        configOptionsElement.EqualToOneStandardDeviationMode.Value : configOptionsElement.OverOneStandardDeviationMode.Value,
                    UseUBCForOverallAnalysis =
                        (Convert.ToBoolean(configOptionsElement.UbcForOverall.Value) ? 1 : 0),  // 전체분석시 UBC사용여부
                    UseUBCForWithinSubgroupAnalysis =
                        (Convert.ToBoolean(configOptionsElement.UbcForWithin.Value) ? 1 : 0),  // 군내분석시 UBC사용여부
                    Target = configOptionsElement.Target.Value,  // 목표치
                    MovingRange = configOptionsElement.UseMovingRangeOfLength.Value, // 이동범위의 길이
                };
                // .Result blocks the UI thread until the engine replies; only QdaEngineException
                // is caught below, so exceptions of other types leave this method.
                ProcessCapabilityNormalOutput result = mainWindow.WebClient.ProcessCapabilityNormalAsync(processCapabilityNormalInput).Result;

                // On an engine error code the message is logged and shown, no chart opens and
                // nothing is stored in the model.
                if (result.Code != Constant.QI_SUCCESS)
                {
                    log.Error(result.Message);
                    ResponseManager.popUpErrorUserMessageBox(result.Message);
                    return;
                }

                // Stored before the normality test, so the model keeps the capability result even
                // if the test below fails.
                spcWizardModel.processCapabilityNormalOutputContents = result.Contents;




                /// 가.3 정규분포 가정 검정 
                DistributionTestNormalInput distributionTestNormalInput = new DistributionTestNormalInput()
                {
                    DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL,
                    ConfidenceLevel = "0.95",  // 신뢰수준
                    EstimatedMode = (int)QI_PROBABILITY_ESTIMATE_METHOD.QI_EST_MTHD_MD, // 모수 추정 방법 
                    Values = spcWizardModel.capabilityAnalysisNormalDataList, // 값
                };
                // Tests the same data list the capability analysis used, so on the Box-Cox path it
                // checks the transformed values.
                DistributionTestNormalOutput distributionTestNormalOutput =
                    mainWindow.WebClient.DistributionTestNormalAsync(distributionTestNormalInput).Result;

                if (distributionTestNormalOutput.Code != Constant.QI_SUCCESS)
                {
                    log.Error(distributionTestNormalOutput.Message);
                    ResponseManager.popUpErrorUserMessageBox(distributionTestNormalOutput.Message);
                    return;
                }

                spcWizardModel.capabilityAnalysisNormalDistributionTestNormalOutputContents = distributionTestNormalOutput.Contents;





                /// 가.4 BoxCox 변환을 거친 경우에만 BoxCox 변환 차트 표시
                if (spcWizardModel.boxCoxTransformOutputContents.Lambda != null)
                {
                    // The normality page assigns the model's Box-Cox contents on every forward
                    // path, as a new object when no transformation is chosen and as the engine
                    // output otherwise. The chart receives the transform, the normality test of
                    // the original data stored by that page, and the test just run on the
                    // transformed data; the last argument is null.
                    BoxCoxTransformationChartParams boxCoxTransformationChartParams = new BoxCoxTransformationChartParams(
                                 spcWizardModel.boxCoxTransformOutputContents,
                                 spcWizardModel.distributionTestNormalOutputContents,
                                 spcWizardModel.capabilityAnalysisNormalDistributionTestNormalOutputContents,
                                 null
                                );


                    new Window
                    {
                        Width = 1000,
                        Height = 570,
                        Content = new BoxCoxTransformationChartWindow(
                                boxCoxTransformationChartParams
                            )
                    }.Show();
                }



                // Opens as a separate window with the Normal type, the capability result, the
                // analysed data and the normality test of that same data, while the page stays in
                // the wizard frame.
                new CapabilityAnalysisNormalChartWindow
                    (
                        CapabilityAnalysisType.Normal,
                        result.Contents,
                        spcWizardModel.capabilityAnalysisNormalDataList,
                        ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizard,
                        distributionTestNormalOutput.Contents
                    )
                {
                }.Show();

            }
            catch (QdaEngineException e)
            {
                log.Error(e);
                ResponseManager.popUpErrorUserMessageBox(e.Message);
            }
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the whole wizard window instead of navigating to another page.
            SpcManager.spcWindow.Close();
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            if (SpcManager.navigationService.CanGoBack)
            {
                // Leaves the spec values in the shared configuration as they are; the normality
                // page's own buttons write the user's original limits back.
                SpcManager.navigationService.GoBack();
                return;
            }
        }

        private void runBoxcoxButton_Click(object sender, RoutedEventArgs e)
        {
            // The result window is built from the shared model, which holds whatever showChart
            // managed to store.
            var spcResultChartWindow = new SpcResultChartWindow(spcWizardModel);
            spcResultChartWindow.Show();
        }
    }

}
