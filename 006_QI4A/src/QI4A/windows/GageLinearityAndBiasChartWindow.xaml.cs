/*
 * Draws a gage linearity-and-bias chart inside a user control. The constructor stores the option
 * settings and colors the title area. setChartDesign then turns the string reference and
 * measurement values into bias points, adds the mean-bias markers, and draws the regression line
 * with its upper and lower confidence bounds from results.GuideLine. The axis ranges come from the
 * combined extents of the data points and the three lines, and the heading names the measured
 * column. The options must be stored before setChartDesign runs, because the confidence-interval
 * series title reads them.
 */
using NLog;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Wpf;
using QIEngineWrapper.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonQILibrary.Models;
using LineSeries = OxyPlot.Wpf.LineSeries;
using ScatterSeries = OxyPlot.Wpf.ScatterSeries;

namespace QI4A
{
    /// <summary>
    /// GageLinearityAndBiasChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GageLinearityAndBiasChartWindow : UserControl
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Single() throws unless exactly one MainWindow is open when this control is constructed.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// 선형성 및 편의 옵션
        /// </summary>
        private GageLinearityAndBias configOptionsElement { get; set; }

        /// <summary>
        /// 선형성 및 편의 Chart
        /// </summary>
        /// <param name="gageLinearityAndBiasChartParams">선형성 및 편의 차트 파라미터</param>
        public GageLinearityAndBiasChartWindow(GageLinearityAndBiasChartParams gageLinearityAndBiasChartParams)
        {
            // 윈도우 초기화
            InitializeComponent();
            // DataContext 설정
            this.DataContext = this;
            // 옵션
            configOptionsElement = gageLinearityAndBiasChartParams.ConfigOptionsElement;
            // UI 요소 초기화
            initUIElements(gageLinearityAndBiasChartParams.Results);
            // 차트 생성
            setChartDesign(gageLinearityAndBiasChartParams.Results,
                           gageLinearityAndBiasChartParams.ReferencValuesData,
                           gageLinearityAndBiasChartParams.MeasurementData,
                           gageLinearityAndBiasChartParams.CoulmnName);
        }

        private void initUIElements(GageVariationLinearityOutputContents results)
        {
            titleTextBlock.Foreground = ResourceManager.IndigoTitleBrush;
            titleGrid.Background = ResourceManager.IndigoBackGroundBrush;
        }

        /// <summary>
        /// This appends series and axes to normalityPlot without clearing it first, so the single
        /// call from the constructor yields one set of series and axes.
        /// </summary>
        private void setChartDesign(GageVariationLinearityOutputContents results,
                                    IList<string> referencValuesData,
                                    IList<string> measurementData,
                                    string coulmnName)
        {

            var InputField = new List<ScatterPoint>(); //input values
            var mean = new List<ScatterPoint>();  // 평균 치우침

            var regressionData = new List<DataPoint>(); // 회귀

            var upper = new List<DataPoint>(); // confidence interval upper
            var down = new List<DataPoint>(); // confidence interval down


            // 기준값과 치우침(측정값 - 기준값)을 채움
            for (int inputValueCnt = 0; inputValueCnt < referencValuesData.Count(); inputValueCnt++)
            {
                InputField.Add(new ScatterPoint(Convert.ToDouble(referencValuesData[inputValueCnt]), Convert.ToDouble(measurementData[inputValueCnt]) - Convert.ToDouble(referencValuesData[inputValueCnt])));
            }

            // The loop stops one short of the end, so the last GageBias row gets no mean-bias
            // marker.
            for (int meanValueCnt = 0; meanValueCnt < results.GageBias.Count() - 1; meanValueCnt++)
            {
                mean.Add(new ScatterPoint(Convert.ToDouble(results.GageBias[meanValueCnt].Reference), Convert.ToDouble(results.GageBias[meanValueCnt].Bias)));
            }

            foreach (var row in results.GuideLine)
            {
                regressionData.Add(new DataPoint(Convert.ToDouble(row.X), Convert.ToDouble(row.Y)));
            }

            foreach (var row in results.GuideLine)
            {
                upper.Add(new DataPoint(Convert.ToDouble(row.X), Convert.ToDouble(row.CIUpper)));
            }

            foreach (var row in results.GuideLine)
            {
                down.Add(new DataPoint(Convert.ToDouble(row.X), Convert.ToDouble(row.CILower)));
            }

            // normalityPlot is the plot element declared in the XAML, and the series and axes
            // built below are attached to it.
            var plt = normalityPlot;

            // 첫 번째 산점도 (input values)
            var scatterSeries1 = new ScatterSeries { ItemsSource = InputField };

            // 두 번째 산점도 (평균 치우침)
            var scatterSeries2 = new ScatterSeries { ItemsSource = mean };

            // 첫 번째 선
            var lineSeries1 = new LineSeries { ItemsSource = regressionData };

            // 두 번째 선
            var lineSeries2 = new LineSeries { ItemsSource = upper };

            // 세 번째 선
            var lineSeries3 = new LineSeries { ItemsSource = down };

            LinearAxis xAxis = new LinearAxis();
            LinearAxis yAxis = new LinearAxis();

            scatterSeries1.Title = "데이터";
            scatterSeries2.Title = "평균 치우침";

            lineSeries1.Title = "회귀";
            // The confidence level is a fraction, so 0.95 gives "95% 신뢰구간". Only the upper bound
            // gets a legend title.
            lineSeries2.Title = $"{Convert.ToDouble(configOptionsElement.ConfidenceLevel.Value) * 100}% 신뢰구간";

            List<LineSeries> line = new List<LineSeries>();
            line.Add(lineSeries1);
            line.Add(lineSeries2);
            line.Add(lineSeries3);

            List<IList<DataPoint>> yList = new List<IList<DataPoint>>();
            yList.Add(regressionData);
            yList.Add(upper);
            yList.Add(down);

            // The bounds cover the raw data and all three guide lines but not the mean-bias
            // points. Min and Max throw if InputField or results.GuideLine is empty.
            var xMin = Math.Min(InputField.Min(x => x.X), yList.Select(x => x.Min(z => z.X)).Min());
            var xMax = Math.Max(InputField.Max(x => x.X), yList.Select(x => x.Max(z => z.X)).Max());

            var yMin = Math.Min(InputField.Min(x => x.Y), yList.Select(x => x.Min(z => z.Y)).Min());
            var yMax = Math.Max(InputField.Max(x => x.Y), yList.Select(x => x.Max(z => z.Y)).Max());

            // The computed extents go to the shared styling helper together with the axes and the
            // line series.
            var chartXY = new ChartXY(xMin, xMax, yMin, yMax);

            ChartManager.setIndigoScatterAndLineStyle(plt, scatterSeries1, line, xAxis, yAxis, chartXY, false, string.Empty);

            scatterSeries1.MarkerFill = ResourceManager.IndigoDataColor;
            // In OxyPlot's scatter tracker, {1} and {3} are the axis titles and {2} and {4} the X
            // and Y values, with Y shown to at most four decimals.
            scatterSeries1.TrackerFormatString = "{1} : {2}" + Environment.NewLine + "{3} : {4:0.####}";
            scatterSeries2.MarkerType = MarkerType.Square;
            scatterSeries2.MarkerFill = ResourceManager.ParetoPlotDataColor5;

            foreach (var item in line)
            {
                item.MarkerType = MarkerType.None;
            }
            lineSeries1.TrackerFormatString = "Center Line";
            lineSeries1.Color = ResourceManager.ParetoPlotDataColor3;
            lineSeries2.TrackerFormatString = "Upper Line";
            lineSeries2.LineStyle = LineStyle.Dash;
            lineSeries3.TrackerFormatString = "Lower Line";
            lineSeries3.LineStyle = LineStyle.Dash;

            plt.Subtitle = string.Empty;
            plt.IsLegendVisible = true;

            xAxis.Title = "Bias";
            xAxis.TickStyle = OxyPlot.Axes.TickStyle.Outside;
            xAxis.MajorGridlineColor = ResourceManager.IndigoMainGridColor;
            yAxis.Title = "Reference Value";
            yAxis.TickStyle = OxyPlot.Axes.TickStyle.Outside;
            yAxis.MajorGridlineColor = ResourceManager.IndigoMainGridColor;

            // The lines are added before the scatter series, so OxyPlot draws the markers on top
            // of them.
            foreach (var item in line)
            {
                plt.Series.Add(item);
            }
            plt.Series.Add(scatterSeries1);
            plt.Series.Add(scatterSeries2);

            plt.Axes.Add(xAxis);
            plt.Axes.Add(yAxis);

            // The column name goes in front of the fixed linearity-and-bias heading.
            titleTextBlock.Text = $"{coulmnName} 선형성 및 편의";
        }
    }
}
