/*
 * Builds a WPF control that shows a Pareto chart of item counts above a cross-tab grid of the same
 * data. The constructor runs three steps in order. initUIElements shrinks the layout for the
 * number of vertical rows. setParetoDesign adds bar and cumulative-line series to the OxyPlot
 * chart. setBottomGrid fills the runtime grids with headers, counts, cumulative percents and a
 * row-by-column value matrix. The chart and grid both read results.pointsParetoForGrid in list
 * order, so bar X = i + 1 matches grid column i. setParetoDesign also sets the public chartTitle.
 */
using OxyPlot;
using OxyPlot.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows;
using NLog;

namespace QI4A
{
    /// <summary>
    /// ParetoChartPlotUserControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ParetoChartPlotUserControl : UserControl
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Row count the layout is sized for; initUIElements shrinks the layout by the shortfall
        /// below it, and getAlphabet labels only indices 0 to 5.
        /// </summary>
        const int maxVerticalCount = 6;
        const double bottomGridHeight = 329.571428571429;

        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        public string chartTitle;

        /// <summary>
        /// inputDataCountIndex 0 derives the axis range from the data and titles the chart
        /// generically; other values use the caller's chartXY for the range.
        /// </summary>
        public ParetoChartPlotUserControl(ResultPareto results, int inputDataCountIndex = 0, ChartXY chartXY = null)
        {
            this.InitializeComponent();
            // Makes XAML bindings in this control resolve against the control itself.
            this.DataContext = this;
            ChartManager.initPlot(paretoPlot, true);
            initUIElements(results);
            setParetoDesign(results, inputDataCountIndex, chartXY);
            setBottomGrid(results);

            Dispatcher.BeginInvoke(
            new System.Action(() =>
            {

            }),
            DispatcherPriority.Loaded);
        }

        IList<string> mainDefectHorizon = new List<string>();
        IList<string> mainDefectVertical = new List<string>();
        IList<string> mainDefectPie = new List<string>();
        Tuple<int, int> minaDefectPercent = new Tuple<int, int>(0, 0);

        /// <summary>
        /// Fills grids that start with no runtime definitions, because definitions are only added
        /// here. The horizontal strips get one column per Pareto item. The vertical grids get one
        /// row per vertical item, and vDataRuntimeGrid holds the cell matrix.
        /// </summary>
        void setBottomGrid(ResultPareto results)
        {
            IList<Tuple<string, double>> bottomGridData = results.pointsParetoForGrid;

            // Divisor for every percent below; if all counts are zero, 0/0 yields NaN and the
            // percent cells show NaN.
            double sum = bottomGridData.Select(x => x.Item2).Sum();

            IList<Tuple<string, int>> hHeaders = results.horizonHeaders;

            IList<ResultPareto.HorizonItemList> verticalItemList = results.pointsVerticalForGrid;

            double fontSize = 12;

            hirozonHeaderTextBlock.Text = results.userInput.horizontal;
            verticalHeaderTextBlock.Text = results.userInput.vertical;

            // vDataRuntimeGrid gets the same column count so matrix cells line up under the header
            // columns.
            for (int i = 0; i < bottomGridData.Count(); i++)
            {
                hHeaderRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
                vDataRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
                hSumRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
                hPercentRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            // Row 0 holds the 1-based index and row 1 the item name.
            hHeaderRuntimeGrid.RowDefinitions.Add(new RowDefinition());
            hHeaderRuntimeGrid.RowDefinitions.Add(new RowDefinition());

            double sumPercent = 0;
            for (int i = 0; i < bottomGridData.Count(); i++)
            {
                Tuple<string, double> bottomGridItem = bottomGridData[i];

                string gridItemName = bottomGridItem.Item1;
                double itemCount = bottomGridItem.Item2;


                Border indexBorder = getBottomGridItemBorder((i + 1).ToString(), fontSize);
                Border alphabetBorder = getBottomGridItemBorder(gridItemName, fontSize);

                hHeaderRuntimeGrid.Children.Add(indexBorder);
                hHeaderRuntimeGrid.Children.Add(alphabetBorder);

                Grid.SetColumn(indexBorder, i);
                Grid.SetColumn(alphabetBorder, i);

                Grid.SetRow(indexBorder, 0);
                Grid.SetRow(alphabetBorder, 1);

                Border hSumTextBorder = getBottomGridItemBorder(itemCount.ToString(), fontSize);
                hSumRuntimeGrid.Children.Add(hSumTextBorder);

                Grid.SetColumn(hSumTextBorder, i);

                // The cell shows the running total, not the item's own share: counts 50, 30, 20
                // (sum 100) display 50.0, 80.0, 100.0 with "F1" formatting.
                double percent = itemCount / sum * 100;
                sumPercent += percent;

                Border hPercentTextBorder = getBottomGridItemBorder(sumPercent.ToString("F1"), fontSize);
                hPercentRuntimeGrid.Children.Add(hPercentTextBorder);

                Grid.SetColumn(hPercentTextBorder, i);
            }

            hSumTotalTextBlock.Text = sum.ToString();
            // Final cumulative percent, which is 100.0 up to floating-point rounding when sum is
            // non-zero.
            hPercentTotalTextBlock.Text = sumPercent.ToString("F1");

            for (int i = 0; i < verticalItemList.Count(); i++)
            {
                vHeaderRuntimeGrid.RowDefinitions.Add(new RowDefinition());
                vDataRuntimeGrid.RowDefinitions.Add(new RowDefinition());
                vSumRuntimeGrid.RowDefinitions.Add(new RowDefinition());
            }

            vHeaderRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());   // for alphabet
            vHeaderRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());   // for name

            for (int i = 0; i < verticalItemList.Count(); i++)
            {
                ResultPareto.HorizonItemList verticalItem = verticalItemList[i];

                // Rows 0 to 5 are lettered A to F; later rows get an empty label.
                Border alphabetBorder = getBottomGridItemBorder(getAlphabet(i), fontSize);
                Border nameBorder = getBottomGridItemBorder(verticalItem.verticalName, fontSize);

                vHeaderRuntimeGrid.Children.Add(alphabetBorder);
                vHeaderRuntimeGrid.Children.Add(nameBorder);

                Grid.SetRow(alphabetBorder, i);
                Grid.SetRow(nameBorder, i);

                Grid.SetColumn(nameBorder, 1);

                for (int j = 0; j < verticalItem.items.Count(); j++)
                {
                    ResultPareto.HorizonItem hItem = verticalItem.items[j];

                    int col = 0;
                    try
                    {
                        // Columns are found by matching the header name, and the header's Item2 is
                        // the column index. Single throws when no header or more than one header
                        // matches. In that case the value goes to the column at index
                        // ResultPareto.maxGridItemCount - 1.
                        col = hHeaders.Where(z => z.Item1.Equals(hItem.horizonName)).Single().Item2;
                    }
                    catch (Exception)
                    {
                        col = ResultPareto.maxGridItemCount - 1;
                    }

                    Border dataBorder = getBottomGridItemBorder(hItem.value.ToString(), fontSize);
                    vDataRuntimeGrid.Children.Add(dataBorder);

                    Grid.SetRow(dataBorder, i);
                    Grid.SetColumn(dataBorder, col);
                }

                // Adds an empty bordered cell at every header column this row left blank, so grid
                // lines appear for each cell. Each check scans all children of vDataRuntimeGrid.
                for (int j = 0; j < hHeaders.Count(); j++)
                {
                    if (!isExistBorder(vDataRuntimeGrid, i, j))
                    {
                        Border dataBorder = getBottomGridItemBorder(string.Empty, 10);
                        vDataRuntimeGrid.Children.Add(dataBorder);

                        Grid.SetRow(dataBorder, i);
                        Grid.SetColumn(dataBorder, j);
                    }
                }

                // The row total includes values placed in the fallback column.
                Border vSumBOrder = getBottomGridItemBorder(verticalItem.items.Select(z => z.value).Sum().ToString(), fontSize);
                vSumRuntimeGrid.Children.Add(vSumBOrder);
                Grid.SetRow(vSumBOrder, i);
            }

        }

        /// <summary>
        /// Linear scan that compares each child's attached Row and Column. Children that are not
        /// Borders are ignored. An unpositioned Border reads as (0, 0), so callers set the position
        /// right after Add.
        /// </summary>
        bool isExistBorder(Grid grid, int row, int col)
        {
            foreach (var x in grid.Children)
            {
                Border container = x as Border;

                if (container != null)
                {
                    int r = Grid.GetRow(container);
                    int c = Grid.GetColumn(container);

                    if (r == row && c == col)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        string getAlphabet(int i)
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
        /// Builds one text cell used for headers, values and filler. The tooltip repeats the text
        /// so wrapped or clipped content can be read in full. Empty filler cells pass size 10,
        /// while data cells pass 12.
        /// </summary>
        Border getBottomGridItemBorder(string text, double fontSize = 10)
        {
            Border border = new Border();

            TextBlock alphabetTextBlock = new TextBlock();
            border.Child = alphabetTextBlock;

            border.BorderBrush = ResourceManager.IndigoSubGridBrush;
            border.BorderThickness = new Thickness(0.5);
            border.Padding = new Thickness(2, 0, 2, 0);

            alphabetTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            alphabetTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            alphabetTextBlock.Text = text;

            alphabetTextBlock.FontFamily = new FontFamily("Arial");
            alphabetTextBlock.FontSize = fontSize;
            alphabetTextBlock.Foreground = ResourceManager.IndigoSubTitleBrush;
            alphabetTextBlock.TextWrapping = TextWrapping.Wrap;

            ToolTip toolTip = new ToolTip();
            toolTip.Content = alphabetTextBlock.Text;
            alphabetTextBlock.ToolTip = toolTip;

            return border;
        }

        #region Init UI Elements
        /// <summary>
        /// Adjusts sizes by over = maxVerticalCount minus the number of vertical rows. For 4 rows,
        /// over = 2, so the chart row gets 30 - 6 = 24 star and the control height drops by 2 ×
        /// 32.957 ≈ 65.9. The third bLeftGrid row also loses 2 from its star value. With 6 rows
        /// nothing changes, and with more than 6, over is negative and the sizes grow.
        /// </summary>
        void initUIElements(ResultPareto results)
        {
            double oneGridHeight = 32.9571428571429;

            int current = results.pointsVerticalForGrid.Count();
            int over = maxVerticalCount - current;

            topGrid.RowDefinitions.Last().Height =
                new GridLength(30 - 3 * over, GridUnitType.Star);// 하단 표 표시로 인한 파레토부분 비율을 줄임.

            this.Height -= (oneGridHeight * over); // 파레토 이미지 지정된 크기 지정

            // Takes the third row definition, so bLeftGrid needs at least three rows.
            RowDefinition rdDistributionArea = bLeftGrid.RowDefinitions.Skip(2).First();

            double newHegith = rdDistributionArea.Height.Value - over;
            rdDistributionArea.Height = new GridLength(newHegith, GridUnitType.Star);

            bottomGrid.Background = ResourceManager.IndigoBackGroundBrush;

            // Runs before setBottomGrid adds runtime cells, so only XAML-declared elements are
            // restyled here; runtime cells get the same brushes from getBottomGridItemBorder.
            var labels = MainWindow.FindVisualChildren<TextBlock>(bottomGrid);
            foreach (var label in labels)
            {
                label.Foreground = ResourceManager.IndigoSubTitleBrush;
            }

            var borders = MainWindow.FindVisualChildren<Border>(bottomGrid);
            foreach (var border in borders)
            {
                border.BorderBrush = ResourceManager.IndigoSubGridBrush;
                border.BorderThickness = new Thickness(0.5);
            }

            horizonHeaderBorder.BorderBrush = ResourceManager.IndigoBackGroundBrush;
            verticalHeaderBorder.BorderBrush = ResourceManager.IndigoBackGroundBrush;

            halfBorder.BorderBrush = ResourceManager.TextBoxBorderBrush;
            halfBorder.BorderThickness = new Thickness(0.5);

            gridUpperLeftPath.Stroke = ResourceManager.IndigoSubGridBrush;
            gridUpperLeftPath.StrokeThickness = 0.5;
        }
        #endregion

        #region setChartDesign
        /// <summary>
        /// Builds three series over the Pareto items. lbs holds every bar, lbsSecond holds at most
        /// the first two, and ls is the cumulative line. The axes and series are styled by
        /// ChartManager and then attached to the chart.
        /// </summary>
        void setParetoDesign(ResultPareto results, int inputDataCountIndex, ChartXY chartXY)
        {
            var chart = paretoPlot;

            IList<Tuple<string, double>> bottomGridData = results.pointsParetoForGrid;

            ParetoLeftLinearAxis yAxis = new ParetoLeftLinearAxis();
            LinearAxis xAxis = new LinearAxis();
            LinearAxis yAxis2 = new LinearAxis();

            LinearBarSeries lbs = new LinearBarSeries();
            LinearBarSeries lbsSecond = new LinearBarSeries();

            LineSeries ls = new LineSeries();

            double sum = bottomGridData.Select(x => x.Item2).Sum();

            var percentLimit = results.userInput.etcPercent;

            string attribute = results.userInput.attribute;

            List<QdaDataPoint> dataPoints = new List<QdaDataPoint>();
            for (int i = 0; i < bottomGridData.Count(); i++)
            {
                var bottomGridItem = bottomGridData[i];
                var gridItemName = bottomGridItem.Item1;
                // Each point stores its own share of the total, e.g. 30 of 100 gives 30.
                var percentage = (bottomGridItem.Item2 / sum) * 100;
                dataPoints.Add(new QdaDataPoint(i + 1, bottomGridItem.Item2, 0, 0, percentage, "", attribute, gridItemName));
            }

            lbs.ItemsSource = dataPoints;

            List<QdaDataPoint> dataPointsSecond = new List<QdaDataPoint>();
            for (int i = 0; i < bottomGridData.Count(); i++)
            {
                // Stops after indices 0 and 1, so lbsSecond has at most two points overlaying the
                // first two bars.
                if (i > 1)
                    break;

                var bottomGridItem = bottomGridData[i];
                var gridItemName = bottomGridItem.Item1;
                var percentage = (bottomGridItem.Item2 / sum) * 100;
                dataPointsSecond.Add(new QdaDataPoint(i + 1, bottomGridItem.Item2, 0, 0, percentage, "", attribute, gridItemName));
            }

            lbsSecond.ItemsSource = dataPointsSecond;

            // Offsets each line point half an X unit right of its bar, so the point for bar X = 1
            // sits at 1.5.
            double dSecond = 0.5;
            double dPercent = 0;
            List<QdaDataPoint> secondaryAxisDataPoints = new List<QdaDataPoint>();

            foreach (var z in dataPoints)
            {
                // dPercent accumulates counts, not percents: counts 50, 30, 20 give line points
                // (1.5, 50, 50%), (2.5, 80, 80%) and (3.5, 100, 100%).
                dPercent += z.Y;

                double percendAdded = (dPercent / sum) * 100;
                double yValue = dPercent;

                secondaryAxisDataPoints.Add(new QdaDataPoint(z.X + dSecond, yValue, 0, 0, percendAdded, "", attribute, ""));
            }

            ls.ItemsSource = secondaryAxisDataPoints;

            ChartXY axisXY;
            // For index 0, X spans 1 to n and Y spans 0 to the total count, so the cumulative line
            // ends at the top of the axis. Min and Max throw on an empty item list.
            if (inputDataCountIndex == 0)
            {
                axisXY = new ChartXY(
                    dataPoints.Select(x => x.X).Min(),
                    dataPoints.Select(x => x.X).Max(),
                    0,
                    dataPoints.Select(x => x.Y).Sum()
                    );
            }
            else
            {
                axisXY = chartXY;
            }

            // Indexes other than 0, 1 and 2 leave chartTitle at its previous value unless the user
            // supplied a title.
            if (inputDataCountIndex == 0)
            {
                chartTitle = $"파레토도";
            }
            else if (inputDataCountIndex == 1)
            {
                    chartTitle = $"표본 1 파레토도";
            }
            else if (inputDataCountIndex == 2)
            {
                    chartTitle = $"표본 2 파레토도";
            }

            // A non-empty user title replaces the generated one.
            chartTitle = string.IsNullOrEmpty(results.userInput.title)
                ? chartTitle
                : results.userInput.title;


            ChartManager.setIndigoParetoStyle(chart, lbs, lbsSecond, ls, yAxis, yAxis2, xAxis, axisXY, chartTitle);
            // Both bar series share one tracker key, and the line uses a separate one.
            lbs.TrackerKey = "ParetoBarTrackerKey";
            lbsSecond.TrackerKey = lbs.TrackerKey;


            ls.TrackerKey = "ParetoLineTrackerKey";


            yAxis.Title = attribute;
            // The secondary axis stays in the chart but its label text is drawn transparent.
            yAxis2.TextColor = Colors.Transparent;

            chart.Subtitle = string.Empty;

            // OxyPlot renders series in insertion order, so lbsSecond draws over lbs and the line
            // over both.
            chart.Series.Add(lbs);
            chart.Series.Add(lbsSecond);
            chart.Series.Add(ls);

            chart.Axes.Add(yAxis);
            chart.Axes.Add(yAxis2);
            chart.Axes.Add(xAxis);
        }
        #endregion
    }
}
