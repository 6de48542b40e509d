/*
 * Builds the plotted series for one control chart from a dynamic analysis result and flags the
 * points that break the enabled run tests. The constructor stores the raw strings and picks the
 * test options for the chart type. It then parses the data and reads the result block for that
 * type. From that block it sets the centre line, the control limits and the one- and two-sigma
 * zone lines, and finally runs the tests over the parsed points. The tests read the limits and
 * zone lines set just before them, so that order must hold. A nested converter lets the
 * point-to-test-name map round-trip through JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonQILibrary.Models;
using Newtonsoft.Json;
using OxyPlot;

namespace QI4A
{
    /// <summary>
    /// 연속형 관리도 결과 클래스
    /// </summary>
    public sealed class ResultControlChartLineSeries
    {
        /// <summary>
        /// Shared by every instance; failed parses and bad option values are logged here instead of
        /// being thrown, and skipped tests are logged at Debug level.
        /// </summary>
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 분석 원천 데이터 문자열 리스트
        /// </summary>
        public IList<string> userDataList { get; private set; }
        
        /// <summary>
        /// 분석 원천 데이터 실수 리스트
        /// </summary>
        public IList<double> userDataListDouble { get; private set; }

        /// <summary>
        /// 부분군 데이터 문자열 리스트
        /// </summary>
        public IList<string> subDataList { get; private set; }

        /// <summary>
        /// 부분군 데이터 실수 리스트
        /// </summary>
        public IList<double> subDataListDouble { get; private set; }

        /// <summary>
        /// 데이터 분석 결과
        /// </summary>
        public dynamic resultOutputContents { get; set; }
        
        /// <summary>
        /// 관리이탈 옵션
        /// </summary>
        public dynamic configOptionsElement { get; set; }

        /// <summary>
        /// 부분군 사이즈(IMR,UMR,LMR,Xbar-R,Xbar-s,Preview-s 에 적용)
        /// </summary>
        public int subgroupSize { get; private set; }

        /// <summary>
        /// 기준선
        /// </summary>
        [JsonProperty]
        public double mean { get; private set; }

        /// <summary>
        /// 관리상한선
        /// </summary>
        [JsonProperty]
        public double ucl { get; private set; }

        /// <summary>
        /// 유의 상한선 1시그마
        /// </summary>
        public double ucl1Sigma { get; private set; }

        /// <summary>
        /// 유의 상한선 2시그마
        /// </summary>
        public double ucl2Sigma { get; private set; }

        /// <summary>
        /// 관리하한선
        /// </summary>
        [JsonProperty]
        public double lcl { get; private set; }

        /// <summary>
        /// 유의 하한선 1시그마
        /// </summary>
        public double lcl1Sigma { get; private set; }

        /// <summary>
        /// 유의 하한선 2시그마
        /// </summary>        
        public double lcl2Sigma { get; private set; }

        /// <summary>
        /// 초기화 성공 여부
        /// </summary>
        public bool bInit { get; private set; }

        /// <summary>
        /// 관리도 타입
        /// </summary>
        public ControlChartType type { get; private set; }

        /// <summary>
        /// 본래 관리한계선 리스트(단계변경 시 전체적으로 본래 관리한계선이 바뀐 적용)
        /// </summary>
        public IList<DataPoint> dataLinePoints { get; set; } = new List<DataPoint>();

        /// <summary>
        /// 관리이탈 발생 포인트
        /// </summary>
        public IList<DataPoint> errorLinePoints { get; set; } = new List<DataPoint>();

        /// <summary>
        /// 점과 관리이탈 옵션 매칭
        /// </summary>
        [JsonConverter(typeof(PointKeyedConverter))]
        public IDictionary<DataPoint, IList<string>> errorOptionMsgs { get; set; } = new Dictionary<DataPoint, IList<string>>();

        /// <summary>
        /// 관리이탈 옵션 리스트
        /// </summary>
        public IList<OptionClass> options = new List<OptionClass>();

        /// <summary>
        /// 제목
        /// </summary>
        public string title { get; set; } = string.Empty;

        /// <summary>
        /// 후관리도 UCL 리스트
        /// </summary>
        public List<double> ucls { get; private set; } = new List<double>();

        /// <summary>
        /// 후관리도 LCL 리스트
        /// </summary>
        public List<double> lcls { get; private set; } = new List<double>();

        /// <summary>
        /// 저장된 프로젝트에서 읽기(JSON)
        /// </summary>
        [JsonConstructor]
        private ResultControlChartLineSeries() { }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_type">관리도 타입</param>
        /// <param name="_userDataList">분석 원천 데이터 문자열 리스트</param>
        /// <param name="_resultOutputContents">데이터 분석 결과</param>
        /// <param name="_configOptionsElement">관리이탈 옵션</param>
        /// <param name="_subgroupSize">부분군 사이즈(IMR,UMR,LMR,Xbar-R,Xbar-s,Preview-s 에 적용)</param>
        /// <param name="_subDataList">부분군 데이터 문자열 리스트</param>
        public ResultControlChartLineSeries(ControlChartType _type, IList<string> _userDataList,
            object _resultOutputContents, object _configOptionsElement, int _subgroupSize = 1, IList<string> _subDataList = null)
        {
            // Inputs are stored before any parsing because setOptionList and setContainer read
            // them from the instance, not from parameters. A later parse failure leaves these set
            // while bInit ends false.
            userDataList = _userDataList;
            subgroupSize = _subgroupSize;
            resultOutputContents = _resultOutputContents;

            // A null subgroup list becomes an empty one, so the parse loop in setContainer can
            // iterate it without a null check.
            if (_subDataList == null)
                subDataList = new List<string>();
            else
                subDataList = _subDataList;

            type = _type;

            // This must be set before setOptionList, which reads the Option members and later
            // TestTypeIndex through dynamic binding.
            configOptionsElement = _configOptionsElement;

            //1.AllTest.options 에 검증옵션 요소 리스트 추가하기
            if (!setOptionList())
            {
                log.Error($"{ this.ToString() } 초기화에 실패하였습니다.");

                bInit = false;
            }

            //2.분석 원천 데이터부터 각종 정보 컨테이너 추가하기
            if (!setContainer())
            {
                // The constructor does not throw on this failure. The object is left with bInit
                // false and with whatever lists and limits were filled before setContainer
                // stopped.
                log.Error($"{ this.ToString() } 초기화에 실패하였습니다.");

                bInit = false;
                return;
            }

            bInit = true;
        }

        /// <summary>
        /// 검증옵션 요소 리스트 추가하기
        /// </summary>
        /// <returns></returns>
        private bool setOptionList()
        {
            // Clearing first keeps the list from growing on a repeat call. Each option's position
            // in this list is what setErrorLinePoints uses to choose the test: index 0 drives test
            // 1, index 1 drives test 2, and so on.
            options.Clear();

            // A type in neither case group gets an empty list, and setErrorLinePoints then runs no
            // tests for it.
            switch (type)
            {
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                case ControlChartType.Xrm:
                case ControlChartType.Xbar:
                    {
                        // These four types get all eight tests. The cast goes through dynamic
                        // binding, so a config object lacking one of these members throws out of
                        // the constructor, because nothing here catches it.
                        options.Add((OptionClass)(configOptionsElement.Option1));
                        options.Add((OptionClass)(configOptionsElement.Option2));
                        options.Add((OptionClass)(configOptionsElement.Option3));
                        options.Add((OptionClass)(configOptionsElement.Option4));
                        options.Add((OptionClass)(configOptionsElement.Option5));
                        options.Add((OptionClass)(configOptionsElement.Option6));
                        options.Add((OptionClass)(configOptionsElement.Option7));
                        options.Add((OptionClass)(configOptionsElement.Option8));
                    }
                    break;

                case ControlChartType.LaneyP:
                case ControlChartType.P:
                case ControlChartType.NP:
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                case ControlChartType.C:
                case ControlChartType.R:
                case ControlChartType.S:
                case ControlChartType.XbarRange:
                case ControlChartType.XbarStDev:
                case ControlChartType.XrmMR:
                    {
                        // These types get only Option1 to Option4. The zone tests 5 to 8 therefore
                        // never run for them, even for R or S charts whose zone lines are
                        // computed.
                        options.Add((OptionClass)(configOptionsElement.Option1));
                        options.Add((OptionClass)(configOptionsElement.Option2));
                        options.Add((OptionClass)(configOptionsElement.Option3));
                        options.Add((OptionClass)(configOptionsElement.Option4));
                    }
                    break;

            }
            return true;
        }

        /// <summary>
        /// 분석 원천 데이터부터 각종 정보 컨테이너 추가하기
        /// </summary>
        /// <returns></returns>
        private bool setContainer()
        {
            // _lcl receives the parsed centre line further down.
            double _x = 0, _y = 0, _lcl = 0;

            List<double> userData = new List<double>();
            foreach (var item in userDataList)
            {
                try
                {
                    userData.Add(Convert.ToDouble(item));
                }
                catch (Exception exc)
                {
                    // One bad entry makes the whole setup fail. It is not skipped, and the
                    // exception is logged rather than rethrown.
                    log.Error(exc);
                    return false;
                }
            }

            // The subgroup strings are parsed the same way. This local shadows the property of the
            // same name until the assignment below.
            List<double> subDataListDouble = new List<double>();
            foreach (var item in subDataList)
            {
                try
                {
                    subDataListDouble.Add(Convert.ToDouble(item));
                }
                catch (Exception exc)
                {
                    log.Error(exc);
                    return false;
                }
            }

            // Both numeric lists are published only after both parses succeed, so on a parse
            // failure these properties stay null.
            this.userDataListDouble = userData;
            this.subDataListDouble = subDataListDouble;

            dynamic result;
            // Picks the block of the analysis result that belongs to this chart. The Laney
            // variants read the same P and U blocks as the plain charts, and Xbar, XbarR and XbarS
            // share the Xbar block. A type not listed here makes setup fail.
            switch (type)
            {
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                case ControlChartType.Xbar:
                    result = resultOutputContents.Xbar;
                    break;
                case ControlChartType.XbarRange:
                case ControlChartType.R:
                    result = resultOutputContents.Range;
                    break;
                case ControlChartType.XbarStDev:
                case ControlChartType.S:
                    result = resultOutputContents.StandardDeviation;
                    break;
                case ControlChartType.Xrm:
                    result = resultOutputContents.X;
                    break;
                case ControlChartType.XrmMR:
                    result = resultOutputContents.MovingRange;
                    break;
                case ControlChartType.NP:
                    result = resultOutputContents.NP;
                    break;
                case ControlChartType.C:
                    result = resultOutputContents.C;
                    break;
                case ControlChartType.P:
                case ControlChartType.LaneyP:
                    result = resultOutputContents.P;
                    break;
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                    result = resultOutputContents.U;
                    break;
                default:
                    return false;
            }

            switch (type)
            {
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                case ControlChartType.XbarRange:
                case ControlChartType.XbarStDev:
                case ControlChartType.Xrm:
                case ControlChartType.XrmMR:
                case ControlChartType.NP:
                case ControlChartType.C:
                case ControlChartType.Xbar:
                case ControlChartType.R:
                case ControlChartType.S:
                    ucl = Convert.ToDouble(result.UCL);
                    lcl = Convert.ToDouble(result.LCL);

                    break;
                case ControlChartType.P:
                case ControlChartType.LaneyP:
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                    // P, LaneyP, U and LaneyU have a limit pair per point. Each pair is stored in
                    // ucls and lcls in the order of Points, and test 1 later looks them up by
                    // position.
                    foreach (var item in result.Points)
                    {
                        ucls.Add(Convert.ToDouble(item.UCL));
                        lcls.Add(Convert.ToDouble(item.LCL));
                    }
                    // The scalar ucl and lcl take the last point's pair. This reads Points at
                    // Count minus 1, so Points must hold at least one entry for these types.
                    ucl = Convert.ToDouble(result.Points[result.Points.Count - 1].UCL);
                    lcl = Convert.ToDouble(result.Points[result.Points.Count - 1].LCL);

                    break;
                default:
                    return false;

            }
            // A point whose X or Y does not parse is dropped, so dataLinePoints can be shorter
            // than Points and than ucls. The single & runs both TryParse calls even when the first
            // one fails.
            foreach (var item in result.Points)
            {
                if (Double.TryParse(item.X, out _x) & Double.TryParse(item.Y, out _y))
                {
                    dataLinePoints.Add(new DataPoint(_x, _y));
                }
            }
            // A missing or unparsable centre line leaves mean at 0. The side, zone and band tests
            // then measure against 0 as the centre.
            if (Double.TryParse(result.CenterLine, out _lcl))
            {
                mean = _lcl;
            }
            else
            {
                mean = 0;
            }

            switch (type)
            {
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                case ControlChartType.XbarRange:
                case ControlChartType.XbarStDev:
                case ControlChartType.Xrm:
                case ControlChartType.XrmMR:
                case ControlChartType.Xbar:
                case ControlChartType.R:
                case ControlChartType.S:
                    {
                        // Zone spacing is the centre-to-UCL distance divided by Option1's value,
                        // which acts as the sigma multiple of the limits. Example: ucl 13, mean 10
                        // and Option1 3 give oneSigma 1 and twoSigma 2. The upper zone lines are
                        // then 11 and 12, and the lower ones 9 and 8.
                        var oneSigma = (ucl - mean) / Convert.ToDouble(configOptionsElement.Option1.Value);
                        var twoSigma = (ucl - mean) / Convert.ToDouble(configOptionsElement.Option1.Value) * 2;

                        // The lower zone lines mirror the upper ones around mean and do not use
                        // lcl. An Option1 value of 0 gives infinite or NaN lines instead of an
                        // exception, since this is floating-point division.
                        ucl1Sigma = mean + oneSigma;
                        ucl2Sigma = mean + twoSigma;

                        lcl1Sigma = mean - oneSigma;
                        lcl2Sigma = mean - twoSigma;
                    }
                    break;
                case ControlChartType.P:
                case ControlChartType.LaneyP:
                case ControlChartType.NP:
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                case ControlChartType.C:
                    {
                        // Attribute charts get no zone lines, so all four stay 0. Their
                        // four-option list never reaches the tests that would read them.
                        ucl1Sigma = 0;
                        ucl2Sigma = 0;
                        lcl1Sigma = 0;
                        lcl2Sigma = 0;
                    }
                    break;

            }
            // The tests fill this instance's own lists. setErrorLinePoints clears them first, so a
            // repeat run replaces earlier hits instead of adding to them.
            this.setErrorLinePoints(this.dataLinePoints, this.errorLinePoints, this.errorOptionMsgs);

            return true;
        }

        /// <summary>
        /// 관리도 모델의 에러 리스트 항목에 추가하기
        /// </summary>
        /// <param name="errorLinePoints">관리도 모델의 에러 리스트</param>
        /// <param name="point">추가하려는 포인트</param>
        /// <param name="type">발생 관리이탈 옵션 엘리먼트 타입</param>
        private void addErrorPointToContainer(IList<DataPoint> errorLinePoints, IDictionary<DataPoint, IList<string>> errorOptionsMsgs,
            DataPoint point, ControlChartOptionElementType type)
        {
            // Every hit is appended, so a point caught by several tests appears once per test in
            // this list.
            errorLinePoints.Add(point);

            // DataPoint is a struct compared by its X and Y, so hits on the same coordinates share
            // one key. Their test names, such as option1 from the enum's ToString, gather in one
            // list.
            if (errorOptionsMsgs.ContainsKey(point))
            {
                errorOptionsMsgs[point].Add(type.ToString());
            }
            else
            {
                var tmp = new List<string>();
                tmp.Add(type.ToString());
                errorOptionsMsgs.Add(point, tmp);
            }
        }

        /// <summary>
        /// 에러 리스트를 계산하는 함수
        /// </summary>
        /// <param name="dataLinePoints">본래 관리한계선 리스트(단계변경 시 전체적으로 본래 관리한계선이 바뀐 적용)</param>
        /// <param name="errorLinePoints">관리이탈 발생 포인트</param>
        /// <param name="errorOptionsMsgs">점과 관리이탈 옵션 매칭</param>
        private void setErrorLinePoints(IList<DataPoint> dataLinePoints, IList<DataPoint> errorLinePoints, IDictionary<DataPoint, IList<string>> errorOptionsMsgs)
        {
            // Results of any earlier run are discarded before the tests refill them.
            errorLinePoints.Clear();
            errorOptionsMsgs.Clear();

            // Limits are copied into locals once. Test 1 for the per-point chart types reads
            // this.ucls and this.lcls instead.
            var ucl = this.ucl;
            var ucl1Sigma = this.ucl1Sigma;
            var ucl2Sigma = this.ucl2Sigma;

            var lcl = this.lcl;
            var lcl1Sigma = this.lcl1Sigma;
            var lcl2Sigma = this.lcl2Sigma;
            var cl = this.mean;
            int testTypeIndex = Convert.ToInt32(configOptionsElement.TestTypeIndex.Value); // 0 모든 검정 수행, 1 선택한 검정 수행, 2 검정 수행 안 함

            // With test mode 2 every option is skipped, and both result collections stay empty.
            // With mode 1, only options whose IsChecked is true run, and each keeps its test
            // number from its position in the list.
            for (int optionIndex = 0; optionIndex < options.Count; optionIndex++)
            {
                if (testTypeIndex == 2 || (testTypeIndex == 1 && !options[optionIndex].IsChecked))
                    continue;

                if (optionIndex == 0)   //옵션1.관리한계선 이탈
                {
                    // A point strictly above the upper limit or strictly below the lower limit is
                    // flagged; a point exactly on a limit is not.
                    foreach (var item in dataLinePoints)
                    {
                        var t = this.type;
                        if (t == ControlChartType.P || t == ControlChartType.LaneyP ||
                            t == ControlChartType.U || t == ControlChartType.LaneyU)
                        {
                            // The limit pair is found by X minus 1, so X must be the 1-based
                            // position in Points. Example: X 3 reads ucls[2] and lcls[2], the
                            // third point's pair. A dropped point does not shift this lookup,
                            // because X comes from the point itself.
                            if (item.Y > this.ucls[Convert.ToInt32(item.X) - 1] ||
                                item.Y < this.lcls[Convert.ToInt32(item.X) - 1])
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(item.X, item.Y), ControlChartOptionElementType.option1);
                            }
                        }
                        else
                        {
                            if (item.Y > ucl || item.Y < lcl)
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(item.X, item.Y), ControlChartOptionElementType.option1);
                            }
                        }

                    }
                }
                else if (optionIndex == 1)  //옵션2.연속된 n개의 점이 중심선의 같은 측면에서 발생
                {
                    // Each point is marked as above the centre line (true) or below it (false). A
                    // point exactly on the centre line counts as above.
                    var tripleStates = new List<Tuple<DataPoint, bool>>();
                    foreach (var item in dataLinePoints)
                    {
                        if (item.Y >= cl)
                        {
                            tripleStates.Add(new Tuple<DataPoint, bool>(item, true));
                        }
                        else
                        {
                            tripleStates.Add(new Tuple<DataPoint, bool>(item, false));
                        }
                    }

                    Tuple<DataPoint, bool> prevTuple = null;
                    // counter is the length of the current same-side run, including the point
                    // being checked. The first point only seeds prevTuple and is never flagged
                    // itself.
                    var counter = 1;
                    foreach (var item in tripleStates)
                    {
                        if (prevTuple == null)
                        {
                            prevTuple = item;
                            continue;
                        }
                        if (prevTuple.Item2 == item.Item2)
                        {
                            counter++;
                        }
                        else
                        {
                            counter = 1;
                        }
                        try
                        {
                            // Option2's value is the run length n; below 2, the test ends at once.
                            // Every point from the nth of a run onward is flagged. Example: with n
                            // 3 and four points above centre, the second point reaches 2, the
                            // third reaches 3 and is flagged, and the fourth reaches 4 and is
                            // flagged too.
                            if (2 > System.Convert.ToInt32(this.options[optionIndex].Value))
                            {
                                log.Debug("option2 - 2 미만의 연속 된 포인트-테스트는 무시됩니다.");
                                break;
                            }
                            if (counter >= System.Convert.ToInt32(this.options[optionIndex].Value))
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(item.Item1.X, item.Item1.Y), ControlChartOptionElementType.option2);
                            }
                        }
                        catch (Exception exc)
                        {
                            // A value that does not convert is logged and the loop carries on, so
                            // the same error is logged once per point.
                            log.Error(exc);
                        }
                        prevTuple = item;
                    }
                }
                else if (optionIndex == 2)  //옵션3.  연속된 n개의 점 증가 및 감소(선으로 연결한 점)
                {
                    var tripleStates = new List<Tuple<DataPoint, QdaTriState>>();
                    Tuple<DataPoint, QdaTriState> prevTuple = null;
                    // Each point is tagged by its step from the previous point: Upper for a rise,
                    // Lower for a fall, Middle for no change. The first point has no step, so it
                    // is tagged Middle.
                    foreach (var item in dataLinePoints)
                    {
                        if (prevTuple == null)
                        {
                            prevTuple = new Tuple<DataPoint, QdaTriState>(item, QdaTriState.Middle);
                            tripleStates.Add(prevTuple);
                        }
                        else
                        {
                            var state = QdaTriState.Middle;
                            if (item.Y > prevTuple.Item1.Y)
                            {
                                state = QdaTriState.Upper;
                                tripleStates.Add(new Tuple<DataPoint, QdaTriState>(item, state));
                            }
                            else if (item.Y == prevTuple.Item1.Y)
                            {
                                state = QdaTriState.Middle;
                                tripleStates.Add(new Tuple<DataPoint, QdaTriState>(item, state));
                            }
                            else if (item.Y < prevTuple.Item1.Y)
                            {
                                state = QdaTriState.Lower;
                                tripleStates.Add(new Tuple<DataPoint, QdaTriState>(item, state));
                            }
                            // prevTuple is rebuilt with the new state, so the next step is
                            // measured against this point's Y.
                            prevTuple = new Tuple<DataPoint, QdaTriState>(item, state);
                        }
                    }

                    {
                        // Here counter counts consecutive steps in one direction, not points, and
                        // a flat step resets it. Example: n 3 and Y 1, 2, 3, 4 give Middle, Upper,
                        // Upper, Upper. The counter goes 1, 2, 3, so the fourth point, after three
                        // rises, is flagged.
                        var counter = 1;
                        prevTuple = null;

                        foreach (var item in tripleStates)
                        {
                            if (prevTuple == null)
                            {
                                prevTuple = item;
                                continue;
                            }

                            if (item.Item2 == QdaTriState.Middle)
                            {
                                counter = 1;
                                prevTuple = item;
                            }
                            else
                            {
                                if (prevTuple.Item2 == item.Item2)
                                {
                                    counter++;
                                }
                                else
                                {
                                    counter = 1;
                                }
                                try
                                {
                                    // A value below 2 ends this test at the first step that is not
                                    // flat, since flat steps never reach this check.
                                    if (2 > Convert.ToInt32(options[optionIndex].Value))
                                    {
                                        log.Debug("option3 - 2 미만의 연속 된 포인트-테스트는 무시됩니다.");
                                        break;
                                    }
                                    if (counter >= Convert.ToInt32(options[optionIndex].Value))
                                    {
                                        this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(item.Item1.X, item.Item1.Y), ControlChartOptionElementType.option3);
                                    }
                                }
                                catch (Exception exc)
                                {
                                    log.Error(exc);
                                }
                                prevTuple = item;
                            }
                        }
                    }
                }
                else if (optionIndex == 3)  //옵션4.  연속된 n개의 점이 교대로 증가 및 감소(선으로 연결한 점)
                {
                    var tripleStates = new List<Tuple<DataPoint, QdaTriState>>();
                    Tuple<DataPoint, QdaTriState> prevTuple = null;
                    // Step states are built exactly as for test 3.
                    foreach (var item in dataLinePoints)
                    {
                        if (prevTuple == null)
                        {
                            prevTuple = new Tuple<DataPoint, QdaTriState>(item, QdaTriState.Middle);
                            tripleStates.Add(prevTuple);
                        }
                        else
                        {
                            // This local type shadows the chart-type field; inside this loop it
                            // holds the step direction.
                            var type = QdaTriState.Middle;
                            if (item.Y > prevTuple.Item1.Y)
                            {
                                type = QdaTriState.Upper;
                                tripleStates.Add(new Tuple<DataPoint, QdaTriState>(item, type));
                            }
                            else if (item.Y == prevTuple.Item1.Y)
                            {
                                type = QdaTriState.Middle;
                                tripleStates.Add(new Tuple<DataPoint, QdaTriState>(item, type));
                            }
                            else if (item.Y < prevTuple.Item1.Y)
                            {
                                type = QdaTriState.Lower;
                                tripleStates.Add(new Tuple<DataPoint, QdaTriState>(item, type));
                            }
                            prevTuple = new Tuple<DataPoint, QdaTriState>(item, type);
                        }
                    }

                    {
                        // counter counts alternating steps. A step that differs from the one
                        // before adds 1, a repeated direction restarts the count at 1, and a flat
                        // step resets it to 0. Example: n 3 and Y 1, 3, 2, 4 give Middle, Upper,
                        // Lower, Upper. The counter goes 1, 2, 3, so the fourth point is flagged.
                        var counter = 0;
                        prevTuple = null;

                        foreach (var item in tripleStates)
                        {
                            if (prevTuple == null)
                            {
                                prevTuple = item; //previoustuple
                                continue;
                            }

                            if (item.Item2 == QdaTriState.Middle)
                            {
                                counter = 0;
                                prevTuple = item;
                            }
                            else
                            {
                                if (prevTuple.Item2 != item.Item2)
                                {
                                    counter += 1;
                                }
                                else
                                {
                                    counter = 1;
                                }
                                try
                                {

                                    #region INSERT_CODE
                                    // The first step after a flat one always counts as 1, since it
                                    // differs from Middle. As in tests 2 and 3, a value below 2
                                    // ends this test at the first non-flat step.
                                    if (2 > Convert.ToInt32(options[optionIndex].Value))
                                    {
                                        log.Debug("option4 - 2 미만의 연속 된 포인트-테스트는 무시됩니다.");
                                        break;
                                    }
                                    #endregion
                                    if (counter >= Convert.ToInt32(options[optionIndex].Value))
                                    {
                                        this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(item.Item1.X, item.Item1.Y), ControlChartOptionElementType.option4);
                                    }
                                }
                                catch (Exception exc)
                                {
                                    log.Error(exc);
                                }
                                prevTuple = item;
                            }
                        }
                    }


                }
                else if (optionIndex == 4)  //옵션5.  연속된 n개의 점 2/3 이탈(선으로 연결한 점)
                {
                    var counting = 0;
                    try
                    {
                        // Option5's value is the window size n. If it fails to convert, the break
                        // leaves the whole option loop, so tests 6 to 8 do not run either.
                        counting = Convert.ToInt32(options[optionIndex].Value);
                    }
                    catch (Exception exc)
                    {
                        log.Error(exc);
                        break;
                    }

                    // A value below 2 skips only this test; continue moves on to the next option.
                    if (counting < 2)
                    {
                        log.Debug("option5 - 2 미만의 포인트-테스트는 무시됩니다.");
                        continue;
                    }

                    // currIdex is the point's position in dataLinePoints, so the window can index
                    // back into the same list.
                    var currIdex = 0;
                    foreach (var ptItem in dataLinePoints)
                    {
                        if (ptItem.Y > ucl2Sigma)
                        {
                            //[2sigma, UCL]

                            var firstPtIndex = 0;
                            // For a point above the upper two-sigma line, the window is the up to
                            // n points just before it, starting no lower than index 0. The point
                            // is flagged when at least n minus 1 of them are above that line too.
                            // Example: n 3 at index 5, ucl2Sigma 12, and Y 13, 11, 12.5 at indexes
                            // 2 to 4. Two of the three are above, so the point is flagged.
                            if (currIdex - counting > 0)
                            {
                                firstPtIndex = currIdex - counting;
                            }

                            var beyoundCount = 0;
                            for (int idy = firstPtIndex; idy < currIdex; idy++)
                            {
                                var pt = dataLinePoints[idy];
                                if (pt.Y > ucl2Sigma)
                                {
                                    beyoundCount++;
                                }
                            }
                            // Near the start, the window is shorter. With n 3 at index 1, only
                            // index 0 is checked, which gives at most 1 of the 2 needed, so the
                            // point cannot be flagged.
                            if (beyoundCount >= counting - 1)
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(ptItem.X, ptItem.Y), ControlChartOptionElementType.option5);
                            }

                        }
                        else if (ptItem.Y < lcl2Sigma)
                        {
                            //[LCL, 2sigma]
                            var firstPtIndex = 0;
                            // The lower side repeats the same window count against lcl2Sigma.
                            // Points beyond the upper line do not count toward a lower hit, and
                            // the reverse holds too.
                            if (currIdex - counting > 0)
                            {
                                firstPtIndex = currIdex - counting;
                            }

                            var beyoundCount = 0;
                            for (int idy = firstPtIndex; idy < currIdex; idy++)
                            {
                                var pt = dataLinePoints[idy];
                                if (pt.Y < lcl2Sigma)
                                {
                                    beyoundCount++;
                                }
                            }
                            if (beyoundCount >= counting - 1)
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(ptItem.X, ptItem.Y), ControlChartOptionElementType.option5);
                            }
                        }

                        // The index advances for every point, flagged or not, so it stays aligned
                        // with the foreach position.
                        currIdex++;
                    }


                }
                else if (optionIndex == 5)  //옵션6.  연속된 n개의 점 4/5 이탈(선으로 연결한 점)
                {
                    var counting = 0;
                    try
                    {
                        // Test 6 is test 5 applied to the one-sigma lines. It uses the same window
                        // of up to n earlier points, the same n minus 1 rule, and the same break
                        // out of the option loop on a value that does not convert.
                        counting = Convert.ToInt32(options[optionIndex].Value);
                    }
                    catch (Exception exc)
                    {
                        log.Error(exc);
                        break;
                    }

                    if (counting < 2)
                    {
                        log.Debug("option6 - 2 미만의 포인트-테스트는 무시됩니다.");
                        continue;
                    }

                    var currIdex = 0;
                    foreach (var ptItem in dataLinePoints)
                    {
                        if (ptItem.Y > ucl1Sigma)
                        {
                            //[1sigma, UCL]

                            var firstPtIndex = 0;
                            // Example: n 5 at index 10 with ucl1Sigma 11. Indexes 5 to 9 are
                            // checked, and at least 4 of them must be above 11 for this point to
                            // be flagged.
                            if (currIdex - counting > 0)
                            {
                                firstPtIndex = currIdex - counting;
                            }

                            var beyoundCount = 0;
                            for (int idx = firstPtIndex; idx < currIdex; idx++)
                            {
                                var pt = dataLinePoints[idx];
                                if (pt.Y > ucl1Sigma)
                                {
                                    beyoundCount++;
                                }
                            }
                            if (beyoundCount >= counting - 1)
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(ptItem.X, ptItem.Y), ControlChartOptionElementType.option6);
                            }

                        }
                        else if (ptItem.Y < lcl1Sigma)
                        {
                            //[LCL, 1sigma]

                            var firstPtIndex = 0;
                            if (currIdex - counting > 0)
                            {
                                firstPtIndex = currIdex - counting;
                            }

                            var beyoundCount = 0;
                            for (int idx = firstPtIndex; idx < currIdex; idx++)
                            {
                                var pt = dataLinePoints[idx];
                                if (pt.Y < lcl1Sigma)
                                {
                                    beyoundCount++;
                                }
                            }
                            if (beyoundCount >= counting - 1)
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(ptItem.X, ptItem.Y), ControlChartOptionElementType.option6);
                            }
                        }

                        currIdex++;
                    }

                }
                else if (optionIndex == 6)  //옵션7.  1시그마 중심선에 15개 이상 포인트 전후 상관관계 없이 분포
                {
                    // counter is the length of the current run of points inside the one-sigma
                    // band, with both edges included. A point outside the band resets it to 0, and
                    // each point from the nth of a run onward is flagged.
                    var counter = 0;
                    foreach (var item in dataLinePoints)
                    {
                        if (ucl1Sigma >= item.Y && item.Y >= lcl1Sigma)
                        {
                            counter++;
                        }
                        else
                        {
                            counter = 0;
                        }
                        try
                        {
                            if (counter >= Convert.ToInt32(options[optionIndex].Value))
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(item.X, item.Y), ControlChartOptionElementType.option7);
                            }
                        }
                        catch (Exception exc)
                        {
                            log.Error(exc);
                            // A value that does not convert ends only this test's point loop; test
                            // 8 still runs afterwards.
                            break;
                        }
                    }

                }
                else if (optionIndex == 7)  //옵션8.  1시그마 상,하단에 8개 이상 포인트 전후 상관관계 없이 분포
                {
                    // counter counts consecutive points at or beyond either one-sigma line, and
                    // the side may switch within a run. Example: n 8, ucl1Sigma 11 and lcl1Sigma
                    // 9. Eight points alternating 11.5 and 8.5 make a run of 8, so the eighth is
                    // flagged, while a point at 10 resets the count to 0.
                    var counter = 0;
                    foreach (var item in dataLinePoints)
                    {
                        if (item.Y >= ucl1Sigma || lcl1Sigma >= item.Y)
                        {
                            counter++;
                        }
                        else
                        {
                            counter = 0;
                        }
                        try
                        {
                            if (counter >= Convert.ToInt32(options[optionIndex].Value))
                            {
                                this.addErrorPointToContainer(errorLinePoints, errorOptionsMsgs, new DataPoint(item.X, item.Y), ControlChartOptionElementType.option8);
                            }
                        }
                        catch (Exception exc)
                        {
                            log.Error(exc);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 이전 점 대비 증감 상태
        /// </summary>
        private enum QdaTriState
        {
            /// <summary>
            /// Step direction relative to the previous point: Upper for a rise, Lower for a fall,
            /// and Middle for no change or for the first point of the series.
            /// </summary>
            Upper,
            Middle,
            Lower
        }

        /// <summary>
        /// 점으로 찾는 사전을 JSON에 키/값 쌍의 목록으로 쓰고 읽기 (점은 JSON 키가 될 수 없습니다)
        /// </summary>
        private sealed class PointKeyedConverter : JsonConverter
        {
            /// <summary>
            /// CanConvert accepts any type, so this converter relies on being attached to
            /// errorOptionMsgs through the attribute.
            /// </summary>
            public override bool CanConvert(Type objectType) => true;

            /// <summary>
            /// The map is written as a list of key/value pairs, so each DataPoint is serialized as
            /// an object instead of having to become a property name.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
                => serializer.Serialize(writer, ((IDictionary<DataPoint, IList<string>>)value).ToList());

            /// <summary>
            /// Reading rebuilds the dictionary from that list and ignores existingValue, so the
            /// property receives a new dictionary. Two entries with equal points in the list would
            /// make ToDictionary throw.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
                => serializer.Deserialize<List<KeyValuePair<DataPoint, IList<string>>>>(reader).ToDictionary(x => x.Key, x => x.Value);
        }
    }
}
