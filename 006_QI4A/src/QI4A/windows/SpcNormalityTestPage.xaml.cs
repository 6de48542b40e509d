/*
 * Tests the wizard's raw measurements for normality and lets the user choose how capability
 * analysis continues. The constructor calls initUIElement and then showChart, which runs a
 * blocking normality test, stores the result and a chart title in the shared SpcWizardModel, opens
 * the normality chart window and sets the verdict text. The button pressed then decides the path:
 * analyse the raw data as normal, Box-Cox transform the data and spec limits first, or move on to
 * non-normal distribution settings. The spec limits are copied when the page is created. Each exit
 * path writes these copies back to the shared configuration, except the Box-Cox path, which writes
 * limits transformed from them.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using CommonQILibrary.Models;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

namespace QI4A
{
    /// <summary>
    /// 1.2.3. Normality Test page
    /// </summary>
    public partial class SpcNormalityTestPage : System.Windows.Controls.Page
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Single throws unless exactly one MainWindow is open; its WebClient sends the engine
        /// requests.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        SpcWizardModel spcWizardModel = new SpcWizardModel();

        public CommonQILibrary.Models.SpcWizardWindow configElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow;

        // 사용자가 입력한 규격 (Box-Cox 변환은 늘 이 값에서, 다른 길로 나갈 때는 이 값으로 되돌림)
        string lowerSpec = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.LowerSpec.Value;
        /// <summary>
        /// Both are read once, when the page is created, so later writes to the configuration by
        /// the Box-Cox path do not reach them.
        /// </summary>
        string upperSpec = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.UpperSpec.Value;

        /// <summary>
        /// 1.2.3.1. Normality Test page 생성자
        /// </summary>
        public SpcNormalityTestPage(SpcWizardModel _spcWizardModel)
        {
            InitializeComponent();
            spcWizardModel = _spcWizardModel;
            initUIElement(); // 화면 초기화
            showChart(); // 이전 화면에서 받은 input데이터로 QiEngine 호출
        }

        /// <summary>
        /// 가. initUIElement
        /// </summary>
        private void initUIElement()
        {
            this.Background = Brushes.Transparent;

            beforeButton.IsEnabled = SpcManager.navigationService.CanGoBack;
        }

        /// <summary>
        /// 가. showChart
        /// </summary>
        private void showChart()
        {
            try
            {

                /// 가.2. 공정능력 분석 차트 
                /// 가.2.1. 정규분포 Test 과정 API Logic 호출
                DistributionTestNormalInput input = new DistributionTestNormalInput()
                {
                    DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL,
                    ConfidenceLevel = "0.95",  // 신뢰수준
                    EstimatedMode = (int)QI_PROBABILITY_ESTIMATE_METHOD.QI_EST_MTHD_MD,  // 모수 추정 방법 
                    Values = spcWizardModel.dataList,  // 값
                };
                // Blocks until the engine replies. On an error code the message is shown and the
                // page keeps its default text and buttons; only QdaEngineException is caught
                // below.
                DistributionTestNormalOutput result = mainWindow.WebClient.DistributionTestNormalAsync(input).Result;


                if (result.Code != Constant.QI_SUCCESS)
                {
                    log.Error(result.Message);
                    ResponseManager.popUpErrorUserMessageBox(result.Message);
                    return;
                }

                //  BasicStatisticsNormalityTestChart 에 필요한 제목 
                spcWizardModel.userInput.variable = string.IsNullOrEmpty(ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.CharacteristicItem.Value) ?
                                                               "특성 항목" : ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.CharacteristicItem.Value;

                // An empty characteristic item falls back to a fixed label, so the title always
                // starts with a name.
                spcWizardModel.userInput.title = spcWizardModel.userInput.variable + " 정규분포 검정";


                // Kept in the model because the capability page later passes it to the Box-Cox
                // chart as the test of the untransformed data.
                spcWizardModel.distributionTestNormalOutputContents = result.Contents;


                /// 가.2.3. 정규성 검정 차트 = 기본통계량
                new BasicStatisticsNormalityTestChartWindow(
                    spcWizardModel.distributionTestNormalOutputContents,
                    spcWizardModel.userInput,
                    ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizard
                )
                {

                }.Show();

                /// 정규분포 검정 결과 text설정
                setText(spcWizardModel.distributionTestNormalOutputContents);

            }
            catch (QdaEngineException e)
            {
                log.Error(e);
                SpcManager.spcWindow.showMessageAsync("알림", e.Message);
            }
        }

        /// <summary>
        /// The p-value decides the verdict at the 0.05 level. A P of 0.05 or more, for example
        /// 0.21, counts as normal and hides the Box-Cox and non-normal buttons, leaving only next;
        /// a P of 0.03 keeps every choice visible.
        /// </summary>
        private void setText(DistributionTestNormalOutputContents distributionTestNormalOutputContents)
        {
            string text = null;

            if (Convert.ToDouble(distributionTestNormalOutputContents.P) >= 0.05)
            {
                text += "정규분포를 따릅니다. 계속해서 공정능력 분석을 진행합니다.";
                runBoxcoxButton.Visibility = Visibility.Collapsed;
                runNonNormaldistributionButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                text += "정규분포를 따르지 않습니다. Box-Cox 변환 후 공정능력 분석을 진행하려면 'Box-Cox 변환 후 공정능력 분석' 버튼, 그대로 공정능력 분석을 진행하시려면 다음을 눌러주세요.";
            }

            textBlock.Text = text;
        }

        //Box-Cox 미적용
        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            // Restores the user's limits, since an earlier Box-Cox run may have left transformed
            // limits in the shared configuration.
            configElement.LowerSpec.Value = lowerSpec;
            configElement.UpperSpec.Value = upperSpec;
            // Replaces any Box-Cox result from an earlier run with a new object; the capability
            // page checks this object for a lambda.
            spcWizardModel.boxCoxTransformOutputContents = new BoxCoxTransformOutputContents();
            spcWizardModel.capabilityAnalysisType = CapabilityAnalysisType.Normal;
            // The raw measurements feed the capability analysis unchanged.
            spcWizardModel.capabilityAnalysisNormalDataList = spcWizardModel.dataList;

            SpcManager.navigationService.Navigate(new SpcCapabilityAnalysisNormalPage(spcWizardModel));

        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            // Limits are restored before leaving, so earlier wizard pages see the values the user
            // entered.
            configElement.LowerSpec.Value = lowerSpec;
            configElement.UpperSpec.Value = upperSpec;
            if (SpcManager.navigationService.CanGoBack)
            {
                SpcManager.navigationService.GoBack();
                return;
            }
        }

        //Box-Cox 적용
        private void runBoxcoxButton_Click(object sender, RoutedEventArgs e)
        {
            //CapabilityAnalysisPage~SpcNormalityTestPage()~//BoxCox 호출
            try
            {

                // Always transforms the raw measurements, never the output of an earlier
                // transformation.
                BoxCoxTransformInput boxCoxTransformInput = new BoxCoxTransformInput()
                {
                    Values = spcWizardModel.dataList, // 측정치
                    MinDifferenceBetweenLoop = "0",
                    SubgroupSize = (ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.SubGroupSize.Value).ToString(), // 반올림 되어있으므로 굳이 안해도 XXXXX
                    UseRoundedValue = (int)QI_ROUNDED_VALUE.QI_USE_ROUNDED_VALUE_TRUE,// 연산 시 반올림의 배수 사용
                };

                BoxCoxTransformOutput result = mainWindow.WebClient.BoxCoxTransformAsync(boxCoxTransformInput).Result;

                if (result.Code != Constant.QI_SUCCESS)
                {
                    log.Error(result.Message);
                    ResponseManager.popUpErrorUserMessageBox(result.Message);
                    return;
                }


                // lambda, x and y are all set by TryParse; on a parse failure each is 0, so an
                // unreadable lambda is treated as 0 and takes the logarithm branch.
                double lambda;
                double x;
                double y;
                // 입력된 규격만 변환
                bool hasLower = double.TryParse(lowerSpec, out x);
                // A missing or non-numeric limit still goes through the transform as 0, but that
                // result is dropped and an empty limit is written.
                bool hasUpper = double.TryParse(upperSpec, out y);
                /// 람다가 숫자이면서 0이 아닐 때만 Pow
                if (double.TryParse(result.Contents.Lambda, out lambda)
                   && lambda != 0
                   )
                {
                    // Pow(LSL ** Lambda), Pow(USL ** Lambda)
                    x = Math.Pow(x, lambda);
                    // Example: λ 0.5 with limits 4 and 9 gives 2 and 3.
                    y = Math.Pow(y, lambda);
                }
                else
                {
                    // λ equal to 0 uses the natural logarithm: limits 1 and 100 give 0 and about
                    // 4.605.
                    x = Math.Log(x);
                    y = Math.Log(y);
                }

                // 화면에 보이는 랩퍼에 넣어줌(공정능력분석 시 제월소 화면 미노출), λ < 0 이면 대소가 바뀌므로 하한과 상한을 바꿈
                configElement.LowerSpec.Value = lambda < 0 ? (hasUpper ? y.ToString() : string.Empty) : (hasLower ? x.ToString() : string.Empty);
                // For λ below 0 the power reverses the order, so the limits swap: λ −1 with limits
                // 2 and 4 gives 0.5 and 0.25, written as lower 0.25 and upper 0.5. A one-sided
                // spec moves to the other side in that case, because only the limit that was
                // entered is written.
                configElement.UpperSpec.Value = lambda < 0 ? (hasLower ? x.ToString() : string.Empty) : (hasUpper ? y.ToString() : string.Empty);

                spcWizardModel.boxCoxTransformOutputContents = result.Contents;
                // From here the capability page analyses the transformed values against the
                // transformed limits.
                spcWizardModel.capabilityAnalysisNormalDataList = result.Contents.ConversionValues;

                SpcManager.navigationService.Navigate(new SpcCapabilityAnalysisNormalPage(spcWizardModel));
            }
            catch (QdaEngineException ex)
            {
                log.Error(ex);
                SpcManager.spcWindow.showMessageAsync("알림", ex.Message);
            }
        }

        private void runNonNormaldistributionButton_Click(object sender, RoutedEventArgs e)
        {
            // Restores the user's limits and clears any Box-Cox result before taking the
            // non-normal path.
            configElement.LowerSpec.Value = lowerSpec;
            configElement.UpperSpec.Value = upperSpec;
            spcWizardModel.boxCoxTransformOutputContents = new BoxCoxTransformOutputContents();
            // The NonNormal type is recorded in the shared model for the pages that follow.
            spcWizardModel.capabilityAnalysisType = CapabilityAnalysisType.NonNormal;
            SpcManager.navigationService.Navigate(new SpcNonNormalDistributionTypeSettingPage(spcWizardModel));
        }
    }
}
