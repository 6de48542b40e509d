/*
 * Builds a WPF panel that shows two normal probability plots side by side, one for the original
 * data and one for the Box-Cox transformed data, each with its normality statistics. The
 * constructor runs every step in a fixed order. It clears the eight point lists and picks the
 * title label. It then copies the lambda values and the engine's points and guide-line values into
 * those lists, builds two OxyPlot charts from snapshots of the lists, and fills two result panels
 * with text blocks. Any exception in data filling, charting or the result boxes is logged and
 * swallowed, so the panel still opens with whatever was built.
 */
using NLog;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using QIEngineWrapper.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using LinearAxis = OxyPlot.Wpf.LinearAxis;
using LineSeries = OxyPlot.Wpf.LineSeries;
using MessageBox = System.Windows.MessageBox;
using ScatterSeries = OxyPlot.Wpf.ScatterSeries;

namespace QI4A
{
    /// <summary>
    /// 원본 데이터와 Box-Cox 변환 데이터의 확률도 차트, 결과창 Screen
    /// BoxCoxTransformationChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class BoxCoxTransformationChartWindow : UserControl
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Chart data for both plots: scatter points use the data value as X and the Z score as Y.
        /// The three line lists per plot hold the center, upper and lower guide values, each paired
        /// with the same ZReference as Y.
        /// </summary>
        public IList<ScatterPoint> originResultPoints { get; set; } = new List<ScatterPoint>();
        public IList<DataPoint> originCenterLinePoints { get; set; } = new List<DataPoint>();
        public IList<DataPoint> originUpperLinePoints { get; set; } = new List<DataPoint>();
        public IList<DataPoint> originLowerLinePoints { get; set; } = new List<DataPoint>();
        public IList<ScatterPoint> transformedResultPoints { get; set; } = new List<ScatterPoint>();
        public IList<DataPoint> transformedCenterLinePoints { get; set; } = new List<DataPoint>();
        public IList<DataPoint> transformedUpperLinePoints { get; set; } = new List<DataPoint>();
        public IList<DataPoint> transformedLowerLinePoints { get; set; } = new List<DataPoint>();

        /// <summary>
        /// Label used in the title text; set once in the constructor from either the config element
        /// or the SPC wizard option.
        /// </summary>
        public string inputDataColumn;
        /// <summary>
        /// This initializer runs before the constructor body. Single() throws unless exactly one
        /// MainWindow is open, so this control can only be created while one such window exists.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();


        public BoxCoxTransformationChartWindow(BoxCoxTransformationChartParams boxCoxTransformationChartParams)
        {
            InitializeComponent();
            // Empties the lists before setPlotData appends to them, so each list holds only this
            // call's data.
            resetContainer();

            // With a ConfigElement its InputDataColumn names the data. Otherwise the SPC wizard's
            // characteristic item is used, and if that is null or empty the default Korean label
            // is used instead.
            if (boxCoxTransformationChartParams.ConfigElement != null)
            {
                inputDataColumn = boxCoxTransformationChartParams.ConfigElement.InputDataColumn.Value;
            }
            else
            {
                inputDataColumn = string.IsNullOrEmpty(ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.CharacteristicItem.Value) ? "특성 항목" : ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions.CharacteristicItem.Value;
            }

            // The order matters: initUIElements needs inputDataColumn already set, and setPlotData
            // must run before setDesignChart because each series takes a ToList snapshot of the
            // lists at chart-building time, so later additions would not appear.
            initUIElements();
            setPlotData(boxCoxTransformationChartParams.BoxCoxTransformOutputContents, boxCoxTransformationChartParams.OriginResults, boxCoxTransformationChartParams.TransformedResults);
            setDesignChart();
            setResultBox(originalResultDataStackPanel, boxCoxTransformationChartParams.OriginResults);
            setResultBox(transformedResultDataStackPanel, boxCoxTransformationChartParams.TransformedResults);
        }

        #region 라벨, 조건식 세팅

        private void initUIElements()
        {
            // For example, a column named "Weight" gives the title "Weight에 대한 Box-Cox 변환".
            titleTextBlock.Text = inputDataColumn + "에 대한 Box-Cox 변환";
            titleTextBlock.Foreground = ResourceManager.IndigoTitleBrush;
            lamdaTextBlock.Foreground = ResourceManager.IndigoTitleBrush;
            lamdaRoundedTextBlock.Foreground = ResourceManager.IndigoTitleBrush;
            topGrid.Background = ResourceManager.IndigoBackGroundBrush;
        }

        /// <summary>
        /// 윈도우 생성때, 기존 Container 를 clear해줌
        /// </summary>
        private void resetContainer()
        {
            originResultPoints.Clear();
            originCenterLinePoints.Clear();
            originUpperLinePoints.Clear();
            originLowerLinePoints.Clear();
            transformedResultPoints.Clear();
            transformedCenterLinePoints.Clear();
            transformedUpperLinePoints.Clear();
            transformedLowerLinePoints.Clear();
        }
        #endregion

        #region 데이타 세팅
        private void setPlotData(BoxCoxTransformOutputContents boxCoxTransformOutputContents, DistributionTestNormalOutputContents originResults, DistributionTestNormalOutputContents transformedResults)
        {
            try
            {
                // Uses += so the value is appended after whatever text the TextBlock already
                // holds; calling this again would append the lambda a second time.
                lamdaTextBlock.Text += boxCoxTransformOutputContents.Lambda;
                lamdaRoundedTextBlock.Text += boxCoxTransformOutputContents.RoundedLambda;

                foreach (var item in originResults.Points)
                {
                    originResultPoints.Add(new ScatterPoint(Convert.ToDouble(item.Value), Convert.ToDouble(item.Z)));
                }

                // Each guide-line entry adds one vertex to each of the three lines at the same Y,
                // so the center, upper and lower lines always get equal vertex counts.
                foreach (var item in originResults.GuideLine)
                {
                    originCenterLinePoints.Add(new DataPoint(Convert.ToDouble(item.CenterValue), Convert.ToDouble(item.ZReference)));
                    originUpperLinePoints.Add(new DataPoint(Convert.ToDouble(item.UpperValue), Convert.ToDouble(item.ZReference)));
                    originLowerLinePoints.Add(new DataPoint(Convert.ToDouble(item.LowerValue), Convert.ToDouble(item.ZReference)));
                }

                // Same mapping as for the original data, written into the transformed lists used
                // by the second chart.
                foreach (var item in transformedResults.Points)
                {
                    transformedResultPoints.Add(new ScatterPoint(Convert.ToDouble(item.Value), Convert.ToDouble(item.Z)));
                }

                foreach (var item in transformedResults.GuideLine)
                {
                    transformedCenterLinePoints.Add(new DataPoint(Convert.ToDouble(item.CenterValue), Convert.ToDouble(item.ZReference)));
                    transformedUpperLinePoints.Add(new DataPoint(Convert.ToDouble(item.UpperValue), Convert.ToDouble(item.ZReference)));
                    transformedLowerLinePoints.Add(new DataPoint(Convert.ToDouble(item.LowerValue), Convert.ToDouble(item.ZReference)));
                }
            }
            catch (Exception e)
            {
                // Logged and not rethrown, so the constructor goes on to draw charts from whatever
                // the lists hold.
                log.Error(e);
            }
        }

        #endregion

        #region 차트 그리기
        /// <summary>
        /// 원본 데이터와 변환 데이터의 확률도 차트를 만들어 contentsGrid 에 넣어줌
        /// </summary>
        private void setDesignChart()
        {
            try
            {
                // Runs exactly twice: iteration 0 builds the original-data chart, iteration 1 the
                // transformed-data chart, each in its own new Grid and Plot.
                for (int ChartCount = 0; ChartCount < 2; ChartCount++)
                {
                    // 차트 세팅
                    Grid Chartgrid = new Grid();

                    // Sets the row and column of this chart's grid inside contentsGrid before it
                    // is added there.
                    setGridValue(Chartgrid, ChartCount);

                    Plot ChartData = new Plot();

                    // centerLine1, centerLine2 and centerLine3 carry the center, upper and lower
                    // guide lines, in that order.
                    var centerLine1 = new LineSeries();
                    var centerLine2 = new LineSeries();
                    var centerLine3 = new LineSeries();
                    var points = new ScatterSeries();

                    switch (ChartCount)
                    {
                        case 0:
                            // ToList hands the series a copy, so changes to the lists after this
                            // point do not reach the chart.
                            centerLine1.ItemsSource = originCenterLinePoints.ToList();
                            centerLine2.ItemsSource = originUpperLinePoints.ToList();
                            centerLine3.ItemsSource = originLowerLinePoints.ToList();
                            points.ItemsSource = originResultPoints.ToList();

                            ChartManager.setIndigoPlotStyle(ChartData, "Probability Plot for Original Data");
                            break;
                        case 1:
                            centerLine1.ItemsSource = transformedCenterLinePoints.ToList();
                            centerLine2.ItemsSource = transformedUpperLinePoints.ToList();
                            centerLine3.ItemsSource = transformedLowerLinePoints.ToList();
                            points.ItemsSource = transformedResultPoints.ToList();

                            ChartManager.setIndigoPlotStyle(ChartData, "Probability Plot for Transformed Data");
                            break;
                    }

                    // The three guide lines are grouped so ChartManager can style them in one
                    // call.
                    var lineSeries = new List<LineSeries>() { centerLine1, centerLine2, centerLine3 };

                    ChartManager.setIndigoLineSeriesStyle(lineSeries);
                    ChartManager.setIndigoScatterSeriesStyle(points);

                    // Lines are added before the scatter series; OxyPlot draws series in
                    // collection order, so the points are drawn on top of the guide lines.
                    foreach (var item in lineSeries)
                        ChartData.Series.Add(item);
                    ChartData.Series.Add(points);

                    // Axes are added after the series. Both are linear, so the Z scores on Y are
                    // drawn on a plain linear scale.
                    setChartAxes(ChartData);

                    Chartgrid.Children.Add(ChartData);
                    // The chart's grid, with the row and column set earlier, goes into
                    // contentsGrid; both charts share that parent.
                    contentsGrid.Children.Add(Chartgrid);
                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// 차트들의 x, y축 (Axes)들 생성 후 적용
        /// </summary>
        /// <param name="Chart">Plot (차트)</param>
        private void setChartAxes(Plot Chart)
        {
            // Left (Y) axis: crossing tick marks, no title and transparent major gridlines, so no
            // gridlines are visible.
            Chart.Axes.Add(new LinearAxis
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
                MajorGridlineStyle = LineStyle.Solid,
            });

            // Bottom (X) axis: styled like the left axis but with TickStyle.None, so it has no
            // tick marks.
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
        }
        #endregion

        #region Result에 있는 각 수치 넣어주기
        /// <summary>
        /// Appends six TextBlocks in a fixed order: AD, AD*, P-Value, Mean, StDev, N. Values use
        /// default string formatting, so a null value shows nothing after "=". An exception partway
        /// leaves the blocks already added in the panel.
        /// </summary>
        private void setResultBox(WrapPanel panel, DistributionTestNormalOutputContents results)
        {
            try
            {
                // Only the first block has a top margin of 5 and only the last a bottom margin of
                // 5, which pads the group as a whole.
                panel.Children.Add(new TextBlock()
                {
                    Text = $"AD = {results.AD}",
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    Foreground = ResourceManager.IndigoTitleBrush,
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 12,
                    Margin = new Thickness(10, 5, 10, 0)
                });

                panel.Children.Add(new TextBlock()
                {
                    Text = $"AD* = {results.ADStar}",
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    Foreground = ResourceManager.IndigoTitleBrush,
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 12,
                    Margin = new Thickness(10, 0, 10, 0)
                });

                panel.Children.Add(new TextBlock()
                {
                    Text = $"P-Value = {results.P}",
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    Foreground = ResourceManager.IndigoTitleBrush,
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 12,
                    Margin = new Thickness(10, 0, 10, 0)
                });

                panel.Children.Add(new TextBlock()
                {
                    Text = $"Mean = {results.Mean}",
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    Foreground = ResourceManager.IndigoTitleBrush,
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 12,
                    Margin = new Thickness(10, 0, 10, 0)
                });

                panel.Children.Add(new TextBlock()
                {
                    Text = $"StDev = {results.StandardDeviation}",
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    Foreground = ResourceManager.IndigoTitleBrush,
                    FontFamily = new FontFamily("Arial"),
                    FontSize = 12,
                    Margin = new Thickness(10, 0, 10, 0)
                });

                panel.Children.Add(new TextBlock()
                {
                    Text = $"N = {results.N}",
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                    Foreground = ResourceManager.IndigoTitleBrush,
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

        #endregion

        /// <summary>
        /// grid 의 row, column view를 결정해줌
        /// </summary>
        /// <param name="ChartGrid"></param>
        /// <param name="count"></param>
        private void setGridValue(Grid ChartGrid, int count)
        {
            // Both charts go in row 3. Chart 0 keeps the default column 0 and chart 1 takes column
            // 2. Any other count leaves row 0 and column 0.
            switch (count)
            {
                case 0:
                    {
                        ChartGrid.SetValue(Grid.RowProperty, 3);
                        break;
                    }
                case 1:
                    {
                        ChartGrid.SetValue(Grid.RowProperty, 3);
                        ChartGrid.SetValue(Grid.ColumnProperty, 2);
                        break;
                    }
            }
        }
    }
}
