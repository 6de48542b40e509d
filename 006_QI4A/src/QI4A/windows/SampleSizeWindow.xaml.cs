/*
 * Collects sample-size settings for a P test with one or two rates, a T test or a Z test, runs the
 * calculation, and files the results as an HTML report. The constructor picks the config element
 * for the chosen SampleSizeType, fills the labels from resources and loads the inputs from that
 * element. On OK, the handler checks that the inputs are non-empty and writes the text back into
 * configElement. It then splits the power field on commas and calls the engine once per power
 * value. Finally it writes a report file, registers it with MainWindow and closes. configElement
 * is the state the steps share: runEngine and the report read their values from it, not from the
 * text boxes.
 */
using CommonQILibrary.Models;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.IO;

namespace QI4A
{
    /// <summary>
    /// 표본크기 설정을 하는 창
    /// </summary>
    public partial class SampleSizeWindow : Window
    {
        // 로그 생성
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Single throws unless exactly one MainWindow is open; the same instance becomes Owner and
        /// supplies the WebClient and the result list.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Parallel lists in which index i of both holds the engine's answer for power value i.
        /// </summary>
        private class SampleSizeResult
        {
            public IList<int> sampleSize { get; set; }
            public IList<string> realtatisticalPower { get; set; }

            public SampleSizeResult(IList<int> _sampleSize, IList<string> _realtatisticalPower)
            {
                this.sampleSize = _sampleSize;
                this.realtatisticalPower = _realtatisticalPower;
            }
        }


        /// <summary>
        /// config 파일의 옵션 엘리먼트
        /// </summary>
        public SampleSizeOption configElement { get; set; }
        /// <summary>
        /// Set only in the constructor; every switch in the class branches on it.
        /// </summary>
        public SampleSizeType type { get; private set; }

        public SampleSizeWindow(SampleSizeType _type)
        {
            InitializeComponent();
            Owner = mainWindow;

            this.type = _type;
            // A type outside these four leaves configElement null. optionValueInit then catches
            // the resulting exception, and the failure is only logged at debug level.
            switch (type)
            {
                case SampleSizeType.P1:
                    configElement = ProjectManager.Config.Qda.SampleSize.SampleSizeP1;
                    break;
                case SampleSizeType.P2:
                    configElement = ProjectManager.Config.Qda.SampleSize.SampleSizeP2;
                    break;
                case SampleSizeType.T:
                    configElement = ProjectManager.Config.Qda.SampleSize.SampleSizeT;
                    break;
                case SampleSizeType.Z:
                    configElement = ProjectManager.Config.Qda.SampleSize.SampleSizeZ;
                    break;
            }

            InitLangugeResource();

            if (!optionValueInit())
            {
                log.Debug("초기값을 입력하지 못했습니다.");
            }
        }

        /// <summary>
        /// config 파일에서 설정한 언어 리소스 파일을 읽어 문자열을 초기화
        /// </summary>
        private void InitLangugeResource()
        {
            switch (type)
            {
                case SampleSizeType.P1:
                    // Title is a fixed prefix plus the per-type menu resource; an unmatched type
                    // leaves the title as it is.
                    titleTextBlock.Text = "표본크기 설정 " + ResourceManager.resources.GetString("menuP1");
                    break;
                case SampleSizeType.P2:
                    titleTextBlock.Text = "표본크기 설정 " + ResourceManager.resources.GetString("menuP2");
                    break;
                case SampleSizeType.T:
                    titleTextBlock.Text = "표본크기 설정 " + ResourceManager.resources.GetString("menuT");
                    break;
                case SampleSizeType.Z:
                    titleTextBlock.Text = "표본크기 설정 " + ResourceManager.resources.GetString("menuZ");
                    break;
            }
            tailModeTextBlock.Text = ResourceManager.resources.GetString("textBlockTailMode");
            confidenceLevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            statisticalPowerTextBlock.Text = ResourceManager.resources.GetString("textBlockStatisticalPower");
            tailModeComboBoxItem1.Content = ResourceManager.resources.GetString("ComboBoxItemOneSidedTest");
            tailModeComboBoxItem2.Content = ResourceManager.resources.GetString("ComboBoxItemTwoSidedTest");

            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// 창에 표시하는 값을 초기화
        /// </summary>
        /// <returns></returns>
        private bool optionValueInit()
        {
            try
            {
                // Resource key is "textBlock" plus the option name with spaces removed, e.g.
                // "Response Rate" becomes "textBlockResponseRate".
                option1TextBlock.Text = ResourceManager.resources.GetString("textBlock" + configElement.Option1.Name.Replace(" ", ""));
                option2TextBlock.Text = ResourceManager.resources.GetString("textBlock" + configElement.Option2.Name.Replace(" ", ""));

                // TailMode is stored 1-based. Value 1 selects the first item (one-sided) and 2
                // selects the second (two-sided), matching the report, which prints 1 as
                // one-sided.
                tailModeComboBox.SelectedIndex = (int)configElement.TailMode.Value - 1;     // ComboBox index는 0부 시작하므로 1을 빼준다
                confidenceLevelTextBox.Text = configElement.ConfidenceLevel.Value;
                statisticalPowerTextBox.Text = configElement.StatisticalPower.Value;
                option1TextBox.Text = configElement.Option1.Value;
                option2TextBox.Text = configElement.Option2.Value;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// config 옵션 엘리먼트값을 설정
        /// </summary>
        /// <returns></returns>
        private bool setOptionValue()
        {
            try
            {
                // Inverse of the load mapping: index 0 stores 1 and index 1 stores 2. With nothing
                // selected the index is -1, which stores 0, and the report prints any value other
                // than 1 as two-sided.
                configElement.TailMode.Value = tailModeComboBox.SelectedIndex + 1;      // ComboBox index는 0부 시작하므로 1을 더해준다
                configElement.ConfidenceLevel.Value = confidenceLevelTextBox.Text;
                configElement.StatisticalPower.Value = statisticalPowerTextBox.Text;
                configElement.Option1.Value = option1TextBox.Text;
                configElement.Option2.Value = option2TextBox.Text;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// alertTextBlock의 상태를 설정
        /// </summary>
        /// <param name="isVisible">경고 메시지창 표시여부</param>
        /// <param name="message">경고 메시지창에 표시할 내용</param>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Hidden keeps the block's layout space, so showing and clearing a message does not
            // shift the other controls.
            if (isVisible)
            {
                alertTextBlock.Visibility = Visibility.Visible;
                alertTextBlock.Text = message;
            }
            else
            {
                alertTextBlock.Visibility = Visibility.Hidden;
                alertTextBlock.Text = string.Empty;
            }
        }

        /// <summary>
        /// 실행 버튼을 클릭시 메인 창에 표본의 개수를 표시하는 메시지를 출력
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // 옵션값이 올바르지 않을 경우 에러 메시지를 출력
            if (!checkValidation())
            {
                // The window stays open and configElement is not touched, so the user can correct
                // the fields.
                log.Debug("옵션값이 올바르지 않습니다.");
                return;
            }

            // config 옵션 엘리먼트 설정
            if (!setOptionValue())
            {
                // A failed save is only logged. The run continues with whatever configElement
                // holds, which may be the values from before this click.
                log.Debug("옵션값을 저장하지 못했습니다.");
            }

            IList<string> powerValueList = new List<string>();
            // Each comma-separated piece is one engine run: "0.8,0.9" runs twice. Pieces are not
            // trimmed or filtered, so spaces and empty pieces are sent as they are.
            foreach (var powerValue in configElement.StatisticalPower.Value.Split(','))
            {
                powerValueList.Add(powerValue);
            }

            SampleSizeResult result = runEngine(powerValueList);
            // Null means the engine failed and the message is already in alertTextBlock, so the
            // window stays open.
            if(result != null)
            {
                 createResultWebBrowser(result, powerValueList);
            }
            else
            {
                return;
            }

            // 메인윈도우에 실행하고자 하는 검정의 값을 출력
            string tempString = "Random Data 결과입니다.";
            log.Debug(tempString);
            ResponseManager.SetStateTextAsync(tempString, StateTextType.NORMAL);
            this.Close();
        }

        /// <summary>
        /// 시행해야 하는 검정을 수행하는 Different 엔진에 입력하는 값이 올바른지 확인
        /// ex) 신뢰수준이 0보다 큰지 확인
        /// </summary>
        private bool checkValidation()
        {
            try
            {
                // Only emptiness is checked; the number format of the fields is left to the
                // engine.
                if (string.IsNullOrEmpty(confidenceLevelTextBox.Text) || string.IsNullOrEmpty(statisticalPowerTextBox.Text) || string.IsNullOrEmpty(option1TextBox.Text) || string.IsNullOrEmpty(option2TextBox.Text))
                {
                    alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                    return false;
                }

            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// QIEngine에서 코드 실행
        /// </summary>
        /// <returns>실행 결과</returns>
        private SampleSizeResult runEngine(IList<string> powerValueList)
        {
            // Both lists grow together, one entry per successful call, so their counts always
            // match.
            IList<int> sampleSizes = new List<int>();
            IList<string> realtatisticalPowers = new List<string>();

            // Different 엔진을 호출하여 필요한 표본의 개수를 반환
            try
            {
                // Each power value triggers one engine call, and .Result blocks the UI thread
                // until it answers. The first non-success code or exception aborts the whole run
                // and discards the values already collected. An unmatched type falls through with
                // empty lists.
                switch (type)
                {
                    case SampleSizeType.P1:
                        foreach (var powerValue in powerValueList)
                        {
                            // For one rate, Option1 is sent as the response rate and Option2 as
                            // the margin of error.
                            var input = new SampleSizeP1Input()
                            {
                                SampleSizeMethod = (int)QI_SAMPLE_SIZE_METHOD.QI_SS_MTHD_P,
                                PopulationCount = (int)QI_POPULATION_COUNT.QI_POPULATION_1,
                                TailMode = configElement.TailMode.Value,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value,
                                StatisticalPower = powerValue,
                                ResponseRate = configElement.Option1.Value,
                                MarginOfError = configElement.Option2.Value,
                            };

                            // Fault from the task surfaces through .Result as an exception and is
                            // caught below.
                            SampleSizeP1Output result = mainWindow.WebClient.SampleSizeP1Async(input).Result;

                            // 결과 코드 확인
                            if (result.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(result.Message);
                                alertTextBlockState(true, result.Message);
                                return null;
                            }
                            sampleSizes.Add(Convert.ToInt32(result.Contents.SampleSize));
                            realtatisticalPowers.Add(result.Contents.RealStatisticalPower);
                        }
                        break;
                    case SampleSizeType.P2:

                        foreach (var powerValue in powerValueList)
                        {
                            // For two rates, Option1 and Option2 are sent as the two response
                            // rates.
                            var input = new SampleSizeP2Input()
                            {
                                SampleSizeMethod = (int)QI_SAMPLE_SIZE_METHOD.QI_SS_MTHD_P,
                                PopulationCount = (int)QI_POPULATION_COUNT.QI_POPULATION_2,
                                TailMode = configElement.TailMode.Value,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value,
                                StatisticalPower = powerValue,
                                ResponseRate = configElement.Option1.Value,
                                ResponseRate2 = configElement.Option2.Value,
                            };

                            SampleSizeP2Output result = mainWindow.WebClient.SampleSizeP2Async(input).Result;

                            // 결과 코드 확인
                            if (result.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(result.Message);
                                alertTextBlockState(true, result.Message);
                                return null;
                            }

                            sampleSizes.Add(Convert.ToInt32(result.Contents.SampleSize));
                            realtatisticalPowers.Add(result.Contents.RealStatisticalPower);
                        }
                        break;
                    case SampleSizeType.T:
                        foreach (var powerValue in powerValueList)
                        {
                            // For the T test, Option1 is the standard error and Option2 the
                            // expected standard deviation.
                            var input = new SampleSizeTInput()
                            {
                                SampleSizeMethod = (int)QI_SAMPLE_SIZE_METHOD.QI_SS_MTHD_T,
                                TailMode = configElement.TailMode.Value,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value,
                                StatisticalPower = powerValue,
                                StandardError = configElement.Option1.Value,
                                StandardDeviationExpected = configElement.Option2.Value,
                            };

                            SampleSizeTOutput result = mainWindow.WebClient.SampleSizeTAsync(input).Result;

                            // 결과 코드 확인
                            if (result.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(result.Message);
                                alertTextBlockState(true, result.Message);
                                return null;
                            }

                            sampleSizes.Add(Convert.ToInt32(result.Contents.SampleSize));
                            realtatisticalPowers.Add(result.Contents.RealStatisticalPower);
                        }

                        break;
                    case SampleSizeType.Z:
                        foreach (var powerValue in powerValueList)
                        {
                            // For the Z test, Option1 is the standard error and Option2 the
                            // standard deviation.
                            var input = new SampleSizeZInput()
                            {
                                SampleSizeMethod = (int)QI_SAMPLE_SIZE_METHOD.QI_SS_MTHD_Z,
                                TailMode = configElement.TailMode.Value,
                                ConfidenceLevel = configElement.ConfidenceLevel.Value,
                                StatisticalPower = powerValue,
                                StandardError = configElement.Option1.Value,
                                StandardDeviation = configElement.Option2.Value,
                            };
                            SampleSizeZOutput result = mainWindow.WebClient.SampleSizeZAsync(input).Result;

                            // 결과 코드 확인
                            if (result.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(result.Message);
                                alertTextBlockState(true, result.Message);
                                return null;
                            }

                            sampleSizes.Add(Convert.ToInt32(result.Contents.SampleSize));
                            realtatisticalPowers.Add(result.Contents.RealStatisticalPower);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                alertTextBlockState(true, e.Message);
                return null;
            }
            // With an unmatched type this result is non-null but empty, and createResultWebBrowser
            // returns early for that type.
            return new SampleSizeResult(sampleSizes, realtatisticalPowers);
        }

        /// <summary>
        /// Builds a seven-column table: test, confidence, power, two type-specific columns, actual
        /// power and sample size. tableData takes seven cells per power value in header order, so
        /// two power values give 14 cells. Each row's cells come from configElement, the power list
        /// and the engine result at the same index i.
        /// </summary>
        private void createResultWebBrowser(SampleSizeResult sampleSizeResult, IList<string> powerValueList)
        {
            // 웹브라우져로 출력하기 위해서 html 파일을 읽기
            string html = HTMLManager.GetHtmlForResultTable();

            // 제목 설정
            string title;
            switch(type)
            {
                case SampleSizeType.P1:
                    title = "P검정 표본크기 설정 (응답률 1개일 때)";
                    break;
                case SampleSizeType.P2:
                    title = "P검정 표본크기 설정 (응답률 2개일 때)";
                    break;
                case SampleSizeType.T:
                    title = "T검정 표본크기 설정";
                    break;
                case SampleSizeType.Z:
                    title = "Z검정 표본크기 설정";
                    break;
                default:
                    return;
            }
           
            // 보고서를 생성하기 위해 데이터를 저장
            IList<string> tableRowName = new List<string>();
            IList<string> tableData = new List<string>();

            // 컬럼 이름 추가
            tableRowName.Add("검정");
            tableRowName.Add("신뢰수준");
            tableRowName.Add("검정력");

            switch(type)
            {
                case SampleSizeType.P1:
                    tableRowName.Add("응답률");
                    tableRowName.Add("허용 오차");
                    break;
                case SampleSizeType.P2:
                    tableRowName.Add("응답률 1");
                    tableRowName.Add("응답률 2");
                    break;
                case SampleSizeType.T:
                    tableRowName.Add("표준 오차");
                    tableRowName.Add("기대 표준 편차");
                    break;
                case SampleSizeType.Z:
                    tableRowName.Add("표준 오차");
                    tableRowName.Add("표준 편차");
                    break;
                default:
                    return;
            }

            tableRowName.Add("실제 검정력");
            tableRowName.Add("표본 크기");

            for (int i = 0; i < sampleSizeResult.sampleSize.Count; i++)
            {
                // Tail mode 1 is printed as one-sided; every other stored value is printed as
                // two-sided.
                tableData.Add(configElement.TailMode.Value == 1 ? "단측 검정" : "양측 검정");
                tableData.Add(configElement.ConfidenceLevel.Value);
                tableData.Add(powerValueList[i].ToString());
                switch (type)
                {
                    case SampleSizeType.P1:
                        tableData.Add(configElement.Option1.Value);
                        tableData.Add(configElement.Option2.Value);
                        break;
                    case SampleSizeType.P2:
                        tableData.Add(configElement.Option1.Value);
                        tableData.Add(configElement.Option2.Value);
                        break;
                    case SampleSizeType.T:
                        tableData.Add(configElement.Option1.Value);
                        tableData.Add(configElement.Option2.Value);
                        break;
                    case SampleSizeType.Z:
                        tableData.Add(configElement.Option1.Value);
                        tableData.Add(configElement.Option2.Value);
                        break;
                    default:
                        return;
                }
                
                // realtatisticalPower and sampleSize are indexed with the same i as
                // powerValueList, relying on runEngine producing one entry per power value.
                tableData.Add(sampleSizeResult.realtatisticalPower[i].ToString());
                tableData.Add(sampleSizeResult.sampleSize[i].ToString());
            }

            // 보고서에 정보 설정
            html = Regex.Replace(html, @"@{title}", title);
            html = Regex.Replace(html, "<div id=\"next\"></div>", HTMLManager.CreateUnincludeThTableHTML(tableRowName, tableData).ToString());

            // 새 보고서의 ID값 가져오기
            int currentResultId = ProjectManager.GetNewId();
            // HTML파일 결과를 저장하기 위해 파일을 생성
            var functionType = EngineFunctionType.SAMPLE_SIZE;
            var currentHtml = html;
            var fileName = ProjectManager.GetReportFileName(functionType, currentResultId, HTMLManager.REPORT_FILE_RESULT);
            // WriteAllText creates the file or overwrites an existing one with that name.
            File.WriteAllText(fileName, currentHtml);

            //ResultList에 Result 추가
            var result = new EngineResult
            {
                Id = currentResultId,
                EngineFunctionType = functionType,
                ReportFilePaths = new List<string> { fileName },
                Title = title,
            };
            // Report is registered only after the file is written, so the entry never refers to a
            // file this method failed to create.
            mainWindow.EngineResultAdd(result);
        }

        /// <summary>
        /// 종료합니다.
        /// </summary>
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 취소 버튼을 클릭하면 창을 종료
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 마우스 드래그로 창의 위치를 바꿈
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is valid only while the left button is down, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        /// <summary>
        /// 신뢰수준에 숫자 , . 만 입력할 수 있도록 함
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void confidenceLevelTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled to true drops the typed text, so only text accepted by
            // isDoubleAndCommasText reaches the box.
            e.Handled = !TextboxTool.isDoubleAndCommasText(e.Text);
        }


        /// <summary>
        /// 검정력에 숫자 , . +만 입력할 수 있도록 함
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void statisticalPowerTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same check as the confidence field; accepting commas allows several power values,
            // which okButton_Click splits into separate runs.
            e.Handled = !TextboxTool.isDoubleAndCommasText(e.Text);
        }
    }
}
