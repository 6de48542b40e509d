/*
 * Displays probability plots and goodness-of-fit statistics for one data column tested against up
 * to four distributions (Normal, Lognormal, Exponential, Weibull), and builds a matching HTML
 * report. The constructor runs a fixed sequence. It clears the shared point lists, then copies
 * each requested engine output into flat lists in the fixed order Normal, Lognormal, Exponential,
 * Weibull. Next it styles the header, builds one chart per requested distribution by cutting those
 * lists into equal blocks, and lists each distribution's statistics in a side panel.
 * SetChartResults reuses the same lists to fill an HTML template, picks the distribution with the
 * smallest AD* as the best fit, and also writes that conclusion into the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Media;
using OxyPlot;
using OxyPlot.Wpf;
using NLog;
using QIEngineWrapper.Models;
using System.Text;
using System.Runtime.CompilerServices;
using System.Windows;
using AxisPosition = OxyPlot.Axes.AxisPosition;
using TickStyle = OxyPlot.Axes.TickStyle;
using ScatterPoint = OxyPlot.Series.ScatterPoint;

namespace QI4A
{
    /// <summary>
    /// ProbabilityDistributionTestingChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ProbabilityDistributionTestingChartWindow : UserControl
    {
        /// <summary>
        /// The catch blocks in setResults, setDesignChart and setResultBox write to this logger, so
        /// errors while filling or drawing are logged instead of escaping the constructor.
        /// </summary>
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Single is evaluated when the control is constructed and throws unless exactly one
        /// MainWindow is open in the application at that moment.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single<MainWindow>();
        /// <summary>
        /// Holds the scatter points of every requested distribution back to back, one block per
        /// distribution in the order setResults appends them; x is the data value and y is the
        /// engine's Z.
        /// </summary>
        public IList<ScatterPoint> resultPoints { get; set; } = new List<ScatterPoint>(); // 결과 데이터 포인트
        /// <summary>
        /// The center, upper and lower lists grow in lockstep, one entry each per guide-line row,
        /// and share the same Z as y, so all three always have the same length.
        /// </summary>
        public IList<DataPoint> centerLinePoints { get; set; } = new List<DataPoint>(); // 중앙 직선 데이터 포인트
        public IList<DataPoint> upperLinePoints { get; set; } = new List<DataPoint>(); // 상한 직선 데이터 포인트
        public IList<DataPoint> lowerLinePoints { get; set; } = new List<DataPoint>(); // 하한 직선 데이터 포인트

        public IDictionary<double, string> normalLognormalYAxisLabel = new Dictionary<double, string>();
    
        public IDictionary<double, string> exponentialYAxisLabel = new Dictionary<double, string>();
      
        public IDictionary<double, string> weibullYAxisLabel = new Dictionary<double, string>();
        /// <summary>
        /// The position of a name here decides which data slice, grid slot and axis set its chart
        /// gets, and which entry of distributionsResultDataList is reported beside it.
        /// </summary>
        public IList<string> inputDistibutionsList = new List<string>(); // 입력 분포 친구들
        public string inputDataName; // 입력 데이터 이름
        /// <summary>
        /// Shared by all distributions: each block in setResults overwrites it, so after filling it
        /// holds the statistics of the last requested distribution in the fixed order.
        /// </summary>
        public ResultData resultData = new ResultData(); // 입력 데이터 기본 통계량 데이터
        /// <summary>
        /// One entry per requested distribution, appended in the fixed order Normal, Lognormal,
        /// Exponential, Weibull; other methods read entry i together with the i-th name of
        /// inputDistibutionsList.
        /// </summary>
        public IList<DistributionsResultData> distributionsResultDataList = new List<DistributionsResultData>(); // 적합 검정 친구들
        /// <summary>
        /// Written only by SetChartResults; it keeps its default of 0 until then, and 0 is also the
        /// result when the first entry has the smallest AD*.
        /// </summary>
        public int bestDistributionIndex; // 가장 적합 분포 인덱스

        public string htmlName = "probabilityDistributionTesting_result.html";
        public ProbabilityDistributionTestingChartWindow(ProbabilityDistributionTestingChartParams probabilityDistributionTestingChartParam)
        {
            InitializeComponent();
            // Pointing the data context at this instance lets bindings in the markup resolve
            // against its public properties such as the point lists.
            this.DataContext = this;

            // The lists must be emptied before setResults runs, because setResults only appends to
            // them and never replaces their contents.
            resetContainer(); // 컨테이너 상자 reset
            inputDistibutionsList = probabilityDistributionTestingChartParam.InputDistibutionsList; // 입력 분포 친구들 초기화
            inputDataName = probabilityDistributionTestingChartParam.InputDataColumn; // 입력 데이터 이름 초기화

            // 결과값 설정
            setResults(probabilityDistributionTestingChartParam.DistributionTestNormalResults,
                       probabilityDistributionTestingChartParam.DistributionTestExponentialResults,
                       probabilityDistributionTestingChartParam.DistributionTestLognormalResults,
                       probabilityDistributionTestingChartParam.DistributionTestWeibullResults);

            // UI Element 초기값 설정
            initUIElements();

            // 차트 표시
            setDesignChart();
        
            // 결과 표시
            setResultBox();
        }



        // 결과값 설정
        // x : data, y: z-value (확률)
        private void setResults(DistributionTestNormalOutputContents normalResults, DistributionTestExponentialOutputContents exponentialResults, DistributionTestLognormalOutputContents lognormalResults, DistributionTestWeibullOutputContents weibullResults)
        {
            // Each block runs only when its exact, case-sensitive name is in
            // inputDistibutionsList, so the output object of an unrequested distribution is never
            // read. Any exception stops the remaining blocks and is only logged, which can leave
            // fewer data blocks than names in the list.
            try
            {
                //정규분포
                if (inputDistibutionsList.Contains("Normal"))
                {
                    // 결과값 친구들
                    DistributionsResultData normalResultData = new DistributionsResultData();

                    // These three assignments repeat in every block, so a later requested
                    // distribution overwrites the mean, standard deviation and n set here.
                    resultData.mean = normalResults.Mean;
                    resultData.stDev = normalResults.StandardDeviation;
                    resultData.n = normalResults.N;
                    normalResultData.ad = normalResults.AD;
                    normalResultData.adStar = normalResults.ADStar;
                    normalResultData.p = normalResults.P;
                    normalResultData.r2 = normalResults.RSquare;
                    // The entry is appended before its points, and blocks run in fixed order, so
                    // list index follows Normal, Lognormal, Exponential, Weibull regardless of how
                    // the names are ordered in the input list.
                    distributionsResultDataList.Add(normalResultData);

                    foreach (DistributionTestNormalOutputPoint normalResultDataPoint in normalResults.Points)
                    {
                        // Each sample becomes one scatter point at (Value, Z); the block length
                        // equals the number of points the engine returned for this distribution.
                        resultPoints.Add(new ScatterPoint(Convert.ToDouble(normalResultDataPoint.Value), Convert.ToDouble(normalResultDataPoint.Z)));
                    }
                    foreach (DistributionTestNormalOutputGuideLine normalResultDataGuideLine in normalResults.GuideLine)
                    {
                        // A single guide-line row yields one point on each of the center, lower
                        // and upper lines at the same Z height, keeping the three lists equal in
                        // length.
                        centerLinePoints.Add(new DataPoint(Convert.ToDouble(normalResultDataGuideLine.CenterValue), Convert.ToDouble(normalResultDataGuideLine.ZReference)));
                        lowerLinePoints.Add(new DataPoint(Convert.ToDouble(normalResultDataGuideLine.LowerValue), Convert.ToDouble(normalResultDataGuideLine.ZReference)));
                        upperLinePoints.Add(new DataPoint(Convert.ToDouble(normalResultDataGuideLine.UpperValue), Convert.ToDouble(normalResultDataGuideLine.ZReference)));
                    }
                }

                //로그 정규분포
                if (inputDistibutionsList.Contains("Lognormal"))
                {
                    // Same pattern as the Normal block: statistics into the shared record, fit
                    // values into a new entry, then points and guide lines appended after any
                    // Normal data.
                    DistributionsResultData lognormalResultData = new DistributionsResultData();

                    resultData.mean = lognormalResults.Mean;
                    resultData.stDev = lognormalResults.StandardDeviation;
                    resultData.n = lognormalResults.N;
                    lognormalResultData.ad = lognormalResults.AD;
                    lognormalResultData.adStar = lognormalResults.ADStar;
                    lognormalResultData.p = lognormalResults.P;
                    lognormalResultData.r2 = lognormalResults.RSquare;
                    distributionsResultDataList.Add(lognormalResultData);

                    foreach (DistributionTestLognormalOutputPoint lognormalResultDataPoint in lognormalResults.Points)
                    {
                        resultPoints.Add(new ScatterPoint(Convert.ToDouble(lognormalResultDataPoint.Value), Convert.ToDouble(lognormalResultDataPoint.Z)));
                    }
                    foreach (DistributionTestLognormalOutputGuideLine normalResultDataGuideLine in lognormalResults.GuideLine)
                    {
                        centerLinePoints.Add(new DataPoint(Convert.ToDouble(normalResultDataGuideLine.CenterValue), Convert.ToDouble(normalResultDataGuideLine.ZReference)));
                        lowerLinePoints.Add(new DataPoint(Convert.ToDouble(normalResultDataGuideLine.LowerValue), Convert.ToDouble(normalResultDataGuideLine.ZReference)));
                        upperLinePoints.Add(new DataPoint(Convert.ToDouble(normalResultDataGuideLine.UpperValue), Convert.ToDouble(normalResultDataGuideLine.ZReference)));
                    }
                }

                //지수분포
                if (inputDistibutionsList.Contains("Exponential"))
                {
                    // Exponential is processed after Lognormal, so its points follow the Normal
                    // and Lognormal blocks when those are requested.
                    DistributionsResultData exponentialListResultData = new DistributionsResultData();

                    resultData.mean = exponentialResults.Mean;
                    resultData.stDev = exponentialResults.StandardDeviation;
                    resultData.n = exponentialResults.N;
                    exponentialListResultData.ad = exponentialResults.AD;
                    exponentialListResultData.adStar = exponentialResults.ADStar;
                    exponentialListResultData.p = exponentialResults.P;
                    exponentialListResultData.r2 = exponentialResults.RSquare;
                    distributionsResultDataList.Add(exponentialListResultData);

                    foreach (DistributionTestExponentialOutputPoint exponentilaResultDataPoint in exponentialResults.Points)
                    {
                        resultPoints.Add(new ScatterPoint(Convert.ToDouble(exponentilaResultDataPoint.Value), Convert.ToDouble(exponentilaResultDataPoint.Z)));
                    }
                    foreach (DistributionTestExponentialOutputGuideLine exponentialResultDataGuideLine in exponentialResults.GuideLine)
                    {
                        centerLinePoints.Add(new DataPoint(Convert.ToDouble(exponentialResultDataGuideLine.CenterValue), Convert.ToDouble(exponentialResultDataGuideLine.ZReference)));
                        lowerLinePoints.Add(new DataPoint(Convert.ToDouble(exponentialResultDataGuideLine.LowerValue), Convert.ToDouble(exponentialResultDataGuideLine.ZReference)));
                        upperLinePoints.Add(new DataPoint(Convert.ToDouble(exponentialResultDataGuideLine.UpperValue), Convert.ToDouble(exponentialResultDataGuideLine.ZReference)));
                    }
                }

                // 웨이블 분포
                if (inputDistibutionsList.Contains("Weibull"))
                {
                    // Weibull is processed last, so when requested its mean, standard deviation
                    // and n are the ones left in resultData.
                    DistributionsResultData weibullResultData = new DistributionsResultData();

                    resultData.mean = weibullResults.Mean;
                    resultData.stDev = weibullResults.StandardDeviation;
                    resultData.n = weibullResults.N;
                    weibullResultData.ad = weibullResults.AD;
                    weibullResultData.adStar = weibullResults.ADStar;
                    weibullResultData.p = weibullResults.P;
                    weibullResultData.r2 = weibullResults.RSquare;
                    distributionsResultDataList.Add(weibullResultData);

                    foreach (DistributionTestWeibullOutputPoint weibullResultDataPoint in weibullResults.Points)
                    {
                        resultPoints.Add(new ScatterPoint(Convert.ToDouble(weibullResultDataPoint.Value), Convert.ToDouble(weibullResultDataPoint.Z)));
                    }
                    foreach (DistributionTestWeibullOutputGuideLine weibullResultDataGuideLine in weibullResults.GuideLine)
                    {
                        centerLinePoints.Add(new DataPoint(Convert.ToDouble(weibullResultDataGuideLine.CenterValue), Convert.ToDouble(weibullResultDataGuideLine.ZReference)));
                        lowerLinePoints.Add(new DataPoint(Convert.ToDouble(weibullResultDataGuideLine.LowerValue), Convert.ToDouble(weibullResultDataGuideLine.ZReference)));
                        upperLinePoints.Add(new DataPoint(Convert.ToDouble(weibullResultDataGuideLine.UpperValue), Convert.ToDouble(weibullResultDataGuideLine.ZReference)));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the constructor continues with whatever data
                // was appended before the failure.
                log.Error(ex);
            }
            
        }
        // UI Element 초기값 설정
        private void initUIElements()
        {
            // The title combines the data column name with a fixed suffix, and the header uses the
            // indigo theme brushes.
            titleTextBlock.Text = this.inputDataName + "에 대한 분포 검정 확률도";
            titleTextBlock.Foreground = ResourceManager.IndigoTitleBrush;

            topGrid.Background = ResourceManager.IndigoBackGroundBrush;

            // 모든 border에 brush 설정하기
            foreach (Border findBorder in MainWindow.FindVisualChildren<Border>(resultGrid))
            {
                // Every Border returned under resultGrid gets the same theme border brush.
                findBorder.BorderBrush = ResourceManager.IndigoBorderBrush;
            }
        }
        // 컨테이너 상자 reset
        private void resetContainer()
        {
            // Clearing all four lists together keeps their block structure aligned for the slicing
            // in setDesignChart.
            this.resultPoints.Clear();
            this.centerLinePoints.Clear();
            this.upperLinePoints.Clear();
            this.lowerLinePoints.Clear();
        }

        // 차트 표시
        private void setDesignChart()
        {
            // 분포 개수만큼 차트 생성
            int distributionsCount = inputDistibutionsList.Count();

            try
            {
                // Chart count takes slice count of each list, with slice size List.Count /
                // distributionsCount in integer division and start count × size. Example: three
                // distributions with 30 points each give 90 points, so slice size 30, and chart 2
                // shows points 60–89. Equal-size slicing matches each distribution's data only
                // when every distribution returned the same number of points. Zero distributions
                // skip the loop, so the division never runs.
                for (int count = 0; count < distributionsCount; count++)
                {
                    // Each chart sits in its own Grid whose row, column and spans come from
                    // setGridValue before it joins contentsGrid.
                    Grid ChartGrid = new Grid();
                    // The grid slot depends on both how many charts there are and this chart's
                    // index.
                    setGridValue(ChartGrid, distributionsCount, count);

                    // 차트
                    Plot Chart = new Plot();

                    // 직선 차트 (중앙값)
                    LineSeries centerLineSeries = new LineSeries();
                    // 직선 차트 (상한)
                    LineSeries upperLineSeries = new LineSeries();
                    // 직선 차트 (하한)
                    LineSeries lowerLineSeries = new LineSeries();
                    // 포인트 차트
                    ScatterSeries ResultScatterSeries = new ScatterSeries();

                    // 차트에 데이터 바인딩
                    centerLineSeries.ItemsSource = centerLinePoints.ToList().GetRange((count * (centerLinePoints.Count / distributionsCount)),(centerLinePoints.Count / distributionsCount) );
                    // Upper and lower lines use the same slice arithmetic as the center line, so
                    // matching indexes give matching guide-line rows.
                    upperLineSeries.ItemsSource = upperLinePoints.ToList().GetRange((count * (upperLinePoints.Count / distributionsCount)), (upperLinePoints.Count / distributionsCount));
                    lowerLineSeries.ItemsSource = lowerLinePoints.ToList().GetRange((count * (lowerLinePoints.Count / distributionsCount)), (lowerLinePoints.Count / distributionsCount));
                    // GetRange throws if a slice runs past the end of the list; the catch below
                    // then stops building further charts.
                    ResultScatterSeries.ItemsSource = resultPoints.ToList().GetRange((count * (resultPoints.Count / distributionsCount)), (resultPoints.Count / distributionsCount));

                    // Grouping the three lines lets one call style them all and one loop add them.
                    IList<LineSeries> lineSeriesList = new List<LineSeries>() { centerLineSeries, upperLineSeries, lowerLineSeries };

                    // plot 설정
                    ChartManager.setIndigoPlotStyle(Chart, inputDistibutionsList.ElementAt(count));
                    // lineSeries 설정
                    ChartManager.setIndigoLineSeriesStyle(lineSeriesList);
                    // scatterSeries 설정
                    ChartManager.setIndigoScatterSeriesStyle(ResultScatterSeries);

                    // 각 시리즈 Chart에 추가
                    foreach (LineSeries lineSeriesItem in lineSeriesList)
                    {
                        // Lines are added before the scatter series, and OxyPlot draws series in
                        // order, so the data points are drawn over the guide lines.
                        Chart.Series.Add(lineSeriesItem);
                    }
                    // After the series are in place, setChartAxes adds the axis pair chosen by
                    // this chart's distribution name.
                    Chart.Series.Add(ResultScatterSeries);

                    // 차트에 x, y 축 설정
                    setChartAxes(Chart, count);

                    // 차트 그리드에 차트 붙이기
                    ChartGrid.Children.Add(Chart);
                    // 그리드에 차트 그리드 추가
                    contentsGrid.Children.Add(ChartGrid);
                }
            }
            catch (Exception ex)
            {
                // Charts added to contentsGrid before the exception stay visible; later ones are
                // not created.
                log.Error(ex);
            }
        }
        /// <summary>
        /// Builds the HTML report by filling the template from HTMLManager in three steps:
        /// descriptive statistics, all fit results, then the best-fit row and conclusion box. It
        /// also sets conclusionTextBlock and bestDistributionIndex as side effects. It needs at
        /// least one entry in distributionsResultDataList, because reading the first AD* fails on
        /// an empty list.
        /// </summary>
        public string SetChartResults()
        {
            string getHtml = string.Empty;
            // t 기술통계 부분
            // header 채우기
            IList<string> headerInfoFirst = new List<string>()
            {
                "표본 개수 (n)", "평균", "표준편차"
            };

            // resultData 채우기
            IList<string> resultDataInfoFirst = new List<string>();
            // The values are already strings, so they go into the table exactly as the engine
            // supplied them.
            resultDataInfoFirst.Add(this.resultData.n.ToString());
            resultDataInfoFirst.Add(this.resultData.mean.ToString());
            resultDataInfoFirst.Add(this.resultData.stDev.ToString());
            
            // The first table has a header row of three names and a single row of values, with no
            // row-header cell.
            StringBuilder resultTableFisrt = HTMLManager.CreateUnincludeThTableHTML(headerInfoFirst, resultDataInfoFirst, "기술 통계"); 

            // Everything after this point edits the template text returned here.
            getHtml = HTMLManager.GetHtmlForResultTable(); 

            // 분포 검정 title
            string titleString = inputDataName + "열에 대한 분포 검정표";
            // The title marker is replaced with the column-specific heading.
            getHtml = Regex.Replace(getHtml, @"@{title}", titleString);

            // Regex.Replace swaps every occurrence of the placeholder, and the later steps insert
            // content only if a placeholder is still present in the text after this replacement.
            getHtml = Regex.Replace(getHtml, @"<div id=""next""></div>", resultTableFisrt.ToString());


            // t 적합 검정 부분 
            // header 채우기
            IList<string> headerInfoSecond = new List<string>()
            {
                "분포", "AD 값", "AD* 값", "유의 확률(p-값)", "R²"
            };

            // resultData 채우기
            IList<string> resultDataInfoSecond = new List<string>();
            // Flat list with four values per distribution (AD, AD*, p, R²); the values for row i
            // are items 4i to 4i+3, while resultDataInfoSecond holds the matching row headers.
            IList<string> resultDataInfo = new List<string>();

            // Name i is paired with fit entry i, so the list of entries must be at least as long
            // as the list of names.
            for (int i = 0; i < inputDistibutionsList.Count; i++)
            {
                resultDataInfoSecond.Add(inputDistibutionsList.ElementAt(i).ToString());
                resultDataInfo.Add(distributionsResultDataList.ElementAt(i).ad.ToString());
                resultDataInfo.Add(distributionsResultDataList.ElementAt(i).adStar.ToString());
                resultDataInfo.Add(distributionsResultDataList.ElementAt(i).p.ToString());
                resultDataInfo.Add(distributionsResultDataList.ElementAt(i).r2.ToString());
            }

            // Unlike the first table, this one has a row-header column holding each distribution
            // name.
            StringBuilder resultTableSecond = HTMLManager.CreateIncludeThTableHTML(headerInfoSecond, resultDataInfoSecond, resultDataInfo, "적합 검정");
            getHtml = Regex.Replace(getHtml, @"<div id=""next""></div>", resultTableSecond.ToString());

            // 결과 검색
            double minAD_Star = Convert.ToDouble(distributionsResultDataList.ElementAt(0).adStar);
            for (int i = 1; i < inputDistibutionsList.Count; i++)
            {
                if (Convert.ToDouble(distributionsResultDataList.ElementAt(i).adStar) < minAD_Star)
                {
                    // Only a strictly smaller value moves the choice, so on a tie the earlier
                    // entry wins.
                    bestDistributionIndex = i;
                    minAD_Star = Convert.ToDouble(distributionsResultDataList.ElementAt(i).adStar);
                }
            }

            IList<string> headerInfoResult = new List<string>()
            {
                "분포", "AD 값", "AD* 값", "유의 확률(p-값)", "결정계수(R²)"
            };

            // resultData 채우기
            IList<string> resultDataInfoResult = new List<string>();
            IList<string> resultDataValueInfo = new List<string>();
            // The best-fit table holds one row: the chosen name plus its AD, AD*, p and R².
            resultDataInfoResult.Add(inputDistibutionsList.ElementAt(bestDistributionIndex).ToString());
            resultDataValueInfo.Add(this.distributionsResultDataList.ElementAt(bestDistributionIndex).ad.ToString());
            resultDataValueInfo.Add(this.distributionsResultDataList.ElementAt(bestDistributionIndex).adStar.ToString());
            resultDataValueInfo.Add(this.distributionsResultDataList.ElementAt(bestDistributionIndex).p.ToString());
            resultDataValueInfo.Add(this.distributionsResultDataList.ElementAt(bestDistributionIndex).r2.ToString());

            // The same sentence appears both in the window and in the HTML result box, with line
            // breaks around the AD* value.
            string expression = this.inputDataName + "열의 가장 적합한 분포는 " + Environment.NewLine +
                " AD* = " + distributionsResultDataList.ElementAt(bestDistributionIndex).adStar + Environment.NewLine +
                "로 "+ inputDistibutionsList.ElementAt(bestDistributionIndex).ToString() + " 입니다.";
            // Sets the UI text, so this method must run on the UI thread.
            conclusionTextBlock.Text = expression;


            // Uses the header variant with the full label for R², unlike the second table.
            StringBuilder resultTableResult = HTMLManager.CreateIncludeThTableHTML(headerInfoResult, resultDataInfoResult, resultDataValueInfo, "최적 분포");
            getHtml = Regex.Replace(getHtml, @"<div id=""next""></div>", resultTableResult.ToString());

            // 결과 box
            string resultBox = HTMLManager.CreateResultsTableHTML(expression);
            // The conclusion box is the last insertion into the template.
            getHtml = Regex.Replace(getHtml, @"<div id=""next""></div>", resultBox);

            // Returns the fully replaced HTML string; nothing is written to htmlName here.
            return getHtml;
        }
        // 결과 표시
        private void setResultBox()
        {
            // For each requested distribution, five TextBlocks are stacked in order: the name,
            // then AD, AD*, p-value and R², with entry i read alongside name i.
            int distributionsCount = inputDistibutionsList.Count();
            try
            {
                for (int i = 0; i < distributionsCount; i++)
                {
                    // The name line is one point larger than the value lines and has top and
                    // bottom margins that separate one distribution's group from the next.
                    resultDataStackPanel.Children.Add(
                            new TextBlock()
                            {
                                Text = inputDistibutionsList.ElementAt(i),
                                TextWrapping = TextWrapping.Wrap,
                                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                                Foreground = ResourceManager.IndigoTitleBrush,
                                FontFamily = new System.Windows.Media.FontFamily("Arial"),
                                FontSize = 13,
                                Margin = new Thickness(10, 5, 10, 5)
                            }
                        );
                    // Concatenating a null string field yields just the label, so a missing value
                    // shows as an empty result instead of throwing.
                    resultDataStackPanel.Children.Add(
                            new TextBlock()
                            {
                                Text = "AD = " + distributionsResultDataList.ElementAt(i).ad,
                                TextWrapping = TextWrapping.Wrap,
                                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                                Foreground = ResourceManager.IndigoTitleBrush,
                                FontFamily = new System.Windows.Media.FontFamily("Arial"),
                                FontSize = 12,
                                Margin = new Thickness(10, 0, 10, 0)
                            }
                        );
                    resultDataStackPanel.Children.Add(
                        new TextBlock()
                        {
                            Text = "AD* = " + distributionsResultDataList.ElementAt(i).adStar,
                            TextWrapping = TextWrapping.Wrap,
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                            Foreground = ResourceManager.IndigoTitleBrush,
                            FontFamily = new System.Windows.Media.FontFamily("Arial"),
                            FontSize = 12,
                            Margin = new Thickness(10, 0, 10, 0)
                        }
                    );
                    resultDataStackPanel.Children.Add(
                        new TextBlock()
                        {
                            Text = "유의 확률(p-값) = " + distributionsResultDataList.ElementAt(i).p,
                            TextWrapping = TextWrapping.Wrap,
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                            Foreground = ResourceManager.IndigoTitleBrush,
                            FontFamily = new System.Windows.Media.FontFamily("Arial"),
                            FontSize = 12,
                            Margin = new Thickness(10, 0, 10, 0)
                        }
                    );
                    // Only the last line of each group gets a bottom margin of 5, which closes the
                    // group visually.
                    resultDataStackPanel.Children.Add(
                        new TextBlock()
                        {
                            Text = "결정계수(R²) = " + distributionsResultDataList.ElementAt(i).r2,
                            TextWrapping = TextWrapping.Wrap,
                            HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                            Foreground = ResourceManager.IndigoTitleBrush,
                            FontFamily = new System.Windows.Media.FontFamily("Arial"),
                            FontSize = 12,
                            Margin = new Thickness(10, 0, 10, 5)
                        }
                    );
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        // 분포 개수에 따른 차트 그리드 크기 설정
        private void setGridValue(Grid ChartGrid, int distributionsCount, int count)
        {
            // Places up to four charts in rows 2–3 and columns 0–1 of the parent grid; counts
            // above four or zero match no case and leave the grid at its default row and column.
            switch (distributionsCount)
            {
                case 1:
                    // A single chart spans both rows and both columns.
                    ChartGrid.SetValue(Grid.RowProperty, 2);
                    ChartGrid.SetValue(Grid.RowSpanProperty, 2);
                    ChartGrid.SetValue(Grid.ColumnSpanProperty, 2);
                    break;
                // Two charts sit side by side, each spanning both rows; chart 0 keeps the default
                // column 0.
                case 2:
                    switch (count)
                    {
                        case 0:
                            ChartGrid.SetValue(Grid.RowProperty, 2);
                            ChartGrid.SetValue(Grid.RowSpanProperty, 2);
                            break;
                        case 1:
                            ChartGrid.SetValue(Grid.RowProperty, 2);
                            ChartGrid.SetValue(Grid.ColumnProperty, 1);
                            ChartGrid.SetValue(Grid.RowSpanProperty, 2);
                            break;
                        default:
                            break;
                    }
                    break;
                // Three charts: two in row 2 and the third in row 3, column 0, so one cell stays
                // empty.
                case 3:
                    switch (count)
                    {
                        case 0:
                            ChartGrid.SetValue(Grid.RowProperty, 2);
                            break;
                        case 1:
                            ChartGrid.SetValue(Grid.RowProperty, 2);
                            ChartGrid.SetValue(Grid.ColumnProperty, 1);
                            break;
                        case 2:
                            ChartGrid.SetValue(Grid.RowProperty, 3);
                            break;
                        default:
                            break;
                    }
                    break;
                // Four charts fill a 2×2 layout in reading order: row 2 then row 3, column 0 then
                // 1.
                case 4:
                    switch (count)
                    {
                        case 0:
                            ChartGrid.SetValue(Grid.RowProperty, 2);
                            break;
                        case 1:
                            ChartGrid.SetValue(Grid.RowProperty, 2);
                            ChartGrid.SetValue(Grid.ColumnProperty, 1);
                            break;
                        case 2:
                            ChartGrid.SetValue(Grid.RowProperty, 3);
                            break;
                        case 3:
                            ChartGrid.SetValue(Grid.RowProperty, 3);
                            ChartGrid.SetValue(Grid.ColumnProperty, 1);
                            break;
                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
        }
        
        // 분포 종류에 따른 축 설정
        private void setChartAxes(Plot Chart, int count)
        {
            // Picks the axis pair by the exact distribution name; any other name adds no axes to
            // the chart.
            switch (inputDistibutionsList.ElementAt(count))
            {
                case "Normal":
                    // Normal uses a custom left axis and is the only case whose left axis has
                    // crossing tick marks.
                    Chart.Axes.Add(new DistributionTestingNormalLeftLinearAxis
                    {
                        Position = AxisPosition.Left,
                        Title = string.Empty,
                        TextColor = ResourceManager.IndigoTextColor,
                        TitleColor = ResourceManager.IndigoSubTitleColor,
                        TitleFontSize = 14,
                        TitleFont = "Calibri",
                        TicklineColor = ResourceManager.IndigoSubGridColor,
                        TickStyle = TickStyle.Crossing,
                        MinorTickSize = 0,
                        AxisTitleDistance = 20,
                        MajorGridlineColor = Colors.Transparent,
                        MajorGridlineStyle = LineStyle.Solid
                    }); ;
                    // Normal is the only distribution with a linear bottom axis; the other three
                    // use a base-10 logarithmic one.
                    Chart.Axes.Add(new LinearAxis
                    {
                        Position = AxisPosition.Bottom,
                        Title = string.Empty,
                        TextColor = ResourceManager.IndigoTextColor,
                        TitleColor = ResourceManager.IndigoSubTitleColor,
                        TitleFontSize = 14,
                        TitleFont = "Calibri",
                        TicklineColor = ResourceManager.IndigoSubGridColor,
                        TickStyle = TickStyle.None,
                        MinorTickSize = 0,
                        AxisTitleDistance = 20,
                        MajorGridlineColor = Colors.Transparent,
                        MajorGridlineStyle = LineStyle.Solid
                    });
                    break;
                case "Lognormal":
                    // Lognormal reuses the Normal left-axis type but with no tick marks.
                    Chart.Axes.Add(new DistributionTestingNormalLeftLinearAxis
                    {
                        Position = AxisPosition.Left,
                        Title = string.Empty,
                        TextColor = ResourceManager.IndigoTextColor,
                        TitleColor = ResourceManager.IndigoSubTitleColor,
                        TitleFontSize = 14,
                        TitleFont = "Calibri",
                        TicklineColor = ResourceManager.IndigoSubGridColor,
                        TickStyle = TickStyle.None,
                        MinorTickSize = 0,
                        AxisTitleDistance = 20,
                        MajorGridlineColor = Colors.Transparent,
                        MajorGridlineStyle = LineStyle.Solid
                    });;
                    // A base-10 logarithmic axis on the data values, labeled in plain notation
                    // instead of superscript exponent format.
                    Chart.Axes.Add(new LogarithmicAxis
                    {
                        Position = AxisPosition.Bottom,
                        Title = string.Empty,
                        TextColor = ResourceManager.IndigoTextColor,
                        TitleColor = ResourceManager.IndigoSubTitleColor,
                        TitleFontSize = 14,
                        TitleFont = "Calibri",
                        TicklineColor = ResourceManager.IndigoSubGridColor,
                        TickStyle = TickStyle.None,
                        MinorTickSize = 0,
                        AxisTitleDistance = 20,
                        MajorGridlineColor = Colors.Transparent,
                        MajorGridlineStyle = LineStyle.Solid,
                        UseSuperExponentialFormat = false,
                        Base = 10
                    });
                    break;
                case "Weibull":
                    // Weibull has its own custom left-axis type.
                    Chart.Axes.Add(new DistributionTestingWeibullLeftLinearAxis
                    {
                        Position = AxisPosition.Left,
                        Title = string.Empty,
                        TextColor = ResourceManager.IndigoTextColor,
                        TitleColor = ResourceManager.IndigoSubTitleColor,
                        TitleFontSize = 14,
                        TitleFont = "Calibri",
                        TicklineColor = ResourceManager.IndigoSubGridColor,
                        TickStyle = TickStyle.None,
                        MinorTickSize = 0,
                        AxisTitleDistance = 20,
                        MajorGridlineColor = Colors.Transparent,
                        MajorGridlineStyle = LineStyle.Solid
                    });
                    // Same base-10 logarithmic bottom axis as Lognormal.
                    Chart.Axes.Add(new LogarithmicAxis
                    {
                        Position = AxisPosition.Bottom,
                        Title = string.Empty, 
                        TextColor = ResourceManager.IndigoTextColor,
                        TitleColor = ResourceManager.IndigoSubTitleColor,
                        TitleFontSize = 14,
                        TitleFont = "Calibri",
                        TicklineColor = ResourceManager.IndigoSubGridColor,
                        TickStyle = TickStyle.None,
                        MinorTickSize = 0,
                        AxisTitleDistance = 20,
                        MajorGridlineColor = Colors.Transparent,
                        MajorGridlineStyle = LineStyle.Solid,
                        UseSuperExponentialFormat = false, 
                        Base = 10
                    });; ;
                    break;
                case "Exponential":
                    // Exponential is the only case whose left axis is a custom logarithmic type,
                    // also base 10 with plain notation.
                    Chart.Axes.Add(new DistributionTestingExponentialLeftLogarithmicAxis
                    {
                        Position = AxisPosition.Left,
                        Title = string.Empty,
                        TextColor = ResourceManager.IndigoTextColor,
                        TitleColor = ResourceManager.IndigoSubTitleColor,
                        TitleFontSize = 14,
                        TitleFont = "Calibri",
                        TicklineColor = ResourceManager.IndigoSubGridColor,
                        TickStyle = TickStyle.None,
                        MinorTickSize = 0,
                        AxisTitleDistance = 20,
                        MajorGridlineColor = Colors.Transparent,
                        MajorGridlineStyle = LineStyle.Solid,
                        UseSuperExponentialFormat = false,
                        Base = 10
                    });
                    // Same base-10 logarithmic bottom axis as the Lognormal and Weibull cases.
                    Chart.Axes.Add(new LogarithmicAxis
                    {
                        Position = AxisPosition.Bottom,
                        Title = string.Empty,
                        TextColor = ResourceManager.IndigoTextColor,
                        TitleColor = ResourceManager.IndigoSubTitleColor,
                        TitleFontSize = 14,
                        TitleFont = "Calibri",
                        TicklineColor = ResourceManager.IndigoSubGridColor,
                        TickStyle = TickStyle.None,
                        MinorTickSize = 0,
                        AxisTitleDistance = 20,
                        MajorGridlineColor = Colors.Transparent,
                        MajorGridlineStyle = LineStyle.Solid,
                        UseSuperExponentialFormat = false,
                        Base = 10
                    });;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Descriptive statistics stored as strings; SetChartResults writes them into the first
        /// HTML table without reformatting.
        /// </summary>
        public class ResultData
        {
            public string mean;
            public string stDev;
            public string n;
        }

        public class DistributionsResultData
        {
            public string ad;
            public string adStar;
            public string p;
            public string r2;
        }

    }
}
