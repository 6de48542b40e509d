/*
 * Builds a WPF summary view for a ResultPareto. The view has a bar grid of per-category totals, an
 * OxyPlot pie chart, an embedded ParetoChartPlotUserControl and a Korean summary sentence. The
 * constructor first sizes the rows and recolours the named XAML parts. It then fills the pie,
 * builds the animated bars, hosts the plot control and writes the sentence. Each step reads its
 * own list from the results object and writes to its own XAML elements. The steps share only the
 * layout constants and the ResourceManager brushes.
 */
using CommonLibrary;
using OxyPlot;
using OxyPlot.Series;
using PieSeries = OxyPlot.Series.PieSeries;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;

namespace QI4A
{
    /// <summary>
    /// Interaction logic for ParetoChartUserControl.xaml
    /// </summary>
    
    public partial class ParetoChartUserControl : UserControl
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Resolved while the field initialises, so building this control throws if the application
        /// does not have exactly one MainWindow open, since Single throws on zero or several
        /// matches.
        /// </summary>
        MainWindow mainWindow = System.Windows.Application.Current.Windows.OfType<MainWindow>().Single();

        IList<string> mainDefectHorizon = new List<string>();
        IList<string> mainDefectVertical = new List<string>();
        IList<string> mainDefectPie = new List<string>();
        Tuple<int, int> minaDefectPercent = new Tuple<int, int>(0, 0);

        /// <summary>
        /// Row count the layout is designed for; initUIElements shrinks or grows the control by the
        /// difference between this and the actual number of vertical categories.
        /// </summary>
        const int maxVerticalCount = 6;
        /// <summary>
        /// initUIElements divides this by ten to get the height removed or added per missing or
        /// extra category row.
        /// </summary>
        const double bottomGridHeight = 329.571428571429;

        public UserControl paretoUserControl;


        // 저장된 프로젝트의 결과를 다시 열 때 MainWindow.rebuildView가 찾는 파라미터 하나인 생성자
        public ParetoChartUserControl(ResultPareto results) : this(results, 0, null) { }

        /// <summary>
        /// inputDataCountIndex and chartXY are only passed on to the embedded plot control.
        /// initUIElements runs first so the row heights are set before the later steps add the pie,
        /// the bars and the text.
        /// </summary>
        public ParetoChartUserControl(ResultPareto results, int inputDataCountIndex = 0, ChartXY chartXY = null)
        {
            InitializeComponent();
            this.DataContext = this;

            initUIElements(results);
            setPieChartDesign(results);
            setBottomRightGraphGrid(results);
            paretoUserControl = new ParetoChartPlotUserControl(results, inputDataCountIndex, chartXY);
            paretoChartPlot.Content = paretoUserControl;

            resultsTextBlock.Text = setMainDefect(results);

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(delegate ()
            {
            }));
        }

        /// <summary>
        /// Adds one row per entry of pointsVerticalForGrid, each a two-column grid whose first
        /// column's star width is that entry's share of the grand total. For example, totals 30 and
        /// 10 give 0.75* and 0.25* for the first row and 0.25* and 0.75* for the second. Any
        /// exception is logged and swallowed, so rows added before the failure stay on screen.
        /// </summary>
        void setBottomRightGraphGrid(ResultPareto results) 
        {
            try
            {
                var list = results.pointsVerticalForGrid;

                // row definition
                for (int i = 0; i < list.Count(); i++)
                {
                    bRightGraphGrid.RowDefinitions.Add(new RowDefinition());
                }

                List<Tuple<string, double>> convertingList = new List<Tuple<string, double>>();
                foreach (var x in list)
                {
                    // Each entry is reduced to its name and the sum of its item values.
                    Tuple<string, double> convertingElement = new Tuple<string, double>(x.verticalName, x.items.Select(z => z.value).Sum());
                    convertingList.Add(convertingElement);
                }

                Storyboard storyboard = new Storyboard();
                Duration duration = new Duration(TimeSpan.FromMilliseconds(2000));
                CubicEase cubicEase = new CubicEase() { EasingMode = EasingMode.EaseIn };

                var totalSum = convertingList.Select(x => x.Item2).Sum();
                for (int itemi = 0; itemi < convertingList.Count(); itemi++)
                {
                    var point = convertingList[itemi];
                    string xVerticalName = point.Item1;
                    double xSum = point.Item2;

                    // When totalSum is zero, percent is NaN and the GridLength constructor rejects
                    // it, so the exception ends up in the catch below.
                    double percent = xSum / totalSum;

                    System.Windows.Media.Brush colorBrush;
                    // Rows at index 0 and 1 get the first colour and every later row gets the
                    // second.
                    if (itemi <= 1)
                    { 
                        colorBrush = ResourceManager.ParetoPlotDataFirstColorBrush;
                    }
                    else
                    {
                        colorBrush = ResourceManager.ParetoPlotDataSecondColorBrush;
                    }

                    Grid grid = new Grid();
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                    grid.ColumnDefinitions.Add(new ColumnDefinition());
                    var firstColumnRow = grid.ColumnDefinitions.First();
                    var secondColumnRow = grid.ColumnDefinitions.Last();
                    // The two star widths always add up to 1, so the filled rectangle in the first
                    // column covers exactly percent of the row width.
                    firstColumnRow.Width = new GridLength(percent, GridUnitType.Star);
                    secondColumnRow.Width = new GridLength(1 - percent, GridUnitType.Star);

                    Rectangle rectangle = new Rectangle();
                    rectangle.Fill = colorBrush;
                    rectangle.StrokeThickness = 1;
                    rectangle.Stroke = ResourceManager.ParetoPlotLineBrush;
                    ToolTip toolTip = new ToolTip();
                    toolTip.Content = xVerticalName + ": " + xSum.ToString() + ", Percent: " + (percent*100).ToString("0.#") + "%";
                    rectangle.ToolTip = toolTip;

                    grid.Children.Add(rectangle);
                    bRightGraphGrid.Children.Add(grid);
                    Grid.SetRow(grid, itemi);

                    // Both columns' MaxWidth is animated from 0 to 2000 over two seconds with an
                    // ease-in curve. The bars appear to grow as the cap rises, while the star
                    // ratio keeps their final proportions.
                    for (int columnDefinitionIndex = 0; columnDefinitionIndex < 2; columnDefinitionIndex++)
                    {
                        ColumnDefinition columnDefinition = columnDefinitionIndex == 0 ? firstColumnRow : secondColumnRow;
                        DoubleAnimation doubleAnimation = new DoubleAnimation();
                        doubleAnimation.EasingFunction = cubicEase;
                        doubleAnimation.Duration = duration;
                        doubleAnimation.From = 0;
                        doubleAnimation.To = 2000;
                        Storyboard.SetTarget(doubleAnimation, (ColumnDefinition)columnDefinition);
                        Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("(ColumnDefinition.MaxWidth)"));
                        storyboard.Children.Add(doubleAnimation);
                    }
                }
                // A single storyboard holds the animations of every row, so all bars grow
                // together.
                storyboard.Begin();

                // Axis labels show zero, half and the full total; a total of 40 gives "0", "20"
                // and "40".
                bRightFirstTextBlock.Text = "0";
                bRightSecondTextBlock.Text = (totalSum / 2).ToString("0.#");
                bRightThirdTextBlock.Text = totalSum.ToString();
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Returns true as soon as any Border child of the grid sits at the given row and column,
        /// and false if none does or the grid has no Border children.
        /// </summary>
        bool isExistBorder(Grid grid, int row, int col)
        {
            foreach (Object child in grid.Children)
            {
                Border border = child as Border;
                if (border != null)
                {
                    int brow = Grid.GetRow(border);
                    int bcol = Grid.GetColumn(border);
                    
                    if ((brow == row) && (bcol == col))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Maps indices 0 to 5, the same range as maxVerticalCount, to letters; any other index
        /// yields an empty string.
        /// </summary>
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
                    return String.Empty;
            }
        }

        /// <summary>
        /// Builds a bordered, centred and wrapping text cell. The tooltip repeats the text so that
        /// a cell too narrow for its wrapped text can still be read in full.
        /// </summary>
        Border getBottomGridItemBorder(string text, double fontSize = 10)
        {
            Border border = new Border();
            TextBlock textBlock = new TextBlock();
            border.Child = textBlock;
            border.BorderBrush = ResourceManager.IndigoSubGridBrush;
            border.BorderThickness = new Thickness(0.5);
            border.Padding = new Thickness(2, 0, 2, 0);
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            textBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            textBlock.Text = text;
            textBlock.FontFamily = new System.Windows.Media.FontFamily("Arial");
            textBlock.FontSize = fontSize;
            textBlock.Foreground = ResourceManager.IndigoSubTitleBrush;
            textBlock.TextWrapping = TextWrapping.Wrap;

            ToolTip toolTip = new ToolTip();
            toolTip.Content = textBlock.Text;
            textBlock.ToolTip = toolTip;

            return border;
        }

        /// <summary>
        /// step is how many category rows fewer than six are present. For example, a count of 4
        /// gives step 2: the last topGrid row becomes 24*, the control loses 2 × bottomGridHeight /
        /// 10 in height, and the bar area row becomes 4*. A count above six makes step negative, so
        /// these values grow instead.
        /// </summary>
        void initUIElements(ResultPareto results)
        {
            double rowHeightPMax = bottomGridHeight / 10;

            // bottomGrid (Pareto X Y)
            var list = results.pointsVerticalForGrid;
            int count = list.Count();
            int step = maxVerticalCount - count;
            var secondRowDef = topGrid.RowDefinitions;
            secondRowDef.Last().Height = new GridLength(30 - (3 * step), GridUnitType.Star);

            this.Height -= (rowHeightPMax * step);

            // bottomRightGrid (Pareto Horizon)
            int a = maxVerticalCount - step;
            var trd = bRightGrid.RowDefinitions.Skip(1).First();
            trd.Height = new GridLength(a, GridUnitType.Star);
            // With no categories the bar header is hidden, the bar row gets 0* and the topGrid row
            // gets 12*.
            if (count == 0)
            {
                this.bRightHeaderGrid.Visibility = Visibility.Hidden;
            }

            upperRightGrid.Background = ResourceManager.IndigoBackGroundBrush;
            bRightGrid.Background = ResourceManager.IndigoBackGroundBrush;
            piePlotView.Background = ResourceManager.IndigoBackGroundBrush;

            // Recolours the TextBlocks and Borders that FindVisualChildren finds inside these
            // grids when this runs; bars and cells created later set their own brushes.
            foreach (TextBlock textBlock in MainWindow.FindVisualChildren<TextBlock>(upperRightGrid))
            {
                textBlock.Foreground = ResourceManager.IndigoSubTitleBrush;
            }
            foreach (TextBlock textBlock in MainWindow.FindVisualChildren<TextBlock>(bRightGrid))
            {
                textBlock.Foreground = ResourceManager.IndigoSubTitleBrush;
            }
            foreach (Border border in MainWindow.FindVisualChildren<Border>(upperRightGrid))
            {
                border.BorderBrush = ResourceManager.TextBoxBorderBrush;
                border.BorderThickness = new Thickness(0.5);
            }
            foreach (Border border in MainWindow.FindVisualChildren<Border>(bRightGrid))
            {
                border.BorderBrush = ResourceManager.IndigoSubGridBrush;
                border.BorderThickness = new Thickness(0.5);
            }
            this.bottomRightHalfPercentBorder.BorderBrush = ResourceManager.IndigoSubGridBrush;
            this.halfBorder.BorderBrush = ResourceManager.TextBoxBorderBrush;
            this.halfBorder.BorderThickness = new Thickness(0.5);
        }

        /// <summary>
        /// With zero or one point no model is assigned, so the pie view stays empty; otherwise
        /// slices are added in the order of pointsPie.
        /// </summary>
        void setPieChartDesign(ResultPareto results)
        {
            var points = results.pointsPie;

            if (points.Count() <= 1)
            {
                return;
            }
            OxyPlot.Wpf.PlotView plotView = this.piePlotView;
            PlotModel plotModel = new PlotModel();
            PieSeries ps = new PieSeries();

            foreach (var point in points)
            {
                ps.Slices.Add(new PieSlice(point.Item1, point.Item2));
            }

            // Styling is applied through ChartManager before the series is added to the model and
            // the model is handed to the view.
            ChartManager.setParetoPieStyle(plotView, plotModel, ps);

            plotModel.Series.Add(ps);
            plotView.Model = plotModel;

            // The title shows the user's pie-chart field, and the subtitle shows the number of
            // slices as the count of top items.
            pieChartTitleTextBlock.Text = $"원 그래프 : {results.userInput.pieChart}";
            pieChartUpperTextBlock.Text = $"상위 {ps.Slices.Count()}개 항목";
        }

        /// <summary>
        /// Builds the Korean summary sentence from the first two Pareto points, the first two
        /// vertical categories and the first pie point, taken in the order each list is enumerated.
        /// Each value is turned into a percentage of its own list's total. The two summed Pareto
        /// shares and vertical shares become the occupancy range in the sentence. For example,
        /// Pareto shares 40% and 25% give 65%, and vertical shares 30% and 20% give 50%, so the
        /// sentence reads "50~65%".
        /// </summary>
        string setMainDefect(ResultPareto results)
        {
            // text starts as null, and appending a string to null yields just that string, so the
            // method returns the builder's contents.
            string text = null;
            var pointsPareto = results.pointsPareto;
            var pointsVertical = results.pointsVertical;
            var pointsPie = results.pointsPie;

            var convertedPointsPareto = new List<Tuple<string, double>>();
            var convertedPointsVertical = new List<Tuple<string, double>>();
            var convertedPointsPie = new List<Tuple<string, double>>();

            var pointsParetoSum = pointsPareto.Select(x => x.Item2).Sum();
            var pointsVerticalSum = pointsVertical.Select(x => x.items.Select(z => z.value).Sum()).Sum();
            var pointsPieSum = pointsPie.Select(x => x.Item2).Sum();

            StringBuilder resultSb = new StringBuilder();
            int count = 0;
            foreach (var point in pointsPareto)
            {
                count += 1;
                // Stops after two points, so at most two Pareto entries are kept; the vertical
                // loop below uses the same cap, and the pie loop keeps one.
                if (count > 2)
                {
                    break;
                }
                var convertedPoint = point.Item2 / pointsParetoSum * 100;
                convertedPointsPareto.Add(new Tuple<string, double>(point.Item1, convertedPoint));
            }
            count = 0;
            foreach (var point in pointsVertical)
            {
                count += 1;
                if (count > 2)
                {
                    break;
                }
                var convertedPoint = point.items.Select(z => z.value).Sum() / pointsVerticalSum * 100;
                convertedPointsVertical.Add(new Tuple<string, double>(point.verticalName, convertedPoint));
            }
            count = 0;
            foreach (var point in pointsPie)
            {
                count += 1;
                if (count > 1)
                {
                    break;
                }
                var convertedPoint = point.Item2 / pointsPieSum * 100;
                convertedPointsPie.Add(new Tuple<string, double>(point.Item1, convertedPoint));
            }

            double sliderMinValue = Math.Min(convertedPointsPareto.Select(x => x.Item2).Sum(), convertedPointsVertical.Select(x => x.Item2).Sum());
            double sliderMaxValue = Math.Max(convertedPointsPareto.Select(x => x.Item2).Sum(), convertedPointsVertical.Select(x => x.Item2).Sum());

            bool isVerticalExist = convertedPointsVertical.Count() > 0 ? true : false;
            bool isPieExist = convertedPointsPie.Count() > 0 ? true : false;

            // Without vertical data its sum is 0, so the minimum is 0 and only the maximum, the
            // Pareto share, is printed. The same single value is printed when both sums match.
            if ((!isVerticalExist) || (sliderMinValue == sliderMaxValue))
            {
                resultSb.Append("전체 점유율 중 " + sliderMaxValue.ToString("0.") + "% 에 해당하는 ");
            }
            else
            {
                resultSb.Append("전체 점유율 중 " + sliderMinValue.ToString("0.") + "~" + sliderMaxValue.ToString("0.") + "% 에 해당하는 ");
            }
            resultSb.Append(results.userInput.horizontal + "은(는) ");
            convertedPointsPareto.ForEach(x =>
            {
                resultSb.Append("[" + x.Item1 + "] ");
            });
            // With neither vertical nor pie data, the sentence ends right after the horizontal
            // items.
            if ((!isVerticalExist) && (!isPieExist))
            {
                resultSb.Append("임을 알 수 있다.");
                text += resultSb.ToString();
                return text;
            }
            // From here the sentence continues with a connective, followed by the vertical part,
            // the pie part, or both.
            resultSb.Append("이고 ");
            if (isVerticalExist)
            {       
                resultSb.Append(results.userInput.vertical + "은(는) ");
                convertedPointsVertical.ForEach(x =>
                {
                    resultSb.Append("[" + x.Item1 + "] ");
                });
                resultSb.Append("이며 ");
            }
            if (isPieExist)
            {
                resultSb.Append("가장 점유율이 높은 ");
                resultSb.Append(results.userInput.pieChart + "항목은 ");
                convertedPointsPie.ForEach(x =>
                {
                    resultSb.Append("[" + x.Item1 + "] ");
                });
            }
            else
            {
                // Without a pie part, the "이며 " connector left after the vertical items is
                // removed. Replace removes every occurrence of it anywhere in the builder,
                // including any inside the item names.
                resultSb.Replace("이며 ", String.Empty);
            }
            resultSb.Append("임을 알 수 있다.");
            text += resultSb.ToString();
            return text;
        }
    }
}
