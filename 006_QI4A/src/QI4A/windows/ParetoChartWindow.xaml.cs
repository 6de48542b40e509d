/*
 * Builds a window that shows a Pareto analysis from a ResultPareto. It draws an OxyPlot chart of
 * ranked bars, with the top two bars drawn again in a second series and a cumulative line over
 * them. It also adds a pie chart of pointsPie, a table whose columns follow the ranked horizontal
 * items and whose rows follow the vertical items (lettered A to F), and an animated share bar for
 * each vertical row. The constructor first runs the shared ChartManager setup, then initUIElements
 * sizes the layout and recolors the XAML elements. Only after that are the runtime table cells
 * created, so they take their colors from getBottomGridItemBorder and not from the recoloring
 * loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Wpf;
using static QI4A.ChartManager;
using LinearAxis = OxyPlot.Wpf.LinearAxis;
using PlotModel = OxyPlot.PlotModel;
using CategoryAxis = OxyPlot.Wpf.CategoryAxis;
using LineSeries = OxyPlot.Wpf.LineSeries;
using PieSeries = OxyPlot.Series.PieSeries;
using LinearBarSeries = OxyPlot.Wpf.LinearBarSeries;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;
using System.Windows.Threading;
using System.Windows.Shapes;

namespace QI4A
{
    /// <summary>
    /// ParetoChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ParetoChartWindow : Window
    {
        MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
        IList<string> mainDefectHorizon = new List<string>();
        IList<string> mainDefectVertical = new List<string>();
        IList<string> mainDefectPie = new List<string>();
        Tuple<int, int> minaDefectPercent = new Tuple<int, int>(0, 0);

        /// <summary>
        /// Number of vertical rows the layout is sized for. initUIElements shrinks the window for
        /// each row fewer than this, and getAlphabet only has letters for indexes 0 to 5.
        /// </summary>
        const int maxVerticalCount = 6;
        const double bottomGridHeight = 329.571428571429;

        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// With inputDataCountIndex 0, the chart axis range comes from the data itself. With 1 or
        /// 2, the passed chartXY is used and the default title names the sample.
        /// </summary>
        public ParetoChartWindow(ResultPareto results, string resultString, int inputDataCountIndex = 0, ChartXY chartXY = null)
        {
            InitializeComponent();
            this.DataContext = this;

            // The order matters: sizing and recoloring in initUIElements run before setBottomGrid
            // and setBottomRightGraphGrid add their runtime elements, so those elements are not
            // restyled.
            initChartWindow(this);
            initChartWindowSize(this);
            initChartWindowEvent(this);
            initPlot(this.paretoPlot, true);

            initUIElements(results);
            setParetoDesign(results, resultString, inputDataCountIndex, chartXY);
            setPieChartDesign(results);
            setBottomGrid(results);
            setBottomRightGraphGrid(results);

            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
            }));
        }

        /// <summary>
        /// Fills the table under the chart. Horizontal grids get one column per ranked item, and
        /// vertical grids get one row per vertical item, with each data cell placed by matching its
        /// horizonName to a header.
        /// </summary>
        private void setBottomGrid(ResultPareto results)
        {
            var point = results.pointsParetoForGrid;
            var sum = point.Select(x => x.Item2).Sum();
            var horizon = results.horizonHeaders;
            var vertical = results.pointsVerticalForGrid;

            var defaultTitleFontSize = 12.0;

            hirozonHeaderTextBlock.Text = results.userInput.horizontal;
            verticalHeaderTextBlock.Text = results.userInput.vertical;

            // Each of these grids, and vDataRuntimeGrid, gets one column per ranked item, so data
            // cells line up under their headers.
            for (int i = 0; i < point.Count(); i++)
            {
                hHeaderRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
                vDataRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
                hSumRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
                hPercentRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            // Row 0 holds the rank number (1-based) and row 1 holds the item name.
            hHeaderRuntimeGrid.RowDefinitions.Add(new RowDefinition());
            hHeaderRuntimeGrid.RowDefinitions.Add(new RowDefinition());

            var sumPercent = 0.0;
            for (int i = 0; i < point.Count(); i++)
            {
                var item = point[i];
                var name = item.Item1;
                var value = item.Item2;

                var headerOrderBorder = getBottomGridItemBorder((i + 1).ToString(), defaultTitleFontSize);
                var headerNameBorder = getBottomGridItemBorder(name, defaultTitleFontSize);

                hHeaderRuntimeGrid.Children.Add(headerOrderBorder);
                hHeaderRuntimeGrid.Children.Add(headerNameBorder);

                Grid.SetColumn(headerOrderBorder, i);
                Grid.SetColumn(headerNameBorder, i);

                Grid.SetRow(headerOrderBorder, 0);
                Grid.SetRow(headerNameBorder, 1);

                var sumBorder = getBottomGridItemBorder(value.ToString(), defaultTitleFontSize);
                hSumRuntimeGrid.Children.Add(sumBorder);

                Grid.SetColumn(sumBorder, i);

                // sumPercent carries the running share forward, so each percent cell shows the
                // cumulative share up to that rank, not the item's own share.
                var percent = (value / sum) * 100.0;
                sumPercent += percent;

                var percentBorder = getBottomGridItemBorder(sumPercent.ToString("F1"), defaultTitleFontSize);
                hPercentRuntimeGrid.Children.Add(percentBorder);

                Grid.SetColumn(percentBorder, i);
            }

            // Totals row: the overall sum, and the last cumulative percent, which reaches 100 when
            // the shares add up to the whole.
            hSumTotalTextBlock.Text = sum.ToString();
            hPercentTotalTextBlock.Text = sumPercent.ToString("F1");

            for (int i = 0; i < vertical.Count(); i++)
            {
                vHeaderRuntimeGrid.RowDefinitions.Add(new RowDefinition());
                vDataRuntimeGrid.RowDefinitions.Add(new RowDefinition());
                vSumRuntimeGrid.RowDefinitions.Add(new RowDefinition());
            }
            // Two header columns: the row letter in column 0 and the vertical name in column 1.
            vHeaderRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
            vHeaderRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
            for (int i = 0; i < vertical.Count(); i++)
            {
                var item = vertical[i];

                var orderBorder = getBottomGridItemBorder(getAlphabet(i), defaultTitleFontSize);
                var nameBorder = getBottomGridItemBorder(item.verticalName, defaultTitleFontSize);

                vHeaderRuntimeGrid.Children.Add(orderBorder);
                vHeaderRuntimeGrid.Children.Add(nameBorder);

                Grid.SetRow(orderBorder, i);
                Grid.SetRow(nameBorder, i);
                Grid.SetColumn(nameBorder, 1);

                foreach (var dataItem in item.items)
                {
                    var horizonIndex = 0;
                    try
                    {
                        // Single throws when no header, or more than one header, has this name.
                        // The catch then puts the value in column maxGridItemCount - 1. If two
                        // items resolve to the same cell, their borders are stacked in it.
                        horizonIndex = horizon.Where(z => z.Item1.Equals(dataItem.horizonName)).Single().Item2;
                    }
                    catch (Exception)
                    {
                        horizonIndex = ResultPareto.maxGridItemCount - 1;
                    }

                    var dataBorderOrderNull = getBottomGridItemBorder(dataItem.value.ToString(), defaultTitleFontSize);
                    vDataRuntimeGrid.Children.Add(dataBorderOrderNull);

                    Grid.SetRow(dataBorderOrderNull, i);
                    Grid.SetColumn(dataBorderOrderNull, horizonIndex);
                }

                // Puts a blank bordered cell in every column up to horizon.Count() that has no
                // Border yet in this row, so the grid lines stay continuous. isExistBorder rescans
                // all children each time, so the cost grows with rows times columns times cells.
                for (int j = 0; j < horizon.Count(); j++)
                {
                    if (!isExistBorder(vDataRuntimeGrid, i, j))
                    {
                        var dataBorderOrderNull = getBottomGridItemBorder(string.Empty);
                        vDataRuntimeGrid.Children.Add(dataBorderOrderNull);

                        Grid.SetRow(dataBorderOrderNull, i);
                        Grid.SetColumn(dataBorderOrderNull, j);
                    }
                }

                // Row total shown in the sum column; it is the same value the bar on the right is
                // sized by.
                var sumBorder = getBottomGridItemBorder(item.items.Select(z => z.value).Sum().ToString(), defaultTitleFontSize);
                vSumRuntimeGrid.Children.Add(sumBorder);
                Grid.SetRow(sumBorder, i);
            }

        }

        /// <summary>
        /// Draws one horizontal bar per vertical row, sized by that row's share of the grand total
        /// and revealed by a width animation.
        /// </summary>
        private void setBottomRightGraphGrid(ResultPareto results)
        {
            try
            {
                var originalPoints = results.pointsVerticalForGrid;

                for (var i = 0; i < originalPoints.Count(); i++)
                {
                    bRightGraphGrid.RowDefinitions.Add(new RowDefinition());
                }

                var points = new List<Tuple<string, double>>();
                foreach (var item in originalPoints)
                {
                    var point = new Tuple<string, double>(item.verticalName, item.items.Select(z => z.value).Sum());
                    points.Add(point);
                }

                Storyboard sb = new Storyboard();

                Duration duration = new Duration(TimeSpan.FromMilliseconds(2000));

                CubicEase easing = new CubicEase() { EasingMode = EasingMode.EaseIn };

                // factor is the grand total of all row sums. It is the denominator of every share
                // and the maximum of the axis labels.
                double factor = points.Select(x => x.Item2).Sum();

                for (var i = 0; i < points.Count(); i++)
                {
                    var point = points[i];
                    var i_label = point.Item1;
                    var i_value = point.Item2;
                    var i_percent = i_value / factor;

                    Brush fillBrush;
                    // The first two rows use the first brush, the same two ranks that halfSeries
                    // highlights in the Pareto chart.
                    if (i <= 1)
                        fillBrush = ResourceManager.ParetoPlotDataFirstColorBrush;
                    else
                        fillBrush = ResourceManager.ParetoPlotDataSecondColorBrush;

                    var grid = new Grid();

                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                    grid.ColumnDefinitions.Add(new ColumnDefinition());

                    var cd0 = grid.ColumnDefinitions.First();
                    var cd1 = grid.ColumnDefinitions.Last();

                    // Example: row sums 6, 3 and 1 give factor 10, so the first row splits 0.6*
                    // and 0.4*. The rectangle sits in column 0 and fills 60% of the width.
                    cd0.Width = new GridLength(i_percent, GridUnitType.Star);
                    cd1.Width = new GridLength(1 - i_percent, GridUnitType.Star);

                    var rectangle = new Rectangle();
                    rectangle.Fill = fillBrush;
                    rectangle.StrokeThickness = 1;
                    rectangle.Stroke = ResourceManager.ParetoPlotLineBrush;
                    var toolTip = new ToolTip();
                    toolTip.Content = i_label + ": " + i_value + ", Percent: " + (i_percent * 100).ToString("0.#") + "%";
                    rectangle.ToolTip = toolTip;


                    grid.Children.Add(rectangle);
                    bRightGraphGrid.Children.Add(grid);
                    Grid.SetRow(grid, i);

                    // Both columns animate MaxWidth from 0 to 2000 over two seconds with a cubic
                    // ease-in, so the cells widen from nothing. Once MaxWidth exceeds what the
                    // stars ask for, the split settles at the star ratio.
                    for (var j = 0; j < 2; j++)
                    {
                        var cd = j == 0 ? cd0 : cd1;

                        DoubleAnimation da = new DoubleAnimation();
                        da.EasingFunction = easing;
                        da.Duration = duration;
                        da.From = 0;
                        da.To = 2000;

                        Storyboard.SetTarget(da, cd);
                        Storyboard.SetTargetProperty(da, new PropertyPath("(ColumnDefinition.MaxWidth)"));

                        sb.Children.Add(da);
                    }
                }
                // All rows share one storyboard, so every bar grows at the same time.
                sb.Begin();

                // Axis labels are 0, half the total and the total. For example, factor 10 shows
                // "0", "5" and "10".
                bRightFirstTextBlock.Text = "0";
                bRightSecondTextBlock.Text = (factor / 2).ToString("0.#");
                bRightThirdTextBlock.Text = factor.ToString();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the window still opens even if this
                // graph is incomplete.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Checks only Border children. A child with no Grid.Row or Grid.Column set counts as row 0
        /// or column 0.
        /// </summary>
        private bool isExistBorder(Grid grid, int row, int col)
        {
            foreach (var child in grid.Children)
            {
                var border = child as Border;
                if (border != null)
                {
                    var r = Grid.GetRow(border);
                    var c = Grid.GetColumn(border);
                    if (r == row && c == col)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Letters exist only for indexes 0 to 5, matching maxVerticalCount; any later row gets an
        /// empty label.
        /// </summary>
        private string getAlphabet(int i)
        {
            switch (i)
            {
                case 0:
                    return "A";
                case 1:
                    return "B";
                case 2:
                    return "C";
                case 3:
                    return "D";
                case 4:
                    return "E";
                case 5:
                    return "F";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Makes one table cell: a thin border around a centered, wrapping Arial TextBlock. The
        /// blank filler cells use the default font size of 10.
        /// </summary>
        private Border getBottomGridItemBorder(string text, double fontSize = 10)
        {
            var border = new Border();
            var textBlock = new TextBlock();
            border.Child = textBlock;

            border.BorderBrush = ResourceManager.IndigoSubGridBrush;
            border.BorderThickness = new Thickness(0.5);
            border.Padding = new Thickness(2, 0, 2, 0);

            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Text = text;
            textBlock.FontFamily = new FontFamily("Arial");
            textBlock.FontSize = fontSize;
            textBlock.Foreground = ResourceManager.IndigoSubTitleBrush;
            textBlock.TextWrapping = TextWrapping.Wrap;

            // The tooltip repeats the text so the full value can be read when a narrow cell wraps
            // or clips it.
            var toolTip = new ToolTip();
            toolTip.Content = textBlock.Text;
            textBlock.ToolTip = toolTip;

            return border;
        }

        private void initUIElements(ResultPareto results)
        {
            Title = "Pareto Chart of " + results.userInput.horizontal;
            var bottomGridItemHeight = 32.9571428571429;
            var defaultCount = maxVerticalCount;
            var rows = results.pointsVerticalForGrid.Count();

            // Example: 4 rows gives gridDiffCount 2. The top grid's last row becomes 30 - 6 = 24
            // star, the window loses about 65.9 pixels, and both bottom rows lose 2 star. More
            // than six rows makes gridDiffCount negative, which enlarges everything instead.
            var gridDiffCount = defaultCount - rows;

            topGrid.RowDefinitions.Last().Height = new GridLength(30 - (3 * gridDiffCount), GridUnitType.Star);
            this.Height -= bottomGridItemHeight * gridDiffCount;
            // Skip(2).First() needs at least three row definitions in bLeftGrid, and
            // Skip(1).First() needs at least two in bRightGrid; otherwise First throws.
            var leftRow = bLeftGrid.RowDefinitions.Skip(2).First();
            var rowHeight = leftRow.Height.Value - gridDiffCount;
            leftRow.Height = new GridLength(rowHeight, GridUnitType.Star);
            var rightRow = bRightGrid.RowDefinitions.Skip(1).First();
            rightRow.Height = new GridLength(rowHeight, GridUnitType.Star);

            // Without vertical rows there are no bars, so the header of the right-hand graph is
            // hidden.
            if (rows == 0)
            {
                this.bRightHeaderGrid.Visibility = Visibility.Hidden;

            }

            // Background Styles
            this.upperRightGrid.Background = ResourceManager.IndigoBackGroundBrush;
            this.bottomGrid.Background = ResourceManager.IndigoBackGroundBrush;
            this.piePlotView.Background = ResourceManager.IndigoBackGroundBrush;

            // These loops reach only the elements that exist at this point; cells added later by
            // setBottomGrid keep their own colors.
            foreach (var textBlock in MainWindow.FindVisualChildren<TextBlock>(this.upperRightGrid))
            {
                textBlock.Foreground = ResourceManager.IndigoSubTitleBrush;
            }

            foreach (var textBlock in MainWindow.FindVisualChildren<TextBlock>(this.bottomGrid))
            {
                textBlock.Foreground = ResourceManager.IndigoSubTitleBrush;
            }

            foreach (var border in MainWindow.FindVisualChildren<Border>(this.upperRightGrid))
            {
                border.BorderBrush = ResourceManager.TextBoxBorderBrush;
                border.BorderThickness = new Thickness(0.5);
            }

            foreach (var border in MainWindow.FindVisualChildren<Border>(this.bottomGrid))
            {
                border.BorderBrush = ResourceManager.IndigoSubGridBrush;
                border.BorderThickness = new Thickness(0.5);
            }

            // These specific overrides must come after the loops above, or the loops would
            // overwrite them.
            this.horizonHeaderBorder.BorderBrush = ResourceManager.IndigoBackGroundBrush;
            this.verticalHeaderBorder.BorderBrush = ResourceManager.IndigoBackGroundBrush;
            this.bottomRightHalfPercentBorder.BorderBrush = ResourceManager.IndigoSubGridBrush;
            this.halfBorder.BorderBrush = ResourceManager.TextBoxBorderBrush;
            this.halfBorder.BorderThickness = new Thickness(0.5);

            this.gridUpperLeftPath.Stroke = ResourceManager.IndigoSubGridBrush;
            this.gridUpperLeftPath.StrokeThickness = 0.5;
        }

        private void setPieChartDesign(ResultPareto results)
        {
            var point = results.pointsPie;

            // With zero or one slice, no model is set, so the pie view stays empty and its title
            // text blocks are not updated.
            if (point.Count() <= 1) return;

            var view = piePlotView;
            var model = new PlotModel();
            var series = new PieSeries();

            foreach (var item in point)
            {
                series.Slices.Add(new PieSlice(item.Item1, item.Item2));
            }

            // Styling is applied to the model and series before the series is attached and the
            // model is assigned to the view.
            setParetoPieStyle(view, model, series);

            model.Series.Add(series);
            view.Model = model;

            this.pieChartTitleTextBlock.Text = "원 그래프 : " + results.userInput.pieChart;
            // The count in this label is the number of slices actually added.
            this.pieChartUpperTextBlock.Text = $"상위 {series.Slices.Count()}개 항목";
        }

        /// <summary>
        /// Builds the main Pareto chart from the ranked points: value bars, a highlight series for
        /// the top two, and a cumulative line, all drawn against shared axes.
        /// </summary>
        private void setParetoDesign(ResultPareto results, string resultString, int inputDataCountIndex, ChartXY chartXY)
        {
            var view = paretoPlot;
            var point = results.pointsParetoForGrid;
            var barYAxis = new ParetoLeftLinearAxis();
            var xAxis = new LinearAxis();
            var lineYAxis = new LinearAxis();
            var barSeries = new LinearBarSeries();
            var halfSeries = new LinearBarSeries();
            var lineSeries = new LineSeries();

            var sum = point.Select(x => x.Item2).Sum();
            var percent = results.userInput.etcPercent;
            var xTitle = results.userInput.attribute;
            var barPoints = new List<QdaDataPoint>();
            resultsTextBlock.Text = resultString;

            // first
            for (int i = 0; i < point.Count(); i++)
            {
                var item = point[i];
                var name = item.Item1;
                var value = item.Item2 / sum * 100.0;
                // Each bar sits at X = rank (1-based), with the raw value as Y and its share of
                // the total stored as a percent.
                barPoints.Add(new QdaDataPoint(i + 1, item.Item2, 0, 0, value, "", xTitle, name));
            }
            barSeries.ItemsSource = barPoints;

            // second
            var halfPoints = new List<QdaDataPoint>();
            for (int i = 0; i < point.Count(); i++)
            {
                // The loop stops at i = 2, so halfSeries holds at most the first two bars. These
                // are drawn again in the highlight style.
                if (i > 1)
                    break;
                var item = point[i];
                var name = item.Item1;
                var value = item.Item2 / sum * 100.0;
                halfPoints.Add(new QdaDataPoint(i + 1, item.Item2, 0, 0, value, "", xTitle, name));
            }
            halfSeries.ItemsSource = halfPoints;

            // third
            var halfGap = 0.5;
            // Example: Y values 50, 30 and 20 with sum 100 give line points at X 1.5, 2.5 and 3.5,
            // with cumulative values 50, 80 and 100 and the same percents. Each point is shifted
            // half a unit right of its bar.
            var halfSum = 0.0;
            var lineTotalPoints = new List<QdaDataPoint>();
            foreach (var item in barPoints)
            {
                halfSum += item.Y;
                var percentOver = halfSum / sum * 100.0;
                lineTotalPoints.Add(new QdaDataPoint(item.X + halfGap, halfSum, 0, 0, percentOver, "", xTitle, ""));
            }
            lineSeries.ItemsSource = lineTotalPoints;

            ChartXY xy = null;
            // For index 0 the range is X from the first to the last rank and Y from 0 to the
            // total. Min and Max throw if barPoints is empty.
            if (inputDataCountIndex == 0)
            {
                xy = new ChartXY(
                    barPoints.Select(x => x.X).Min(),
                    barPoints.Select(x => x.X).Max(),
                    0,
                    barPoints.Select(x => x.Y).Sum()
                );
            }
            else
            {
                xy = chartXY;
            }

            // Index 0 gives the plain Pareto title and 1 or 2 give a sample title; any other index
            // leaves the title null.
            string defaultTitle = null;
            if (inputDataCountIndex == 0)
            {
                defaultTitle = "파레토도";
            }
            else if (inputDataCountIndex == 1)
            {
                defaultTitle = "표본 1 파레토도";
            }
            else if (inputDataCountIndex == 2)
            {
                defaultTitle = "표본 2 파레토도";
            }
            // A non-empty user title replaces the default.
            defaultTitle = string.IsNullOrEmpty(results.userInput.title) ? defaultTitle : results.userInput.title;

            setIndigoParetoStyle(
                    view,
                    barSeries,
                    halfSeries,
                    lineSeries,
                    barYAxis,
                    lineYAxis,
                    xAxis,
                    xy,
                    defaultTitle
                );

            // Both bar series share one tracker key, so hovering a highlighted bar shows the same
            // tracker as an ordinary bar.
            barSeries.TrackerKey = "ParetoBarTrackerKey";
            halfSeries.TrackerKey = barSeries.TrackerKey;
            lineSeries.TrackerKey = "ParetoLineTrackerKey";

            barYAxis.Title = xTitle;
            // The secondary axis keeps its scale but hides its labels by drawing them transparent.
            lineYAxis.TextColor = Colors.Transparent;
            view.Subtitle = string.Empty;

            // Series are drawn in the order added, so the highlight bars cover the plain bars and
            // the line stays on top.
            view.Series.Add(barSeries);
            view.Series.Add(halfSeries);
            view.Series.Add(lineSeries);
            view.Axes.Add(barYAxis);
            view.Axes.Add(lineYAxis);
            view.Axes.Add(xAxis);
        }
    }
}
