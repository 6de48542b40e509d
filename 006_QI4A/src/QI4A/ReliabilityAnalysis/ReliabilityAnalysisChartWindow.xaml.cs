/*
 * Builds a read-only Weibull reliability report from an analysis result object that is read
 * dynamically. The constructor runs a fixed sequence. It clears the point lists, stores the
 * results and turns the user's options into display strings. It then fills the point lists and the
 * text blocks, builds an OxyPlot chart over those lists, adds a fit summary and writes a Korean
 * conclusion sentence. The order matters: the text blocks read userInputData, and the chart series
 * take the lists already filled. Each build step catches and logs its own exceptions, so a missing
 * result member blanks only part of the view.
 */
using CommonQILibrary.Models;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// ReliabilityAnalysisChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ReliabilityAnalysisChartWindow : UserControl
    {
        public int bestDistributionIndex = 0;
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Found when the control is created; Single() throws unless exactly one MainWindow is
        /// open.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Declared dynamic, so members such as Weibull, Reliability and their children are bound
        /// at run time; a missing member throws when accessed, not at compile time.
        /// </summary>
        dynamic results;
        public IList<ScatterPoint> resultPoints { get; set; } = new List<ScatterPoint>();
        /// <summary>
        /// The center, upper and lower lists are filled in step from the same guide-line entries,
        /// so they always have equal length and share Y values.
        /// </summary>
        public IList<DataPoint> centerLinePoints { get; set; } = new List<DataPoint>();
        public IList<DataPoint> upperLinePoints { get; set; } = new List<DataPoint>();
        public IList<DataPoint> lowerLinePoints { get; set; } = new List<DataPoint>();

        public IDictionary<double, string> normalLognormalYAxisLabel = new Dictionary<double, string>();
        public IDictionary<double, string> exponentialYAxisLabel = new Dictionary<double, string>();
        public IDictionary<double, string> weibullYAxisLabel = new Dictionary<double, string>();

        /// <summary>
        /// Display strings built from the analysis options; setPlotData copies them into the header
        /// text blocks.
        /// </summary>
        public UserInputData userInputData = new UserInputData();
        public ResultData resultData = new ResultData();
        /// <summary>
        /// Call order: setUserInputData must run before setPlotData, and setPlotData before
        /// setDesignChart, so the series are bound to lists that already hold data.
        /// </summary>
        public ReliabilityAnalysisChartWindow(ReliabilityAnalysisChartParams reliabilityAnalysisChartParams)
        {
            InitializeComponent();
            // Binding to this lets the XAML reach the public point lists and label dictionaries.
            DataContext = this;

            resetContainer();
            results = reliabilityAnalysisChartParams.Results;
            setUserInputData(reliabilityAnalysisChartParams.Options, reliabilityAnalysisChartParams.SampleName);

            initUIElements();
            setLabelFormat();
            setPlotData();
            setDesignChart();
            setResultBox();
            setChartResults();
        }

        private void initUIElements()
        {
            var titleBrush = ResourceManager.IndigoTitleBrush;
            // titleBrush is read but not assigned to anything; only the background and border
            // thickness change.
            topGrid.Background = ResourceManager.IndigoBackGroundBrush;

            // Every Border under topGrid gets a 0.5 thickness, whatever was set in XAML.
            foreach (var childBorder in MainWindow.FindVisualChildren<Border>(topGrid))
            {
                childBorder.BorderThickness = new Thickness(0.5);
            }
        }
        /// <summary>
        /// Empties all four point lists so that setPlotData only appends to empty lists.
        /// </summary>
        private void resetContainer()
        {
            resultPoints.Clear();
            centerLinePoints.Clear();
            upperLinePoints.Clear();
            lowerLinePoints.Clear();
        }
        private void setUserInputData(ReliabilityAnalysis options, string _sampleName)
        {
            userInputData.sampleName = _sampleName;
            userInputData.timeUnit = options.TimeUnit.Value;
            // The option value is taken as a fraction and shown as a percentage; for example 0.5
            // becomes "50%".
            userInputData.confidenceLevel = (Convert.ToDouble(options.ConfidenceLevel.Value)*100).ToString() + "%";

            // Maps the selected test type index (0, 1 or 2) to its Korean label; any other index
            // leaves testType null.
            switch (options.ComboBoxSelectedIndex.Value)
            {
                case 0:
                    userInputData.testType = "완전시험";
                    break;
                case 1:
                    userInputData.testType = "정시중단시험";
                    break;
                case 2:
                    userInputData.testType = "정수중단시험";
                    break;
            }
            
            // The estimate method is compared against the engine enum values cast to int; an
            // unmatched value leaves methodType null.
            switch(options.EstimatedMethod.Value)
            {
                case (int)QI_PROBABILITY_ESTIMATE_METHOD.QI_EST_MTHD_MD:
                    userInputData.methodType = "메디안 등급법";
                    break;
                case (int)QI_PROBABILITY_ESTIMATE_METHOD.QI_EST_MTHD_MN:
                    userInputData.methodType = "평균 등급법";
                    break;
                case (int)QI_PROBABILITY_ESTIMATE_METHOD.QI_EST_MTHD_KM:
                    userInputData.methodType = "카플란-마이어 등급법";
                    break;
            }

        }
        
        private void setPlotData()
        {
            try
            {
                // Each Weibull point becomes one scatter point, with Value on the X axis and Z on
                // the Y axis.
                foreach (var childPoint in results.Weibull.Points)
                {
                    resultPoints.Add(new ScatterPoint(Convert.ToDouble(childPoint.Value), Convert.ToDouble(childPoint.Z)));
                }

                // One guide-line entry gives three points with the same ZReference as Y and the
                // center, upper and lower values as X. This keeps the three lines vertically
                // aligned.
                foreach (var linePoint in results.Weibull.GuideLine)
                {
                    centerLinePoints.Add(new DataPoint((double)Convert.ToDouble(linePoint.CenterValue), (double)Convert.ToDouble(linePoint.ZReference)));
                    upperLinePoints.Add(new DataPoint((double)Convert.ToDouble(linePoint.UpperValue), (double)Convert.ToDouble(linePoint.ZReference)));
                    lowerLinePoints.Add(new DataPoint((double)Convert.ToDouble(linePoint.LowerValue), (double)Convert.ToDouble(linePoint.ZReference)));
                }

                // The header fields show the strings that setUserInputData built, so that method
                // must already have run.
                sampleNameDataTextBlock.Text = userInputData.sampleName;
                timeUnitDataTextBlock.Text = userInputData.timeUnit;
                testTypeDataTextBlock.Text = userInputData.testType;
                confidenceLevelDataTextBlock.Text = userInputData.confidenceLevel;
                methodTypeDataTextBlock.Text = userInputData.methodType;
                
                dynamic reliability = results.Reliability;
                reliabilityTextBlock.Text = string.Format("Reliability R (t = {0})", reliability.ReliabilityAndFailureRate.Time);
                failureRateTextBlock.Text = string.Format("Failure rate λ (t = {0})", reliability.ReliabilityAndFailureRate.Time);
                // The failed ratio is written to three places, once on its own, once as the α
                // label and once more plainly.
                bearingLifeTimeTextBlock.Text = string.Format("{0}", reliability.BearingLife.FailedRatio);
                bearingLifeTimeTextBlock2.Text = string.Format("(α = {0})", reliability.BearingLife.FailedRatio);
                bearingLifeTimeTextBlock3.Text = string.Format("{0}", reliability.BearingLife.FailedRatio);

                dynamic weibull = results.Weibull;
                // These dynamic assignments to Text need the result members to be strings at run
                // time; a number would throw, and the catch below would skip every later line.
                textBlock.Text = weibull.Shape;
                textBlock2.Text = weibull.Scale;
                textBlock3.Text = weibull.ADStar;
                textBlock4.Text = weibull.P;
                textBlock5.Text = weibull.RSquare;
                // MTBF and its standard error are joined as "value ± error".
                textBlock6.Text = reliability.MTBF + " ± " + reliability.StandardError;
                textBlock7.Text = reliability.StandardDeviation;
                // Reliability and failure rate get a "%" suffix, so the engine values are shown as
                // percentages as they stand.
                textBlock8.Text = reliability.ReliabilityAndFailureRate.Reliability + "%";
                textBlock9.Text = reliability.ReliabilityAndFailureRate.FailureRate + "%";
                textBlock10.Text = reliability.BearingLife.Time;
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        private void setDesignChart()
        {
            try
            {
                // A new grid placed at row 2, column 2 holds the chart inside contentsGrid.
                Grid ChartGrid = new Grid();
                ChartGrid.SetValue(Grid.RowProperty, 2);
                ChartGrid.SetValue(Grid.ColumnProperty, 2);

                OxyPlot.Wpf.Plot Chart = new OxyPlot.Wpf.Plot();

                // The line and scatter series take the field lists directly as ItemsSource, so
                // they show what setPlotData has put in them.
                var centerLine = new OxyPlot.Wpf.LineSeries
                {
                    ItemsSource = centerLinePoints,
                };

                var upperLine = new OxyPlot.Wpf.LineSeries
                {
                    ItemsSource = upperLinePoints,
                };
                var lowerLine = new OxyPlot.Wpf.LineSeries
                {
                    ItemsSource = lowerLinePoints,
                };

                var point = new OxyPlot.Wpf.ScatterSeries
                {
                    ItemsSource = resultPoints,
                };

                List<OxyPlot.Wpf.LineSeries> lineSet = new List<OxyPlot.Wpf.LineSeries>() { centerLine, upperLine, lowerLine };
                var pointSet = point;

                // The shared styling helpers run before the series are added; "Weibull" is passed
                // to the plot style as its title text.
                ChartManager.setIndigoPlotStyle(Chart, "Weibull");
                ChartManager.setIndigoLineSeriesStyle(lineSet);
                ChartManager.setIndigoScatterSeriesStyle(pointSet);


                // Lines go in before the scatter series, so the points are drawn on top of the
                // guide lines.
                foreach (OxyPlot.Wpf.LineSeries line in lineSet)
                {
                    Chart.Series.Add(line);
                }

                Chart.Series.Add(pointSet);

                // Adds the log X axis and linear Y axis before the chart is put into the visual
                // tree.
                setChartAxes(Chart);

                ChartGrid.Children.Add(Chart);
                contentsGrid.Children.Add(ChartGrid);
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Writes the Korean conclusion sentence from the fit's p-value, MTBF, reliability time and
        /// reliability.
        /// </summary>
        private void setChartResults()
        {
            // Starting from null works because string concatenation treats null as empty.
            string tempStr = null;

            try
            {
                tempStr += userInputData.sampleName + "의 수명은 와이블 분포에 ";
                // The p-value is compared with 0.05: for example P = 0.12 gives "따르며" (the data
                // follow the Weibull distribution) and P = 0.03 gives "따르지 않으며".
                tempStr += ( Convert.ToDouble(results.Weibull.P) >= 0.05 ? "따르며 " : "따르지 않으며 ");
                tempStr += string.Format("MTBF(평균수명시간)은  {0}{1}이고, t={2}{3}일 때의 신뢰도는 {4}%이다. ", 
                    results.Reliability.MTBF, 
                    userInputData.timeUnit, 
                    results.Reliability.ReliabilityAndFailureRate.Time, 
                    userInputData.timeUnit, 
                    results.Reliability.ReliabilityAndFailureRate.Reliability);
            }
            catch (Exception e)
            {
                log.Error(e);
                return;
            }

            conclusionRun.Text = tempStr;
            // Outside the try, a missing BearingLife member here throws to the caller, which is
            // the constructor.
            conclusionBearingLifeTimeRun.Text = string.Format("{0}{1}이 된다.", results.Reliability.BearingLife.Time, userInputData.timeUnit);
        }

        /// <summary>
        /// Adds a header and three fit statistics (AD*, P-Value, R^2) as styled text blocks to
        /// resultDataStackPanel. The dynamic string concatenation accepts values of any type.
        /// </summary>
        private void setResultBox()
        {
            try
            {
                // The header uses size 13 with top and bottom margin; the statistic lines use size
                // 12, and only the last one has a bottom margin, which closes the box.
                resultDataStackPanel.Children.Add(new TextBlock() { 
                    Text = "Weibull",
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                    Foreground = ResourceManager.IndigoTableTextBrush,
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 13, Margin = new Thickness(10, 5, 10, 5),
                    Padding = new Thickness(0, 0, 40, 0)
                });

                resultDataStackPanel.Children.Add(new TextBlock() { 
                    Text = "AD* = " + results.Weibull.ADStar,
                    TextWrapping = TextWrapping.Wrap, 
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch, 
                    Foreground = ResourceManager.IndigoTableTextBrush, 
                    FontFamily = new FontFamily("Arial"), 
                    FontSize = 12, 
                    Margin = new Thickness(10, 0, 10, 0)
                });

                resultDataStackPanel.Children.Add(new TextBlock() { 
                    Text = "P-Value = " + results.Weibull.P, 
                    TextWrapping = TextWrapping.Wrap, 
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch, 
                    Foreground = ResourceManager.IndigoTableTextBrush, 
                    FontFamily = new FontFamily("Arial"), 
                    FontSize = 12, 
                    Margin = new Thickness(10, 0, 10, 0) 
                });

                resultDataStackPanel.Children.Add(new TextBlock() { 
                    Text = "R^2 = " + results.Weibull.RSquare,
                    TextWrapping = TextWrapping.Wrap, 
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch, 
                    Foreground = ResourceManager.IndigoTableTextBrush, 
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 12, 
                    Margin = new Thickness(10, 0, 10, 5) 
                });
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }
        /// <summary>
        /// Places a grid at row 2, column 2; distributionsCount and count do not change the result.
        /// </summary>
        private void setGridValue(Grid ChartGrid, int distributionsCount, int count)
        {
            ChartGrid.SetValue(Grid.RowProperty, 2);
            ChartGrid.SetValue(Grid.ColumnProperty, 2);
        }
        /// <summary>
        /// Adds a base-10 logarithmic bottom axis for the point values and a linear left axis for
        /// Z. Ticks and major gridlines are hidden, and the titles are empty.
        /// </summary>
        private void setChartAxes(OxyPlot.Wpf.Plot Chart)
        {
            Chart.Axes.Add(new OxyPlot.Wpf.LogarithmicAxis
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

            Chart.Axes.Add(new OxyPlot.Wpf.LinearAxis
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
        }

        /// <summary>
        /// Fills the Y-axis label table with fixed keys mapped to percentage strings.
        /// Dictionary.Add throws on a duplicate key, so a second call on the same instance throws.
        /// </summary>
        public void setLabelFormat()
        {
            weibullYAxisLabel.Add(-6.90726, "0.1");
            weibullYAxisLabel.Add(-4.60015, "1.0");
            weibullYAxisLabel.Add(-3.90194, "2.0");
            weibullYAxisLabel.Add(-3.49137, "3.0");
            weibullYAxisLabel.Add(-3.19853, "4.0");
            weibullYAxisLabel.Add(-2.97020, "5.0");
            weibullYAxisLabel.Add(-2.78263, "6.0");
            weibullYAxisLabel.Add(-2.62319, "7.0");
            weibullYAxisLabel.Add(-2.48433, "8.0");
            weibullYAxisLabel.Add(-2.36116, "9.0");
            weibullYAxisLabel.Add(-2.25037, "10.0");
            weibullYAxisLabel.Add(-1.49994, "20.0");
            weibullYAxisLabel.Add(-1.03093, "30.0");
            weibullYAxisLabel.Add(-0.67173, "40.0");
            weibullYAxisLabel.Add(-0.36651, "50.0");
            weibullYAxisLabel.Add(-0.08742, "60.0");
            weibullYAxisLabel.Add(0.18563, "70.0");
            weibullYAxisLabel.Add(0.47588, "80.0");
            weibullYAxisLabel.Add(0.83403, "90.0");
            weibullYAxisLabel.Add(0.87877, "91.0");
            weibullYAxisLabel.Add(0.92653, "92.0");
            weibullYAxisLabel.Add(0.97805, "93.0");
            weibullYAxisLabel.Add(1.03440, "94.0");
            weibullYAxisLabel.Add(1.09719, "95.0");
            weibullYAxisLabel.Add(1.16903, "96.0");
            weibullYAxisLabel.Add(1.25463, "97.0");
            weibullYAxisLabel.Add(1.36405, "98.0");
            weibullYAxisLabel.Add(1.52718, "99.0");
            weibullYAxisLabel.Add(1.93264, "99.9");
        }

        /// <summary>
        /// Returns a label only when x equals a table key exactly; any other value, even a close
        /// one, gives an empty string.
        /// </summary>
        public String labelFormatting(double x)
        {
            if(weibullYAxisLabel.ContainsKey(x))
            {
                string outVal;
                weibullYAxisLabel.TryGetValue(x, out outVal);
                // The stored string is parsed and printed again, so "1.0" comes back as "1" and
                // "99.9" stays "99.9".
                return Convert.ToDouble(outVal).ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A group of numeric result fields; the shown code creates an instance but never reads it.
        /// </summary>
        public class ResultData
        {
            public double ad;
            public double ad_mod;
            public double p;
            public double r_2;
            public double m;
            public double eta;
            public double mean;
            public double sigma;

            public double standardError;
            public double bearingLife;
            public double bearingLifeTime;
            public double reliability;
            public double time;
            public double failureRate;
        }

        /// <summary>
        /// Holds the option values as display-ready strings, filled by setUserInputData.
        /// </summary>
        public class UserInputData
        {
            public string inputDataColumn;
            public string sampleName;
            public string testType;
            public string confidenceLevel;
            public string methodType;
            public string timeUnit;
                
        }
    }
}
