using CommonQILibrary;
using CommonQILibrary.Models;
using NLog;
using OxyPlot;
using OxyPlot.Wpf;
using QIEngineWrapper.Models;
using static QI4A.SheetManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ScatterPoint = OxyPlot.Series.ScatterPoint;

namespace QI4A
{
    public partial class GraphSummaryChartWindow : UserControl
    {
        /// <summary>
        /// Shared by all instances; used here only to report a failure to build histogram bars.
        /// </summary>
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Bin settings passed on to both chart-style helpers so the histogram and the quartile
        /// chart share the same x range.
        /// </summary>
        public HistoBin histoBin { get; set; }

        private GraphSummary options { get; set; }

        /// <summary>
        /// Filled by setPlotDesign and then bound as the histogram series source; its min and max
        /// X/Y set both charts' bounds.
        /// </summary>
        public IList<QdaDataPoint> dataLinearBarPoints { get; set; } = new List<QdaDataPoint>() { };

        /// <summary>
        /// Single() throws unless exactly one MainWindow is open when this control is created.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        public ColumnItemForList columnItem { get; set; } = new ColumnItemForList();

        public ColumnItemForList yColumnItem { get; set; } = new ColumnItemForList();

        public GraphSummaryChartWindow(GraphSummaryChartParams graphSummaryChartParam)
        {
            InitializeComponent();

            // Binds the XAML to this control's own properties.
            this.DataContext = this;

            histoBin = graphSummaryChartParam.HistoBin;
            columnItem = graphSummaryChartParam.ColumnItem;

            options = graphSummaryChartParam.Options;

            // Must run after options and columnItem are assigned, because the title falls back to
            // the characteristic name built from them.
            setUIelement();
            setTextBlockValues(graphSummaryChartParam.DistributionTestNormalOutput, graphSummaryChartParam.BasicStatisticsOutput);
            // Initializes the histogram plot before setPlotDesign applies the series and axis
            // styling.
            ChartManager.initPlot(chartPlot, true);

            setPlotDesign(graphSummaryChartParam.DataList, graphSummaryChartParam.BasicStatisticsOutput);
            setConclusion(graphSummaryChartParam.DistributionTestNormalOutput, graphSummaryChartParam.BasicStatisticsOutput);

        }

        /// <summary>
        /// Sets the title and recolors every TextBlock in the results and conclusion panels and
        /// every Border under topGrid with the shared indigo brushes.
        /// </summary>
        private void setUIelement()
        {
            var subTitleBrush = ResourceManager.IndigoSubTitleBrush;

            // An empty title option produces the characteristic name followed by a fixed suffix;
            // otherwise the user's title is used as is.
            if (String.IsNullOrEmpty(options.TitleText.Value))
            {
                titleTextBlock.Text = getCharacteristicItem() + "에 대한 그래프 요약";
            }
            else
            {
                titleTextBlock.Text = options.TitleText.Value ?? "";
            }

            titleTextBlock.Foreground = ResourceManager.IndigoTitleBrush;

            var resultTextBlockList = MainWindow.FindVisualChildren<TextBlock>(resultsStackPanel);
            foreach (var textBlock in resultTextBlockList)
            {
                textBlock.Foreground = subTitleBrush;
            }

            var conclusionTextBlockList = MainWindow.FindVisualChildren<TextBlock>(conclusionDataStackPanel);
            foreach (var textBlock in conclusionTextBlockList)
            {
                textBlock.Foreground = subTitleBrush;
            }

            var borderList = MainWindow.FindVisualChildren<Border>(topGrid);
            foreach (var border in borderList)
            {
                border.BorderBrush = ResourceManager.IndigoBorderBrush;
            }
        }

        /// <summary>
        /// Copies the statistic strings into their text blocks without any formatting; the three
        /// caption blocks take the confidence level as a percentage.
        /// </summary>
        private void setTextBlockValues(DistributionTestNormalOutputContents distributionTestNormalOutput, BasicStatisticsOutputContents basicStatisticsOutput)
        {
            adTextBlock.Text = distributionTestNormalOutput.AD;
            adStarTextBlock.Text = distributionTestNormalOutput.ADStar;
            pValueTextBlock.Text = distributionTestNormalOutput.P;

            meanTextBlock.Text = basicStatisticsOutput.Mean;
            sampleStDevTextBlock.Text = basicStatisticsOutput.StandardDeviation;
            sampleVarianceTextBlock.Text = basicStatisticsOutput.Variance;
            skewnessTextBlock.Text = basicStatisticsOutput.Skewness;
            kurtosisTextBlock.Text = basicStatisticsOutput.Kurtosis;
            nTextBlock.Text = basicStatisticsOutput.TotalCount;
            minimumTextBlock.Text = basicStatisticsOutput.MinimumValue;
            Quartile1TextBlock.Text = basicStatisticsOutput.Q1;
            medianTextBlock.Text = basicStatisticsOutput.Q2;
            Quartile3TextBlock.Text = basicStatisticsOutput.Q3;
            maximumTextBlock.Text = basicStatisticsOutput.MaximumValue;

            textBlock15.Text = "평균에 대한 " + getConfidenceIntervalPercent() + " 신뢰구간";
            textBlock16.Text = "중앙값에 대한 " + getConfidenceIntervalPercent() + " 신뢰구간";
            textBlock17.Text = "표준편차에 대한 " + getConfidenceIntervalPercent() + " 신뢰구간";

            confidenceIntervalForMeanLowerTextBlock.Text = basicStatisticsOutput.MeanLower;
            confidenceIntervalForMeanUpperTextBlock.Text = basicStatisticsOutput.MeanUpper;

            confidenceIntervalForMedianLowerTextBlock.Text = basicStatisticsOutput.MedianLower;
            confidenceIntervalForMedianUpperTextBlock.Text = basicStatisticsOutput.MedianUpper;

            confidenceIntervalForStdevLowerTextBlock.Text = basicStatisticsOutput.StandardDeviationLower;
            confidenceIntervalForStdevUpperTextBlock.Text = basicStatisticsOutput.StandardDeviationUpper;
        }

        /// <summary>
        /// Converts the raw data strings into bar points, then derives one shared bounding box for
        /// the histogram and the quartile chart.
        /// </summary>
        private void setPlotDesign(IList<string> dataList, BasicStatisticsOutputContents basicStatisticsOutput)
        {
            dataLinearBarPoints = ChartManager.GetDataLinearBarPoints(dataList);

            // With no bar points both charts stay unstyled and empty, because Min and Max would
            // throw on an empty sequence.
            if (dataLinearBarPoints.Count == 0)
            {
                log.Error("바 데이터를 가져오지 못했습니다.");
                return;
            }

            var xMin = dataLinearBarPoints.Select(x => x.X).Min();
            var xMax = dataLinearBarPoints.Select(x => x.X).Max();
            var yMin = dataLinearBarPoints.Select(x => x.Y).Min();
            var yMax = dataLinearBarPoints.Select(x => x.Y).Max();

            // For example, bars at X 2 to 8 with heights 1 to 5 give a box of (2, 8, 1, 5).
            ChartXY chartXY = new ChartXY(xMin, xMax, yMin, yMax);

            setHistogramPlot(chartXY);
            setConfidenceIntervalPlot(dataList, basicStatisticsOutput, chartXY);
        }

        private void setHistogramPlot(ChartXY xy)
        {
            // 히스토그램 설정
            dataLinearBarSeries.ItemsSource = dataLinearBarPoints;
            // Styling is applied after ItemsSource is set; the axis and plot titles are then
            // cleared so the helper's titles do not show.
            ChartManager.setHistogramStyle(chartPlot, dataLinearBarSeries, leftLinearAxis, bottomLinearAxis, histoBin, xy, "COLUMN CHART");
            bottomLinearAxis.Title = String.Empty;
            leftLinearAxis.Title = String.Empty;
            chartPlot.Title = String.Empty; // null 대신 Empty. 뷰포트 사이즈 변경 시 중앙정렬 문제
            chartPlot.Subtitle = String.Empty; // null 대신 Empty. 뷰포트 사이즈 변경 시 중앙정렬 문제
        }

        /// <summary>
        /// Draws a single row at y = 1: a segment from Q1 to Q3, markers for the mean and median,
        /// and four labeled point annotations at the same positions.
        /// </summary>
        private void setConfidenceIntervalPlot(IList<string> dataList, BasicStatisticsOutputContents basicStatisticsOutput, ChartXY xy)
        {
            List<ScatterPoint> scatterPointsForMean = new List<ScatterPoint>();
            List<ScatterPoint> scatterPointsForMedian = new List<ScatterPoint>();
            ScatterSeries meanScatter = new ScatterSeries();
            ScatterSeries medianScatter = new ScatterSeries();
            LineSeries meanCILine = new LineSeries();
            List<DataPoint> meanCILinePoints = new List<DataPoint>();

            CategoryAxis categoryAxis1 = new CategoryAxis();
            LinearAxis valueAxis1 = new LinearAxis();

            List<double> values = new List<double>();

            // Data strings that do not parse as double are skipped.
            foreach (string dataString in dataList)
            {
                double value;
                if (double.TryParse(dataString, out value))
                {
                    values.Add(value);
                }
            }

            scatterPointsForMedian.Add(new ScatterPoint(Convert.ToDouble(basicStatisticsOutput.Q2), 1));
            scatterPointsForMean.Add(new ScatterPoint(Convert.ToDouble(basicStatisticsOutput.Mean), 1));
            meanScatter.ItemsSource = scatterPointsForMean;
            medianScatter.ItemsSource = scatterPointsForMedian;

            // The line series connects Q1 to Q3, so its tracker shows the quartile box span rather
            // than a confidence interval.
            meanCILinePoints.Add(new DataPoint(Convert.ToDouble(basicStatisticsOutput.Q1), 1));
            meanCILinePoints.Add(new DataPoint(Convert.ToDouble(basicStatisticsOutput.Q3), 1));
            meanCILine.ItemsSource = meanCILinePoints;

            List<LineSeries> lineSeriesList = new List<LineSeries>();

            lineSeriesList.Add(meanCILine);

            // Category 레이블 설정
            categoryAxis1.Labels.Clear();

            // The helper styles the series and axes before they are added to the plot below.
            ChartManager.setConfidenceIntervalGraphStyle(confidenceIntervalsPlot, meanScatter, medianScatter, lineSeriesList, categoryAxis1, valueAxis1, histoBin, xy);
            categoryAxis1.Title = String.Empty;

            // LineSeries 추가
            foreach (var line in lineSeriesList)
            {
                confidenceIntervalsPlot.Series.Add(line);
            }

            // ScatterSeries 추가
            confidenceIntervalsPlot.Series.Add(meanScatter);
            confidenceIntervalsPlot.Series.Add(medianScatter);

            // Axis 추가
            confidenceIntervalsPlot.Axes.Add(categoryAxis1);
            confidenceIntervalsPlot.Axes.Add(valueAxis1);

            // Hovering the segment shows all four statistics as their original strings, not the
            // parsed values.
            meanCILine.TrackerFormatString =
                @"Mean : " + basicStatisticsOutput.Mean + Environment.NewLine +
                @"Q1 : " + basicStatisticsOutput.Q1 + Environment.NewLine +
                @"Median : " + basicStatisticsOutput.Q2 + Environment.NewLine +
                @"Q3 : " + basicStatisticsOutput.Q3;

            List<PointAnnotation> annotationList = new List<PointAnnotation>();
            annotationList.Add(new PointAnnotation { Text = "평균", TextColor = ResourceManager.ParetoPlotDataColor3, X = Convert.ToDouble(basicStatisticsOutput.Mean), Y = 1 });
            annotationList.Add(new PointAnnotation { Text = "Q1", TextColor = ResourceManager.IndigoSubTitleColor, X = Convert.ToDouble(basicStatisticsOutput.Q1), Y = 1 });
            // Only the median label is bottom-aligned, which keeps it from overlapping the mean
            // label when the two are close.
            annotationList.Add(new PointAnnotation { Text = "중간값", TextColor = ResourceManager.ParetoPlotDataColor5, X = Convert.ToDouble(basicStatisticsOutput.Q2), Y = 1, TextVerticalAlignment = System.Windows.VerticalAlignment.Bottom });

            annotationList.Add(new PointAnnotation { Text = "Q3", TextColor = ResourceManager.IndigoSubTitleColor, X = Convert.ToDouble(basicStatisticsOutput.Q3), Y = 1 });

            // Each annotation gets a small transparent marker, so only its text is visible.
            foreach (var pointAnnotation in annotationList)
            {
                pointAnnotation.Size = 3;
                pointAnnotation.Fill = Colors.Transparent;

                confidenceIntervalsPlot.Annotations.Add(pointAnnotation);
            }
        }

        /// <summary>
        /// Turns the fractional confidence option into a percentage string, e.g. "0.95" becomes
        /// "95%".
        /// </summary>
        private string getConfidenceIntervalPercent()
        {
            return string.Format("{0}%", Convert.ToDouble(options.ConfidenceLevel.Value) * 100);
        }

        /// <summary>
        /// Builds a one-sentence conclusion from the characteristic name, the p-value, the mean and
        /// the sample standard deviation.
        /// </summary>
        private void setConclusion(DistributionTestNormalOutputContents distributionTestNormalOutput, BasicStatisticsOutputContents basicStatisticsOutput)
        {
            string strConclusion = null;

            strConclusion += getCharacteristicItem() + "은(는) 유의 확률(P)값=" + distributionTestNormalOutput.P + "로 정규분포에 ";
            // The normality decision uses a fixed 0.05 threshold: P = 0.12 gives the "follows
            // normal" wording, while P = 0.03 gives the wording that calls for a Box-Cox
            // transform.
            strConclusion += Convert.ToDouble(distributionTestNormalOutput.P) >= 0.05 ? "따르며, " : "따르지 않아 Box-cox 변환이 필요하며, ";
            strConclusion += "평균은 " + basicStatisticsOutput.Mean + ",  표본 표준편차는 " + basicStatisticsOutput.StandardDeviation + "이다.";

            conclusionTextBlock.Text = strConclusion;
        }

        /// <summary>
        /// Resolves the characteristic name: the option value wins, then the column's data text,
        /// and the column name is used only when both are empty.
        /// </summary>
        private string getCharacteristicItem()
        {
            string retVal;
            if (String.IsNullOrEmpty(options.CharacteristicItem.Value))
            {
                retVal = String.IsNullOrEmpty(columnItem.columnData) ? columnItem.columnName : columnItem.columnData;
            }
            else
            {
                retVal = options.CharacteristicItem.Value;
            }

            return retVal;
        }
    }
}
