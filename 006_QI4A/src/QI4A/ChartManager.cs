/*
 * Builds and styles the OxyPlot charts shown in the application's chart windows, and converts raw
 * values into chart-ready points. Window setup wires a keyboard shortcut layer, and initPlot
 * replaces OxyPlot's default mouse gestures with hover-only tracking and a drag cursor. The
 * set*Style methods each take a plot or model together with series and axes the caller has already
 * created, and apply one colour and font scheme from ResourceManager. Most of them size the axes
 * from a ChartXY range and a step from getMajorStep. setIndigoBoxChartAndLineStyle,
 * setIndigoScatterStyle, setBarChartStyle and setPieStyle also add the series and axes to the
 * plot; the other style methods leave that to the caller. The conversion methods block on the main
 * window's web client to get histogram bins or box-plot statistics.
 */
#nullable disable
using CefSharp;

using CommonQILibrary;


using MahApps.Metro.Controls;

using Newtonsoft.Json;

using NLog;

using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using QI4A.Properties;
using QIApiServer.WebClient;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Point = System.Windows.Point;
using VerticalAlignment = System.Windows.VerticalAlignment;
using RadioButton = System.Windows.Controls.RadioButton;
using LineSeries = OxyPlot.Wpf.LineSeries;
using ScatterSeries = OxyPlot.Wpf.ScatterSeries;
using ColumnSeries = OxyPlot.Wpf.ColumnSeries;
using BoxPlotSeries = OxyPlot.Wpf.BoxPlotSeries;
using LinearBarSeries = OxyPlot.Wpf.LinearBarSeries;
using LinearAxis = OxyPlot.Wpf.LinearAxis;
using CategoryAxis = OxyPlot.Wpf.CategoryAxis;
using PointAnnotation = OxyPlot.Wpf.PointAnnotation;
using PieSeries = OxyPlot.Series.PieSeries;
using PieSlice = OxyPlot.Series.PieSlice;
using ScatterPoint = OxyPlot.Series.ScatterPoint;
using BoxPlotItem = OxyPlot.Series.BoxPlotItem;

namespace QI4A
{
    /// <summary>
    /// A sealed singleton with a private constructor, yet every working member is static. Callers
    /// use ChartManager.method directly, and the instance reachable through instatnce carries no
    /// state of its own. All shared state sits in static fields: the logger, the drag start point,
    /// the main window reference and the one context menu. That state is shared by every plot and
    /// window that uses this class.
    /// </summary>
    public sealed class ChartManager
    {
        #region Instance 선언
        // 이 인스턴스에 접근하는 방법이 static밖에 없으니, 이 instance변수도 static이어야함.
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static initializers run in textual order, so this instance exists before mainWindow and
        /// plotContextMenu are resolved. The constructor is empty, so that order does not matter
        /// here.
        /// </summary>
        private static readonly ChartManager instance = new ChartManager();
        private ChartManager() { }
        /// <summary>
        /// Returns the single instance created at type initialization. No static method in this
        /// class reads it.
        /// </summary>
        public static ChartManager instatnce
        {
            get { return instance; }
        }
        /// <summary>
        /// One drag origin for the whole application, not one per plot. It is set by whichever plot
        /// last received a left button press and read by IsDragGesture during mouse moves. Two
        /// plots dragged at once would share this point.
        /// </summary>
        private static Point dragStartPoint { get; set; }
        #endregion

        /// <summary>
        /// Resolved once, the first time any member of ChartManager is touched. LINQ Single throws
        /// unless exactly one MainWindow is open at that moment. This class must therefore not be
        /// used before the main window exists, or while a second MainWindow is open. The reference
        /// is later used for resource lookups and for the WebClient calls.
        /// </summary>
        private static MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// One ContextMenu instance shared by every plot that addContextMenu is applied to. Its
        /// items are added by init, so the menu is empty until init has run.
        /// </summary>
        private static ContextMenu plotContextMenu = new System.Windows.Controls.ContextMenu();

        /// <summary>
        /// Adds the Copy Graph item to the shared menu. Every call adds another item, so this must
        /// run exactly once, before any plot shows the menu.
        /// </summary>
        public static void init()
        {
            var copyGraphMenuItem = new MenuItem() { Header = "Copy Graph" };
            copyGraphMenuItem.Click += plotContextMenu_CopyGraph_Click;
            plotContextMenu.Items.Add(copyGraphMenuItem);
        }

        /// <summary>
        /// Compares the current pointer position with dragStartPoint, using the system drag
        /// thresholds on each axis separately. Movement beyond the threshold on either axis alone
        /// counts as a drag. For example, a pure vertical move that exceeds
        /// MinimumVerticalDragDistance qualifies even when X has not changed. Both points must be
        /// in the same coordinate space, and the callers in initPlot pass positions relative to the
        /// window (GetPosition(null)).
        /// </summary>
        public static bool IsDragGesture(Point point)
        {
            var hGesture = Math.Abs(point.X - dragStartPoint.X) > SystemParameters.MinimumHorizontalDragDistance;
            var yGesture = Math.Abs(point.Y - dragStartPoint.Y) > SystemParameters.MinimumVerticalDragDistance;

            return hGesture || yGesture;
        }
        //.. base window에 대한 각종 이벤트 추가
        public static void initChartWindow(Window window)
        {
            // Only sets the window icon from ResourceManager; no events are attached here despite
            // the method's surrounding comment.
            window.Icon = ResourceManager.chartIcon;
        }

        /// <summary>
        /// Shrinks the window only on screens narrower than 1300 device-independent units. It
        /// should run after the window's designed Width and Height are set and before it is first
        /// shown.
        /// </summary>
        public static void initChartWindowSize(Window window)
        {
            // 윈도우 지원 사이즈보다 작은 경우, 최초 실행 사이즈를 줄임
            if (SystemParameters.MaximizedPrimaryScreenWidth < 1300)
            {
                // Width and height are scaled by different factors. For example, a 1200×900 window
                // becomes 960×630. On wider screens the designed size is kept unchanged.
                window.Width = window.Width * 0.8;
                window.Height = window.Height * 0.7 ;
            }
        }

        public static void initChartWindowEvent(Window window)
        {
            // PreviewKeyDown tunnels from the window down to the focused element. The shortcuts
            // therefore fire even when a plot or text box inside the window has focus.
            window.PreviewKeyDown += (s, e) =>
            {
                var w = s as Window;
                if (w == null) return;

                // Ctrl+W closes the window. The event is not marked handled, so the key press
                // continues to the focused child after Close has been requested.
                if (e.Key == Key.W && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    w.Close();
                }

                // Ctrl + C
                if (e.Key == Key.C && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    // Captures the first Grid that MainWindow.FindVisualChildren yields for this
                    // window, normally the outermost layout grid. First throws if the window
                    // contains no Grid.
                    ChartManager.captureGridImageToClipboard(MainWindow.FindVisualChildren<Grid>(w).First());

                    // Marking the event handled stops Ctrl+C from also reaching the focused
                    // control, such as a text box's own copy command. The clipboard then holds
                    // only the image.
                    e.Handled = true;
                    // The status message is posted after the clipboard write. It is not awaited,
                    // so the handler returns at once.
                    ResponseManager.SetStateTextAsync("클립보드에 이미지가 복사되었습니다.", StateTextType.NORMAL);
                }
            };
        }

        public static void initPlot(Plot plot, bool isDefaultStyle = true)
        {
            #region :::: SET PLOT TRACKER SETTING :::::::::::::

            // OxyPlot routes mouse gestures through this controller. The binding changes below
            // decide which interactions the plot still has.
            var actualController = plot.ActualController;

            // Default 설정 변경
            actualController.UnbindMouseDown(OxyMouseButton.Right, OxyModifierKeys.None);
            // Middle-button zoom is removed.
            actualController.UnbindMouseDown(OxyMouseButton.Middle, OxyModifierKeys.None);
            // Wheel zoom is removed, so the axis ranges set by the style methods stay fixed while
            // the user scrolls.
            actualController.UnbindMouseWheel(); // disable pan and zoom

            // Ctrl+right-button is removed as well, closing the modified variant of the pan
            // gesture.
            actualController.UnbindMouseDown(OxyMouseButton.Right, OxyModifierKeys.Control);
            // The default left-button tracker is unbound. Below, hovering shows tracker values
            // only when over data points, and left-button down is rebound to an empty command.
            // Left clicks then do nothing inside OxyPlot, while the WPF preview handlers further
            // down still see them for drag detection.
            actualController.UnbindMouseDown(OxyMouseButton.Left, OxyModifierKeys.None);

            // "QDAPlotTrackerStyle" 이 스타일에 해당 스타일 묶여져 있음.
            actualController.BindMouseEnter(PlotCommands.HoverPointsOnlyTrack);

            // 이벤트 해지 이벤트 만들고
            actualController.BindMouseDown(OxyMouseButton.Left, new DelegatePlotCommand<OxyMouseDownEventArgs>(
                (view, controller, args) =>
                {
                }));
            #endregion

            // QDAPlotTrackerStyle must exist in the main window's resources. FindResource throws
            // if the key cannot be found, so callers with their own style pass false.
            if (isDefaultStyle)
                plot.Style = (Style)mainWindow.FindResource("QDAPlotTrackerStyle");


            // Records where a left press started, in window coordinates. The next PreviewMouseMove
            // compares against this point.
            plot.PreviewMouseLeftButtonDown += (s, e) =>
            {
                dragStartPoint = e.GetPosition(null);
            };

            // The Hand cursor appears only once the pointer has moved past the drag threshold
            // while the left button is held. A simple click leaves the cursor unchanged.
            plot.PreviewMouseMove += (s, e) =>
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    if (IsDragGesture(e.GetPosition(null)))
                    {
                        Mouse.OverrideCursor = Cursors.Hand;
                    }
                }
            };

            plot.PreviewMouseUp += (s, e) =>
            {
                var obj = s as DependencyObject;
                if (obj == null) return;

                // Mouse.OverrideCursor is application-wide, so releasing any mouse button over
                // this plot restores the normal cursor everywhere. A release outside the plot does
                // not reach this handler, and the override can then persist until the next release
                // over a plot.
                Mouse.OverrideCursor = null;
            };
        }

        public static void addContextMenu(Plot plot)
        {
            // Assigns the shared menu rather than a copy, so all plots show the same items. Those
            // items come from init.
            plot.ContextMenu = plotContextMenu;
        }

        private static void plotContextMenu_CopyGraph_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's handler only writes a debug log entry; the image copy itself is done
            // by captureGridImageToClipboard, via Ctrl+C.
            log.Debug("CopyGraph EVENT");
        }

        public static void captureGridImageToClipboard(Grid grid)
        {
            // ActualWidth and ActualHeight are in device-independent units and are truncated to
            // whole pixels. For example, a grid 800.6 units wide renders 800 pixels wide. The grid
            // must already have been laid out, or these sizes are zero.
            int width = (int)grid.ActualWidth;
            int height = (int)grid.ActualHeight;

            // At 96 DPI one device-independent unit maps to one pixel, so the image has the grid's
            // logical size regardless of the monitor's scaling. Pbgra32 keeps the alpha channel,
            // so transparent areas stay transparent in the copy.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(width, height, 96d, 96d, PixelFormats.Pbgra32);
            renderTargetBitmap.Render(grid);

            // Replaces whatever is on the clipboard with the rendered bitmap.
            System.Windows.Clipboard.SetImage(renderTargetBitmap);
        }

        #region ::::: SET Chart Type with plot :::::
        /// <summary>
        /// Styles and assembles a box plot: box series, a line series drawn over it and a scatter
        /// series, with a numeric left axis and a category bottom axis. The left axis range comes
        /// from xy with a tenth of its height as margin. The caller must not have added these
        /// series or axes to the plot already, because this method adds them.
        /// </summary>
        public static void setIndigoBoxChartAndLineStyle(Plot plot, BoxPlotSeries boxSeries, LineSeries lineSeries
            , ScatterSeries scatterSeries, LinearAxis leftAxis, CategoryAxis bottomAxis, ChartXY xy, string chartTitle = "BOX CHART")
        {

            // set indigo theme
            #region ::::: SET PLOT ATTRIBUTE
            string titleFont = "Calibri";
            // Font names are passed as family names. If a font is not installed, WPF falls back to
            // a default family.
            string legendFont = "Franklin Gothic Medium";

            // The title is always overwritten. The default argument "BOX CHART" applies when the
            // caller omits chartTitle.
            plot.Title = chartTitle;
            plot.TitleColor = ResourceManager.IndigoTitleColor;
            plot.TitleFont = titleFont;
            plot.TitleFontSize = 24;

            // A null subtitle hides the subtitle line, while its colour and font are still set in
            // case a caller assigns text later.
            plot.Subtitle = null;
            plot.SubtitleColor = ResourceManager.IndigoSubTitleColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1);
            plot.PlotAreaBorderColor = ResourceManager.textBoxBorderColor;
            plot.TextColor = ResourceManager.IndigoSubTitleColor;
            plot.LegendTextColor = ResourceManager.IndigoSubTitleColor;
            plot.LegendTitleColor = ResourceManager.IndigoSubTitleColor;
            plot.LegendFont = legendFont;
            plot.LegendFontSize = 10;
            // Legend position and layout are configured, but IsLegendVisible is false just below,
            // so the legend stays hidden unless a caller turns it on.
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Horizontal;
            plot.LegendSymbolLength = 40;
            plot.IsLegendVisible = false;
            plot.DefaultFontSize = 10;

            plot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion

            // The grid step is picked from the height of the y range. For example, a height of 60
            // falls in the 50–100 band and gives a step of 10. A result of 0 means no band
            // matched, and the axis then keeps its automatic step.
            double majorStep = ChartManager.getMajorStep(xy.height);

            // Divisor for the vertical margin: one tenth of the y range is added above the top and
            // below the bottom.
            double yRange = 10;
            #region ::::: SET X_Y AXE ATTRIBUTE
            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = string.Empty;
            leftAxis.TextColor = ResourceManager.IndigoTextColor;
            leftAxis.TitleColor = ResourceManager.IndigoSubTitleColor;
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFont = titleFont;
            leftAxis.TicklineColor = ResourceManager.IndigoSubGridColor;
            // Inside ticks point into the plot area. The bottom axis below uses TickStyle.None, so
            // only the value axis shows ticks.
            leftAxis.TickStyle = OxyPlot.Axes.TickStyle.Inside;
            leftAxis.MinorTickSize = 0;
            leftAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            if (majorStep > 0)
            {
                leftAxis.MajorStep = majorStep;
            }

            // Worked example: yMin 20, yMax 80, height 60 gives a Maximum of 86 and a Minimum of
            // 14. The whiskers then never touch the plot border.
            leftAxis.Maximum = xy.yMax + xy.height / yRange;
            leftAxis.Minimum = xy.yMin - xy.height / yRange;


            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = string.Empty;
            bottomAxis.TextColor = ResourceManager.IndigoTextColor;
            bottomAxis.TitleColor = ResourceManager.IndigoSubTitleColor;
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFont = titleFont;
            bottomAxis.TicklineColor = ResourceManager.IndigoMainGridColor;
            bottomAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomAxis.AxisTitleDistance = 20;
            bottomAxis.MajorGridlineColor = Colors.Transparent;
            bottomAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // A category axis places one category per integer position, so a step of 1 labels
            // every box.
            bottomAxis.MajorStep = 1;
            #endregion

            #region ::::: SET SERIES ATTRIBUTE
            // Boxes take the first Pareto data colour as fill and the Indigo data colour as
            // outline.
            boxSeries.Fill = ResourceManager.ParetoPlotDataColor1;
            // Fill 색 바꾸기
            boxSeries.Stroke = ResourceManager.IndigoDataColor;

            // 딜레이트로 처리해도되지만, 도로 Bug 발생함.
            var trackerBuilder = new StringBuilder(null, 256);
            // The placeholders follow OxyPlot's box-plot tracker arguments, where {3} is the upper
            // whisker, {4} the third quartile, {5} the median, {6} the first quartile and {7} the
            // lower whisker. The lines are arranged from the lower quartile upward, and the last
            // line prints lower then upper whisker.
            trackerBuilder.AppendLine("25% 사분위수 = {6}");
            trackerBuilder.AppendLine("중앙값 = {5}");
            trackerBuilder.AppendLine("75% 사분위수 = {4}");
            trackerBuilder.Append("수염 = {7}, {3}");
            boxSeries.TrackerFormatString = trackerBuilder.ToString();

            lineSeries.Color = ResourceManager.IndigoDataColor;
            lineSeries.StrokeThickness = 1.8;
            lineSeries.MarkerType = MarkerType.Circle;
            lineSeries.MarkerSize = 4;
            lineSeries.MarkerFill = ResourceManager.IndigoBackGroundColor;
            lineSeries.MarkerStrokeThickness = 3.5;
            lineSeries.MarkerStroke = ResourceManager.IndigoDataColor;            
            // {4} is the Y value of the hovered point on the line series, shown with at most two
            // decimals.
            lineSeries.TrackerFormatString = "평균 = {4:0.##}";

            scatterSeries.MarkerType = MarkerType.Star;
            scatterSeries.MarkerStroke = ResourceManager.IndigoBlueDataColor;
            scatterSeries.MarkerFill = ResourceManager.IndigoBlueDataColor;
            scatterSeries.MarkerSize = 3;
            // {4} is the Y value of the hovered scatter point; in this chart that is an outlier
            // value.
            scatterSeries.TrackerFormatString = "값 : {4}";
            #endregion

            #region ::::: SET ASSEMBLE ::::::::::::::
            // Series are added in this order, so the line and the scatter markers are drawn over
            // the boxes.
            plot.Series.Add(boxSeries);
            plot.Series.Add(lineSeries);
            plot.Series.Add(scatterSeries);
            plot.Axes.Add(leftAxis);
            plot.Axes.Add(bottomAxis);
            #endregion
        }

        /// <summary>
        /// Styles a scatter series together with any number of line series on two linear axes. It
        /// does not add them to the plot, so the caller attaches the series and axes. With
        /// isSetXYBuffer false the axis ranges are left to OxyPlot's automatic scaling, and only
        /// the grid steps come from xy.
        /// </summary>
        public static void setIndigoScatterAndLineStyle(Plot plot, ScatterSeries scatterSeries, IList<LineSeries> lineSeriesContainer
            , LinearAxis leftAxis, LinearAxis bottomAxis, ChartXY xy, bool isSetXYBuffer = true, string chartTitle = "SCATTER CHART")
        {
            /*
                backGround : #FF292424
                plotAreaBorder : #FF52AB74
                title : #FFF9F4ED
                mainGrid : #FFD9D9D9
                subGrid : #FF5D5553
                shortTextColor : #FF978B84 > this
                longTextColor : #FFF9F4ED
                shortLegendColor : #FF978B84 > this
                longLegendColor : #FFF9F4ED
                pro indigo color : #FF0E005F
                step 1 dark blue : #FF1500B4
                step 2 blue : #FF0E005F
                step 3 light blue : #FF587CE1
                step 4 super light blue : #FF87B4E1
                #FF0E005F
                uclLcl : #FF52AB74
                Fill[blue] : #FF0661AA > this
                line[blue] : #FF5B7790 > this
                Fill[red] : #FFF31414 > this
                line[red] :  #FFEF1111 > this
                Fill[standard] : #FF7E7E7E
                line[standard] : #FF747474
            */
            #region ::::: SET PLOT BACKGROUND COLOR
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            // Colours are read once from ResourceManager so every element below uses the same
            // values within one call.
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lineColor = ResourceManager.ParetoPlotDataColor1;
            var borderColor = ResourceManager.IndigoBorderColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";


            #endregion
            #region ::::: SET PLOT ATTRIBUTE 
            // An empty or null chartTitle keeps whatever title the plot already has, unlike the
            // box and column styles, which always overwrite it.
            if (!string.IsNullOrEmpty(chartTitle))
            {
                plot.Title = chartTitle;
            }

            plot.TitleColor = titleTextColor;
            plot.TitleFont = titleFont;
            plot.TitleFontSize = 24;

            // The subtitle is set to a fixed placeholder text.
            plot.Subtitle = "SUB TITLE";
            plot.SubtitleColor = subTitleTextColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            plot.PlotAreaBorderColor = textBoxBorderColor;

            plot.LegendTextColor = subTitleTextColor;
            plot.LegendTitleColor = subTitleTextColor;
            plot.LegendFont = legendFont;
            plot.LegendFontSize = 10;
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.RightTop;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Vertical;
            plot.LegendBorderThickness = 1;
            plot.LegendBorder = textBoxBorderColor;
            // The legend is hidden even though its border and placement are configured above.
            plot.IsLegendVisible = false;
            plot.DefaultFontSize = 10;

            plot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE 
            // Both axes get a margin of one twentieth of their data span. For example, an x span
            // of 40 adds 2 on each side. This is half the relative margin used by the box chart.
            var yRange = 20;
            var xRange = 20;

            var xBuffer = xy.width / xRange;
            var yBuffer = xy.height / yRange;

            // Steps for the two axes are chosen independently from their own spans, so the x and y
            // grids can differ in spacing.
            var majorXStep = ChartManager.getMajorStep(xy.width);
            var majorYStep = ChartManager.getMajorStep(xy.height);

            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = string.Empty;
            leftAxis.TextColor = textColor;
            leftAxis.TitleColor = subTitleTextColor;
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFont = titleFont;
            leftAxis.TicklineColor = subGridColor;
            leftAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftAxis.MinorTickSize = 0;
            leftAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            // The non-short-circuit & evaluates both operands, which gives the same result as &&
            // for two booleans. A zero-span range, such as all points with equal Y, leaves Minimum
            // and Maximum unset so OxyPlot picks a range.
            if (yBuffer > 0 & isSetXYBuffer)
            {
                leftAxis.Minimum = xy.yMin - yBuffer;
                leftAxis.Maximum = xy.yMax + yBuffer;
            }

            if (majorYStep > 0)
            {
                leftAxis.MajorStep = majorYStep;
            }

            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = string.Empty;
            bottomAxis.TextColor = textColor;
            bottomAxis.TitleColor = subTitleTextColor;
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFont = titleFont;
            bottomAxis.TicklineColor = subGridColor;
            bottomAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomAxis.AxisTitleDistance = 20;
            bottomAxis.MajorGridlineColor = Colors.Transparent;
            bottomAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            // Same margin rule for the bottom axis. A zero width skips the explicit range here as
            // well.
            if (xBuffer > 0 & isSetXYBuffer)
            {
                bottomAxis.Minimum = xy.xMin - xBuffer;
                bottomAxis.Maximum = xy.xMax + xBuffer;
            }

            // A span outside every band of getMajorStep returns 0 and leaves the axis step
            // automatic.
            if (majorXStep > 0)
            {
                bottomAxis.MajorStep = majorXStep;
            }
            #endregion

            #region ::::: SET SERIES ATTRIBUTE
            scatterSeries.MarkerType = MarkerType.Circle;
            scatterSeries.MarkerFill = ResourceManager.IndigoDataColor;
            scatterSeries.MarkerSize = 3;
            // Doubled braces survive interpolation as literal OxyPlot placeholders: x-axis title
            // and X value, then y-axis title and Y value, on two lines.
            scatterSeries.TrackerFormatString = $"{{1}} : {{2}}{Environment.NewLine}{{3}} : {{4}}";

            // Every line series in the container gets the same colour and markers, so multiple
            // lines cannot be told apart by colour alone.
            foreach(var lineSeries in lineSeriesContainer)
            {
                lineSeries.Color = ResourceManager.ParetoPlotDataColor1;
                lineSeries.StrokeThickness = 1.5;
                lineSeries.MarkerType = MarkerType.Circle;
                lineSeries.MarkerSize = 4;
                lineSeries.MarkerFill = backGroundColor;
                lineSeries.MarkerStrokeThickness = 3.5;
                lineSeries.MarkerStroke = lineColor;
                lineSeries.TrackerFormatString = $"{{1}} : {{2}}{Environment.NewLine}{{3}} : {{4}}";
            }
            #endregion
        }

        /// <summary>
        /// Same axis and plot styling as the scatter-and-line variant, but for a single scatter
        /// series. This method also adds the series and both axes to the plot, so a caller must not
        /// add them again.
        /// </summary>
        public static void setIndigoScatterStyle(Plot plot, ScatterSeries scatterSeries
            , LinearAxis leftAxis, LinearAxis bottomAxis, ChartXY xy, bool isSetXYBuffer = true, string chartTitle = "SCATTER CHART")
        {
            /*
                backGround : #FF292424
                plotAreaBorder : #FF52AB74
                title : #FFF9F4ED
                mainGrid : #FFD9D9D9
                subGrid : #FF5D5553
                shortTextColor : #FF978B84 > this
                longTextColor : #FFF9F4ED
                shortLegendColor : #FF978B84 > this
                longLegendColor : #FFF9F4ED
                pro indigo color : #FF0E005F
                step 1 dark blue : #FF1500B4
                step 2 blue : #FF0E005F
                step 3 light blue : #FF587CE1
                step 4 super light blue : #FF87B4E1
                #FF0E005F
                uclLcl : #FF52AB74
                Fill[blue] : #FF0661AA > this
                line[blue] : #FF5B7790 > this
                Fill[red] : #FFF31414 > this
                line[red] :  #FFEF1111 > this
                Fill[standard] : #FF7E7E7E
                line[standard] : #FF747474
            */
            #region ::::: SET PLOT BACKGROUND COLOR
            var backGroundColor = ResourceManager.IndigoBackGroundBrush;
            // This copy of the palette stores the background as a brush rather than a colour,
            // which is why plot.Background below can take the local variable directly.
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lineColor = ResourceManager.ParetoPlotDataColor1;
            var borderColor = ResourceManager.IndigoBorderColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion

            #region ::::: SET PLOT ATTRIBUTE 
            if (!string.IsNullOrEmpty(chartTitle))
            {
                plot.Title = chartTitle;
            }

            plot.TitleColor = titleTextColor;
            plot.TitleFont = titleFont;
            plot.TitleFontSize = 24;

            plot.Subtitle = "SUB TITLE";
            plot.SubtitleColor = subTitleTextColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1,1,1,1);
            plot.PlotAreaBorderColor = textBoxBorderColor;

            plot.LegendTextColor = subTitleTextColor;
            plot.LegendTitleColor = subTitleTextColor;
            plot.LegendFont = legendFont;
            plot.LegendFontSize = 10;
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.RightTop;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Vertical;
            plot.LegendBorderThickness = 1;
            plot.LegendBorder = textBoxBorderColor;
            plot.IsLegendVisible = false;
            plot.DefaultFontSize = 10;

            // Uses the brush taken from ResourceManager at the top of the method.
            plot.Background = backGroundColor;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE 
            var yRange = 20;
            var xRange = 20;

            // Margins are one twentieth of the spans, as in setIndigoScatterAndLineStyle. For
            // example, a height of 10 gives a yBuffer of 0.5.
            var xBuffer = xy.width / xRange;
            var yBuffer = xy.height / yRange;

            var majorXStep = ChartManager.getMajorStep(xy.width);
            var majorYStep = ChartManager.getMajorStep(xy.height);
            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = string.Empty;
            leftAxis.TextColor = textColor;
            leftAxis.TitleColor = subTitleTextColor;
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFont = titleFont;
            leftAxis.TicklineColor = subGridColor;
            leftAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftAxis.MinorTickSize = 0;
            leftAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            // With isSetXYBuffer false, or a zero height, the left axis range is left to OxyPlot.
            if (yBuffer > 0 & isSetXYBuffer)
            {
                leftAxis.Minimum = xy.yMin - yBuffer;
                leftAxis.Maximum = xy.yMax + yBuffer;
            }

            if (majorYStep > 0)
            {
                leftAxis.MajorStep = majorYStep;
            }

            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = string.Empty;
            bottomAxis.TextColor = textColor;
            bottomAxis.TitleColor = subTitleTextColor;
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFont = titleFont;
            bottomAxis.TicklineColor = subGridColor;
            bottomAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomAxis.AxisTitleDistance = 20;
            bottomAxis.MajorGridlineColor = Colors.Transparent;
            bottomAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            if (xBuffer > 0 & isSetXYBuffer)
            {
                bottomAxis.Minimum = xy.xMin - xBuffer;
                bottomAxis.Maximum = xy.xMax + xBuffer;
            }

            if (majorXStep > 0)
            {
                bottomAxis.MajorStep = majorXStep;
            }

            #endregion
            #region ::::: SET SERIES ATTRIBUTE
            scatterSeries.MarkerType = MarkerType.Circle;
            scatterSeries.MarkerFill = ResourceManager.IndigoDataColor;
            scatterSeries.MarkerSize = 3;
            scatterSeries.TrackerFormatString = $"{{1}} : {{2}}{Environment.NewLine}{{3}} : {{4}}";
            #endregion

            #region ::::: SET SERIES ATTRIBUTE + ASSEMBLE
            // Series first, then axes. The scatter series binds to these axes by their default
            // keys.
            plot.Series.Add(scatterSeries);
            plot.Axes.Add(leftAxis);
            plot.Axes.Add(bottomAxis);
            #endregion
        }
        /// <summary>
        /// Styles column series against a fixed 0–105 value axis and a category axis. Nothing is
        /// added to the plot here. The fixed range suits values already expressed on a 0–100 scale;
        /// a column above 105 would be clipped.
        /// </summary>
        public static void setIndigoColumnStyle(Plot plot, IList<ColumnSeries> columnSeries, LinearAxis leftAxis, CategoryAxis bottomAxis, string chartTitle = "COLUMN CHART")
        {
            /*
                backGround : #FF292424
                plotAreaBorder : #FF52AB74
                title : #FFF9F4ED
                mainGrid : #FFD9D9D9
                subGrid : #FF5D5553
                shortTextColor : #FF978B84 > this
                longTextColor : #FFF9F4ED
                shortLegendColor : #FF978B84 > this
                longLegendColor : #FFF9F4ED
                pro indigo color : #FF0E005F
                step 1 dark blue : #FF1500B4
                step 2 blue : #FF0E005F
                step 3 light blue : #FF587CE1
                step 4 super light blue : #FF87B4E1
                #FF0E005F
                uclLcl : #FF52AB74
                Fill[blue] : #FF0661AA > this
                line[blue] : #FF5B7790 > this
                Fill[red] : #FFF31414 > this
                line[red] :  #FFEF1111 > this
                Fill[standard] : #FF7E7E7E
                line[standard] : #FF747474
            */
            #region ::::: SET PLOT BACKGROUND COLOR
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lineColor = ResourceManager.IndigoDataColor;
            var borderColor = ResourceManager.IndigoBorderColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion


            #region ::::: SET PLOT ATTRIBUTE 
            plot.Title = chartTitle;
            plot.TitleColor = titleTextColor;
            plot.TitleFont = titleFont;
            plot.TitleFontSize = 24;

            plot.Subtitle = "SUB TITLE";
            plot.SubtitleColor = subTitleTextColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            plot.PlotAreaBorderColor = textBoxBorderColor;

            plot.LegendTextColor = subTitleTextColor;
            plot.LegendTitleColor = subTitleTextColor;
            plot.LegendFont = legendFont;
            plot.LegendFontSize = 10;
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.RightTop;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Vertical;
            plot.LegendBorderThickness = 1;
            plot.LegendBorder = textBoxBorderColor;
            plot.DefaultFontSize = 10;

            plot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE 

            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = string.Empty;
            leftAxis.TextColor = textColor;
            leftAxis.TitleColor = subTitleTextColor;
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFont = titleFont;
            leftAxis.TicklineColor = subGridColor;
            leftAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // 0 to 105 leaves a small headroom above 100 so a full-height column and its outline
            // stay visible below the top border.
            leftAxis.Minimum = 0;
            leftAxis.Maximum = 105;


            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = string.Empty;
            bottomAxis.TextColor = textColor;
            bottomAxis.TitleColor = subTitleTextColor;
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFont = titleFont;
            bottomAxis.TicklineColor = subGridColor;
            bottomAxis.AxisTitleDistance = 20;
            bottomAxis.MajorGridlineColor = Colors.Transparent;
            bottomAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            #endregion
            #region ::::: SET SERIES ATTRIBUTE 
            // {2} is the column value, printed with up to four decimals.
            foreach (ColumnSeries cs in columnSeries)
            {
                cs.TrackerFormatString = $"Value: {{2:0.####}}";
            }
            #endregion
        }

        /// <summary>
        /// Copies the alpha, red, green and blue channels one by one from a WPF colour into the
        /// OxyPlot colour type. It does this because PieSeries and PlotModel take OxyColor rather
        /// than WPF colours.
        /// </summary>
        private static OxyColor colorToOxyColor(System.Windows.Media.Color color)
        {
            return OxyColor.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Styles a pie series used with Pareto results and recolours its slices from the runtime
        /// palette. The slice list is rebuilt, so the series keeps at most its first five slices.
        /// plotView and model are not changed by this method.
        /// </summary>
        public static void setParetoPieStyle(PlotView plotView, OxyPlot.Model model, PieSeries pieSeries)
        {
            pieSeries.Font = "Calibri";
            pieSeries.FontSize = 12;
            pieSeries.TextColor = colorToOxyColor(ResourceManager.IndigoTitleColor);
            pieSeries.Stroke = colorToOxyColor(ResourceManager.ParetoPlotLineColor);
            pieSeries.StrokeThickness = 1;
            // OxyPlot measures angles clockwise from the positive x-axis, so 270 starts the first
            // slice at the top of the circle.
            pieSeries.StartAngle = 270;

            // 그래프 색 셋팅
            Queue<System.Windows.Media.Color> colorQueue = ResourceManager.getRuntimeDataColorQueue();
            // The palette is copied into a private queue, so dequeuing colours here does not drain
            // the queue returned by ResourceManager. Each call starts again from the first colour.
            // The palette must hold at least as many colours as slices coloured (up to five),
            // because Queue.Dequeue throws on an empty queue.
            Queue<System.Windows.Media.Color> colorTempQueue = new Queue<System.Windows.Media.Color>();
            colorQueue.ToList().ForEach(x => colorTempQueue.Enqueue(x));
            List<PieSlice> pieSliceList = new List<PieSlice>();

            // Slices are coloured in their existing order. For example, a series with eight slices
            // keeps slices 0–4 with palette colours 1–5, and slices 5–7 are dropped when Slices is
            // replaced below.
            for (int i =0; i< pieSeries.Slices.Count(); i++)
            {
                // pieSlice는 최대 5개까지만 사용
                if (i >= 5) break;

                var slice = pieSeries.Slices[i];
                slice.Fill = colorToOxyColor(colorTempQueue.Dequeue());
                pieSliceList.Add(slice);
            }

            // Replacing Slices with the shortened list is what removes any slice past the fifth.
            pieSeries.Slices = pieSliceList;
            // Inside labels show only the slice label ({1}); outside labels and tick lines are
            // switched off, so nothing is drawn around the circle.
            pieSeries.InsideLabelFormat = "{1}";
            pieSeries.OutsideLabelFormat = string.Empty;
            pieSeries.TickHorizontalLength = 0;
            pieSeries.TickRadialLength = 0;
            pieSeries.Title = string.Empty;
            // The tracker shows only {2}, the hovered slice's value.
            pieSeries.TrackerFormatString = "{2}";
        }

        /// <summary>
        /// Styles a Pareto chart: two bar series (ordinary and highlighted "major" bars), a
        /// cumulative line, a left value axis, a bottom position axis and a right percent axis
        /// fixed at 0–100. Nothing is added to the plot here. The caller is expected to bind the
        /// line series to the right axis.
        /// </summary>
        public static void setIndigoParetoStyle(Plot plot, LinearBarSeries linearBarSeries, LinearBarSeries majorLinearBarSeries, LineSeries lineSeries
            , ParetoLeftLinearAxis leftAxis, LinearAxis bottomAxis, LinearAxis rightAxis, ChartXY xy, string chartTitle = "파레토도")
        {
            #region ::::: SET PLOT BACKGROUND COLOR
            var backGroundColor = ResourceManager.IndigoBackGroundBrush;
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var majorColumnColor = ResourceManager.ParetoPlotDataColor3;
            var columnColor = ResourceManager.ParetoPlotDataColor1;
            var lineColor = ResourceManager.ParetoPlotLineColor;
            var borderColor = ResourceManager.IndigoBorderColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion

            #region ::::: SET PLOT ATTRIBUTE 
            plot.Title = chartTitle;
            plot.TitleColor = titleTextColor;
            plot.TitleFont = titleFont;
            plot.TitleFontSize = 24;

            plot.Subtitle = "SUB TITLE";
            plot.SubtitleColor = subTitleTextColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1);
            plot.PlotAreaBorderColor = textBoxBorderColor;

            plot.LegendTextColor = subTitleTextColor;
            plot.LegendTitleColor = subTitleTextColor;
            plot.LegendFont = legendFont;
            plot.LegendFontSize = 10;
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Horizontal;
            plot.LegendSymbolLength = 40;
            plot.IsLegendVisible = false;
            plot.DefaultFontSize = 10;

            plot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE 

            // The left-axis step comes from the height of xy. For example, a height of 250 gives a
            // step of 30.
            var majorYStep = ChartManager.getMajorStep(xy.height);

            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = string.Empty;
            leftAxis.TextColor = textColor;
            leftAxis.TitleColor = subTitleTextColor;
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFont = titleFont;
            leftAxis.TicklineColor = subGridColor;
            leftAxis.TickStyle = OxyPlot.Axes.TickStyle.Inside;
            leftAxis.MinorTickSize = 0;
            leftAxis.AxisTitleDistance = 10;
            // 세로으로 그려지는 선
            leftAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            if (majorYStep > 0)
            {
                leftAxis.MajorStep = majorYStep;
            }

            // The top of the left axis is set exactly to yMax, with zero padding. A bar equal to
            // yMax then reaches the top border, lining it up with the 100% mark of the right axis.
            // The minimum is not set, so OxyPlot chooses it.
            leftAxis.Maximum = xy.yMax;
            // Zero padding stops OxyPlot from adding its default margin around the explicit
            // limits.
            leftAxis.MaximumPadding = 0;
            leftAxis.MinimumPadding = 0;


            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = string.Empty;
            bottomAxis.TextColor = textColor;
            bottomAxis.TitleColor = subGridColor; ;
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFont = titleFont;
            bottomAxis.TicklineColor = mainGridColor;
            bottomAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomAxis.AxisTitleDistance = 20;
            bottomAxis.MajorGridlineColor = Colors.Transparent;
            bottomAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            bottomAxis.MajorStep = 1;
            // Bars sit on whole-number X positions with step 1. 0.6 on each side leaves room for
            // the half-width of the first and last bar. For example, xMin 1 and xMax 6 give an
            // axis from 0.4 to 6.6.
            bottomAxis.Minimum = xy.xMin - 0.6;
            bottomAxis.Maximum = xy.xMax + 0.6;


            //Right Axis
            rightAxis.Position = AxisPosition.Right;
            // The right axis is the only one with a title, since it carries the cumulative
            // percentage scale.
            rightAxis.Title = "Percent";
            rightAxis.TextColor = textColor;
            rightAxis.TitleColor = subTitleTextColor;
            rightAxis.TitleFontSize = 14;
            rightAxis.TitleFont = titleFont;
            rightAxis.TicklineColor = subGridColor;
            rightAxis.TickStyle = OxyPlot.Axes.TickStyle.Inside;
            rightAxis.MinorTickSize = 0;
            rightAxis.AxisTitleDistance = 10;
            // The horizontal grid lines come from the right axis, every 20 percent. The left and
            // bottom axes draw their grid lines in a transparent colour.
            rightAxis.MajorGridlineColor = mainGridColor; //백분율 선
            rightAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;



            // A fixed 0–100 range with step 20 gives grid lines at 0, 20, 40, 60, 80 and 100.
            rightAxis.Minimum = 0;
            rightAxis.Maximum = 100;
            rightAxis.MajorStep = 20;



            #endregion

            #region ::::: SET SERIES ATTRIBUTE 
            // Both bar series share outline colour and tracker, and differ only in fill. The split
            // between ordinary and major bars is decided by the caller through which series holds
            // which points.
            linearBarSeries.StrokeColor = lineColor;
            linearBarSeries.FillColor = columnColor;
            linearBarSeries.TrackerFormatString = "{3} : {4:0.####}";
            // A BarWidth far beyond the spacing of the bars; the series is then drawn with bars as
            // wide as OxyPlot allows for that spacing.
            linearBarSeries.BarWidth = 1000;

            majorLinearBarSeries.StrokeColor = lineColor;
            majorLinearBarSeries.FillColor = majorColumnColor;
            majorLinearBarSeries.TrackerFormatString = "{3} : {4:0.####}";
            majorLinearBarSeries.BarWidth = 1000;

            // The cumulative line uses a fifth palette colour distinct from both bar fills. Its
            // markers are hollow circles filled with the background colour.
            lineSeries.Color = ResourceManager.ParetoPlotDataColor5;
            lineSeries.StrokeThickness = 1.8;
            lineSeries.MarkerType = MarkerType.Circle;
            lineSeries.MarkerSize = 4;
            lineSeries.MarkerFill = ResourceManager.IndigoBackGroundColor;
            lineSeries.MarkerStrokeThickness = 3.5;
            lineSeries.MarkerStroke = ResourceManager.ParetoPlotDataColor5;
            lineSeries.TrackerFormatString = "{3} : {4:0.####}";
            #endregion
        }
        #endregion

        #region ::::: SET Statistics Chart Option Windows :::::
        /// <summary>
        /// Styles a capability histogram: a count bar series, dashed LSL and USL lines, and solid
        /// and long-dash curves for the overall and within distributions. It does not add anything
        /// to the plot. Only the left axis maximum and the bottom grid step come from xy; the
        /// bottom range is left to OxyPlot.
        /// </summary>
        public static void setIndigoLinearBarStyle(Plot linearBarPlot, LinearBarSeries dataLinearBarSeries, LineSeries lslLineSeries
            , LineSeries uslLineSeries, LineSeries withinLineSeries, LineSeries overallLineSeries
            , HistogramLeftLinearAxis leftLinearAxis, LinearAxis bottomLinearAxis, ChartXY xy, string chartTitle = "COLUMN CHART")
        {
            #region ::::: SET PLOT BACKGROUND COLOR
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lslUslColor = ResourceManager.ParetoPlotDataColor3;
            var lineColor = ResourceManager.ParetoPlotDataColor1;
            var sdplotLineColor = ResourceManager.ParetoPlotLineColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion

            // The bottom step comes from the width of xy. For example, a width of 12 falls in the
            // 10–50 band and gives a step of 5.
            var majorXStep = ChartManager.getMajorStep(xy.width);

            #region ::::: SET PLOT ATTRIBUTE 
            // The title is a fixed text.
            linearBarPlot.Title = "COLUMN CHART";
            linearBarPlot.TitleColor = titleTextColor;
            linearBarPlot.TitleFont = titleFont;
            linearBarPlot.TitleFontSize = 24;

            linearBarPlot.Subtitle = "SUB TITLE";
            linearBarPlot.SubtitleColor = subTitleTextColor;
            linearBarPlot.SubtitleFont = titleFont;
            linearBarPlot.SubtitleFontSize = 12;

            linearBarPlot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            linearBarPlot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            linearBarPlot.PlotAreaBorderColor = textBoxBorderColor;

            linearBarPlot.LegendTextColor = subTitleTextColor;
            linearBarPlot.LegendTitleColor = subTitleTextColor;
            linearBarPlot.LegendFont = legendFont;
            linearBarPlot.LegendFontSize = 10;
            linearBarPlot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            linearBarPlot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            linearBarPlot.LegendOrientation = OxyPlot.LegendOrientation.Horizontal;
            linearBarPlot.LegendSymbolLength = 40;
            linearBarPlot.DefaultFontSize = 10;

            linearBarPlot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE
            leftLinearAxis.Position = AxisPosition.Left;
            leftLinearAxis.Title = string.Empty;
            // The left axis labels use the background colour.
            leftLinearAxis.TextColor = backGroundColor;
            leftLinearAxis.TitleColor = subTitleTextColor;
            leftLinearAxis.TitleFontSize = 14;
            leftLinearAxis.TitleFont = titleFont;
            leftLinearAxis.TicklineColor = subGridColor;
            leftLinearAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftLinearAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftLinearAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftLinearAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // Only the maximum is set: one tenth of the height above the tallest bar. The minimum
            // is left to OxyPlot.
            leftLinearAxis.Maximum = xy.yMax + xy.height / 10;

            bottomLinearAxis.Position = AxisPosition.Bottom;
            bottomLinearAxis.Title = string.Empty;
            bottomLinearAxis.TextColor = textColor;
            bottomLinearAxis.TitleColor = subTitleTextColor;
            bottomLinearAxis.TitleFontSize = 14;
            bottomLinearAxis.TitleFont = titleFont;
            bottomLinearAxis.TicklineColor = subGridColor;
            bottomLinearAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomLinearAxis.AxisTitleDistance = 20;
            bottomLinearAxis.MajorGridlineColor = Colors.Transparent;
            bottomLinearAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // A width outside every band of getMajorStep leaves the automatic step in place.
            if (majorXStep > 0)
            {
                bottomLinearAxis.MajorStep = majorXStep;
            }
            #endregion
            #region ::::: SET SERIES ATTRIBUTE 
            var thickness = 1.1;
            dataLinearBarSeries.FillColor = lineColor;
            dataLinearBarSeries.StrokeColor = sdplotLineColor;
            dataLinearBarSeries.TrackerFormatString = "Count : {4}";
            // Same oversized BarWidth as the Pareto bars, so the bar width is bounded by OxyPlot's
            // own spacing.
            dataLinearBarSeries.BarWidth = 200;

            lslLineSeries.Color = lslUslColor;
            lslLineSeries.StrokeThickness = thickness;
            lslLineSeries.LineStyle = LineStyle.Dash;
            lslLineSeries.TrackerFormatString = "LSL";

            // USL copies colour, thickness and dash style from LSL after LSL is set above.
            // Changing LSL's look therefore changes both, as long as this order is kept.
            uslLineSeries.Color = lslLineSeries.Color;
            uslLineSeries.StrokeThickness = lslLineSeries.StrokeThickness;
            uslLineSeries.LineStyle = lslLineSeries.LineStyle;
            uslLineSeries.TrackerFormatString = "USL";

            overallLineSeries.Color = ResourceManager.ParetoPlotDataColor5;
            overallLineSeries.StrokeThickness = 1;
            overallLineSeries.LineStyle = LineStyle.Solid;
            overallLineSeries.TrackerFormatString = "Overall : {4}";

            withinLineSeries.Color = ResourceManager.ParetoPlotDataColor2;
            withinLineSeries.StrokeThickness = 1;
            withinLineSeries.LineStyle = LineStyle.LongDash;
            withinLineSeries.TrackerFormatString = "Within : {4}";
            #endregion
        }

        /// <summary>
        /// Styles a histogram with specification lines: a count bar series, a Frequency left axis,
        /// and dashed LSL and USL lines. The bottom axis is padded by one bin width on each side.
        /// Nothing is added to the plot here.
        /// </summary>
        public static void setHistogramStyle(Plot linearBarPlot, LinearBarSeries dataLinearBarSeries
            , HistogramLeftLinearAxis leftLinearAxis, LinearAxis bottomLinearAxis, LineSeries lslLineSeries
            , LineSeries uslLineSeries, HistoBin histoBin, ChartXY xy, string chartTitle = "COLUMN CHART")
        {
            #region ::::: SET PLOT BACKGROUND COLOR
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lslUslColor = ResourceManager.ParetoPlotDataColor3;
            var lineColor = ResourceManager.ParetoPlotDataColor1;
            var sdplotLineColor = ResourceManager.ParetoPlotLineColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion
            
            var majorXStep = ChartManager.getMajorStep(xy.width);

            #region ::::: SET PLOT ATTRIBUTE 
            linearBarPlot.Title = chartTitle;
            linearBarPlot.TitleColor = titleTextColor;
            linearBarPlot.TitleFont = titleFont;
            linearBarPlot.TitleFontSize = 24;

            linearBarPlot.Subtitle = "SUB TITLE";
            linearBarPlot.SubtitleColor = subTitleTextColor;
            linearBarPlot.SubtitleFont = titleFont;
            linearBarPlot.SubtitleFontSize = 12;

            linearBarPlot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            linearBarPlot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            linearBarPlot.PlotAreaBorderColor = textBoxBorderColor;

            linearBarPlot.LegendTextColor = subTitleTextColor;
            linearBarPlot.LegendTitleColor = subTitleTextColor;
            linearBarPlot.LegendFont = legendFont;
            linearBarPlot.LegendFontSize = 10;
            linearBarPlot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            linearBarPlot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            linearBarPlot.LegendOrientation = OxyPlot.LegendOrientation.Horizontal;
            linearBarPlot.LegendSymbolLength = 40;
            linearBarPlot.DefaultFontSize = 10;

            linearBarPlot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE
            leftLinearAxis.Position = OxyPlot.Axes.AxisPosition.Left;
            // Unlike the capability chart above, the left axis here is titled and uses the normal
            // text colour.
            leftLinearAxis.Title = "Frequency";
            leftLinearAxis.TextColor = textColor;
            leftLinearAxis.TitleColor = subTitleTextColor;
            leftLinearAxis.TitleFontSize = 14;
            leftLinearAxis.TitleFont = titleFont;
            leftLinearAxis.TicklineColor = subGridColor;
            leftLinearAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftLinearAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftLinearAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftLinearAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // Headroom of a tenth of the height above the highest bar. For example, yMax 40 and
            // height 40 give a top of 44.
            leftLinearAxis.Maximum = xy.yMax + xy.height / 10;


            bottomLinearAxis.Position = AxisPosition.Bottom;
            bottomLinearAxis.Title = string.Empty;
            bottomLinearAxis.TextColor = textColor;
            bottomLinearAxis.TitleColor = subTitleTextColor;
            bottomLinearAxis.TitleFontSize = 14;
            bottomLinearAxis.TitleFont = titleFont;
            bottomLinearAxis.TicklineColor = subGridColor;
            bottomLinearAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomLinearAxis.AxisTitleDistance = 20;
            bottomLinearAxis.MajorGridlineColor = Colors.Transparent;
            bottomLinearAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            if (majorXStep > 0)
            {
                bottomLinearAxis.MajorStep = majorXStep;
            }


            // One bin width of margin on each side. For example, xMin 2, xMax 18 and binSize 2
            // give an axis from 0 to 20, so the end bars are not cut in half.
            bottomLinearAxis.Minimum = xy.xMin - histoBin.binSize;
            bottomLinearAxis.Maximum = xy.xMax + histoBin.binSize;
            #endregion
            #region ::::: SET SERIES ATTRIBUTE 
            dataLinearBarSeries.FillColor = lineColor;
            dataLinearBarSeries.StrokeColor = sdplotLineColor;
            dataLinearBarSeries.TrackerFormatString = "Count : {4}";
            dataLinearBarSeries.BarWidth = 200;

            var thickness = 1.1;
            lslLineSeries.Color = lslUslColor;
            lslLineSeries.StrokeThickness = thickness;
            lslLineSeries.LineStyle = LineStyle.Dash;
            lslLineSeries.TrackerFormatString = "LSL";

            uslLineSeries.Color = lslLineSeries.Color;
            uslLineSeries.StrokeThickness = lslLineSeries.StrokeThickness;
            uslLineSeries.LineStyle = lslLineSeries.LineStyle;
            // The limit lines differ only in tracker text, so the two are told apart in the chart
            // by position alone.
            uslLineSeries.TrackerFormatString = "USL";
            #endregion
        }

        /// <summary>
        /// Same histogram styling as the overload above, without specification lines. It shares the
        /// same axis rules: a tenth of the height of headroom on top and one bin width on each side
        /// of the x range.
        /// </summary>
        public static void setHistogramStyle(Plot linearBarPlot, LinearBarSeries dataLinearBarSeries
            , HistogramLeftLinearAxis leftLinearAxis, LinearAxis bottomLinearAxis
            , HistoBin histoBin, ChartXY xy, string chartTitle = "COLUMN CHART")
        {
            #region ::::: SET PLOT BACKGROUND COLOR
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lslUslColor = ResourceManager.ParetoPlotDataColor3;
            var lineColor = ResourceManager.ParetoPlotDataColor1;
            var sdplotLineColor = ResourceManager.ParetoPlotLineColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion
            
            var majorXStep = ChartManager.getMajorStep(xy.width);

            #region ::::: SET PLOT ATTRIBUTE 
            linearBarPlot.Title = chartTitle;
            linearBarPlot.TitleColor = titleTextColor;
            linearBarPlot.TitleFont = titleFont;
            linearBarPlot.TitleFontSize = 24;

            linearBarPlot.Subtitle = "SUB TITLE";
            linearBarPlot.SubtitleColor = subTitleTextColor;
            linearBarPlot.SubtitleFont = titleFont;
            linearBarPlot.SubtitleFontSize = 12;

            linearBarPlot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            linearBarPlot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            linearBarPlot.PlotAreaBorderColor = textBoxBorderColor;

            linearBarPlot.LegendTextColor = subTitleTextColor;
            linearBarPlot.LegendTitleColor = subTitleTextColor;
            linearBarPlot.LegendFont = legendFont;
            linearBarPlot.LegendFontSize = 10;
            linearBarPlot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            linearBarPlot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            linearBarPlot.LegendOrientation = OxyPlot.LegendOrientation.Horizontal;
            linearBarPlot.LegendSymbolLength = 40;
            linearBarPlot.DefaultFontSize = 10;

            linearBarPlot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE
            leftLinearAxis.Position = OxyPlot.Axes.AxisPosition.Left;
            leftLinearAxis.Title = "Frequency";
            leftLinearAxis.TextColor = textColor;
            leftLinearAxis.TitleColor = subTitleTextColor;
            leftLinearAxis.TitleFontSize = 14;
            leftLinearAxis.TitleFont = titleFont;
            leftLinearAxis.TicklineColor = subGridColor;
            leftLinearAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftLinearAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftLinearAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftLinearAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            leftLinearAxis.Maximum = xy.yMax + xy.height / 10;


            bottomLinearAxis.Position = AxisPosition.Bottom;
            bottomLinearAxis.Title = string.Empty;
            bottomLinearAxis.TextColor = textColor;
            bottomLinearAxis.TitleColor = subTitleTextColor;
            bottomLinearAxis.TitleFontSize = 14;
            bottomLinearAxis.TitleFont = titleFont;
            bottomLinearAxis.TicklineColor = subGridColor;
            bottomLinearAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomLinearAxis.AxisTitleDistance = 20;
            bottomLinearAxis.MajorGridlineColor = Colors.Transparent;
            bottomLinearAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            if (majorXStep > 0)
            {
                bottomLinearAxis.MajorStep = majorXStep;
            }


            bottomLinearAxis.Minimum = xy.xMin - histoBin.binSize;
            bottomLinearAxis.Maximum = xy.xMax + histoBin.binSize;
            #endregion
            #region ::::: SET SERIES ATTRIBUTE 
            dataLinearBarSeries.FillColor = lineColor;
            dataLinearBarSeries.StrokeColor = sdplotLineColor;
            dataLinearBarSeries.TrackerFormatString = "Count : {4}";
            dataLinearBarSeries.BarWidth = 200;
            #endregion
        }


        /// <summary>
        /// Styles and assembles a single-series category bar chart. xy is optional. Without it the
        /// value axis range is automatic, and with it the axis top gets a tenth of the height of
        /// headroom. The series and both axes are added to the plot here.
        /// </summary>
        public static void setBarChartStyle(Plot barPlot, ColumnSeries dataLinearBarSeries
            , LinearAxis leftLinearAxis, CategoryAxis bottomCategoryAxis, ChartXY xy = null,  string chartTitle = "BAR CHART")

        {
            #region ::::: SET PLOT BACKGROUND COLOR
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lslUslColor = ResourceManager.ParetoPlotDataColor3;
            var lineColor = ResourceManager.ParetoPlotDataColor1;
            var sdplotLineColor = ResourceManager.ParetoPlotLineColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion

            #region ::::: SET PLOT ATTRIBUTE 
            // The title is a fixed text.
            barPlot.Title = "BAR CHART";
            barPlot.TitleColor = titleTextColor;
            barPlot.TitleFont = titleFont;
            barPlot.TitleFontSize = 24;

            barPlot.Subtitle = "SUB TITLE";
            barPlot.SubtitleColor = subTitleTextColor;
            barPlot.SubtitleFont = titleFont;
            barPlot.SubtitleFontSize = 12;

            barPlot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            barPlot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            barPlot.PlotAreaBorderColor = textBoxBorderColor;

            barPlot.LegendTextColor = subTitleTextColor;
            barPlot.LegendTitleColor = subTitleTextColor;
            barPlot.LegendFont = legendFont;
            barPlot.LegendFontSize = 10;
            barPlot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            barPlot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            barPlot.LegendOrientation = OxyPlot.LegendOrientation.Horizontal;
            barPlot.LegendSymbolLength = 40;
            barPlot.DefaultFontSize = 10;

            barPlot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE
            leftLinearAxis.Position = OxyPlot.Axes.AxisPosition.Left;
            leftLinearAxis.Title = "";
            leftLinearAxis.TextColor = textColor;
            leftLinearAxis.TitleColor = subTitleTextColor;
            leftLinearAxis.TitleFontSize = 14;
            leftLinearAxis.TitleFont = titleFont;
            leftLinearAxis.TicklineColor = subGridColor;
            leftLinearAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftLinearAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftLinearAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftLinearAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            // A null xy skips the range, so OxyPlot scales the value axis from the data.
            if (xy != null)
            {
                leftLinearAxis.Maximum = xy.yMax + xy.height / 10;
            }

            bottomCategoryAxis.Position = AxisPosition.Bottom;
            bottomCategoryAxis.Title = string.Empty;
            bottomCategoryAxis.TextColor = textColor;
            bottomCategoryAxis.TitleColor = subTitleTextColor;
            bottomCategoryAxis.TitleFontSize = 14;
            bottomCategoryAxis.TitleFont = titleFont;
            bottomCategoryAxis.TicklineColor = subGridColor;
            bottomCategoryAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomCategoryAxis.AxisTitleDistance = 20;
            bottomCategoryAxis.MajorGridlineColor = Colors.Transparent;
            bottomCategoryAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            #endregion
            #region ::::: SET SERIES ATTRIBUTE 
            // Each column shows its own value ({0}) in white at its vertical middle.
            dataLinearBarSeries.LabelPlacement = OxyPlot.Series.LabelPlacement.Middle;
            dataLinearBarSeries.LabelFormatString = "{0}";
            dataLinearBarSeries.Foreground = Brushes.White;
            dataLinearBarSeries.FillColor = lineColor;
            dataLinearBarSeries.StrokeColor = sdplotLineColor;
            // The tracker shows the category label ({1}) and the column value ({2}) on two lines.
            dataLinearBarSeries.TrackerFormatString = $"범주 : {{1}}{Environment.NewLine}값 : {{2}}";
            #endregion
            #region ::::: ASSEMBLE ::::::::::::::
            // The series and axes are added only here, so calling this twice on the same plot
            // would add them twice.
            barPlot.Series.Add(dataLinearBarSeries);
            barPlot.Axes.Add(leftLinearAxis);
            barPlot.Axes.Add(bottomCategoryAxis);
            #endregion
        }

        /// <summary>
        /// Styles a PlotModel and a pie series, colours the slices, adds the series to the model
        /// and assigns the model to plotView. Unlike setParetoPieStyle, every slice is kept: the
        /// first ten use palette colours and any later slices get random colours.
        /// </summary>
        public static void setPieStyle(PlotView plotView, PlotModel model, PieSeries pieSeries, string chartTitle= "PIE CHART")
        {
            #region ::::: SET PLOT BACKGROUND COLOR
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lslUslColor = ResourceManager.ParetoPlotDataColor3;
            var lineColor = ResourceManager.ParetoPlotDataColor1;
            var sdplotLineColor = ResourceManager.ParetoPlotLineColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion

            #region ::::: SET PLOT ATTRIBUTE 
            // This title is temporary; the final title is chartTitle, assigned at the end of the
            // method.
            model.Title = "BAR CHART";
            model.TitleColor = colorToOxyColor(titleTextColor);
            model.TitleFont = titleFont;
            model.TitleFontSize = 24;

            model.PlotAreaBorderThickness = new OxyThickness(1, 1, 1, 1);
            model.PlotAreaBorderColor= colorToOxyColor(textBoxBorderColor);

            model.LegendTextColor = colorToOxyColor(subTitleTextColor);
            model.LegendTitleColor = colorToOxyColor(subTitleTextColor);
            model.LegendFont = legendFont;
            model.LegendFontSize = 10;
            model.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            model.LegendPosition = OxyPlot.LegendPosition.TopRight;
            model.LegendOrientation = OxyPlot.LegendOrientation.Horizontal;
            model.LegendSymbolLength = 40;
            model.DefaultFontSize = 10;

            // PlotModel takes OxyColor values, so every WPF colour here passes through
            // colorToOxyColor.
            model.Background = colorToOxyColor(ResourceManager.IndigoBackGroundColor);
            #endregion

            #region ::::: SET SERIES ATTRIBUTE 
            pieSeries.Font = "Calibri";
            pieSeries.FontSize = 12;
            pieSeries.TextColor = colorToOxyColor(ResourceManager.IndigoTitleColor);
            pieSeries.Stroke = colorToOxyColor(ResourceManager.ParetoPlotLineColor);
            pieSeries.StrokeThickness = 1;
            pieSeries.StartAngle = 270;

            // 그래프 색 셋팅
            Queue<System.Windows.Media.Color> colorQueue = ResourceManager.getRuntimeDataColorQueue();
            // A private copy of the runtime palette, so Dequeue below does not empty the shared
            // queue. The palette must hold at least ten colours when ten or more slices exist, or
            // as many as there are slices otherwise, because Queue.Dequeue throws once the copy is
            // empty.
            Queue<System.Windows.Media.Color> colorTempQueue = new Queue<System.Windows.Media.Color>();
            colorQueue.ToList().ForEach(x => colorTempQueue.Enqueue(x));
            List<PieSlice> pieSliceList = new List<PieSlice>();
            // A new Random per call, so colours past the tenth slice differ between redraws of the
            // same data.
            Random random = new Random();

            for (int i = 0; i < pieSeries.Slices.Count(); i++)
            {
                var slice = pieSeries.Slices[i];

                // Slices 0 to 9 take palette colours in queue order. For example, a twelve-slice
                // pie uses ten palette colours and two random ones.
                if (i < 10) {
                    slice.Fill = colorToOxyColor(colorTempQueue.Dequeue());
                }
                else
                {
                    // Three random bytes become red, green and blue; the alpha channel is fully
                    // opaque because FromRgb is used.
                    byte[] rgb = new byte[3];
                    random.NextBytes(rgb);
                    var createdColor = System.Windows.Media.Color.FromRgb(rgb[0], rgb[1], rgb[2]);
                    slice.Fill = colorToOxyColor(createdColor);
                }

                pieSliceList.Add(slice);
            }

            pieSeries.Slices = pieSliceList;
            // For pie labels OxyPlot passes {1} as the slice label and {2} as its percentage, so
            // each slice reads as label : percent.
            pieSeries.InsideLabelFormat = "{1} : {2}%";
            pieSeries.OutsideLabelFormat = string.Empty;
            pieSeries.TickHorizontalLength = 0;
            pieSeries.TickRadialLength = 0;
            pieSeries.Title = string.Empty;
            // The tracker shows the hovered slice's value ({2}) followed by a count word.
            pieSeries.TrackerFormatString = "{2}개";
            #endregion

            #region ::::: ASSEMBLE ::::::::::::::
            model.Series.Add(pieSeries);
            #endregion

            // The caller's title replaces the earlier placeholder, and only then is the model
            // attached to the view.
            model.Title = chartTitle;
            plotView.Model = model;
        }

        #endregion
        #region ::::: INDIGO GRAPH COLOR COLLECTION :::::
        /// <summary>
        /// Maps a data span to a grid step from a fixed table of bands, each closed below and open
        /// above. Inside each decade the steps follow 1, 2, 3 and 5 times the power of ten below,
        /// except below 1 and in the 1–50 range. Examples: 0.7 gives 0.1, 3 gives 0.5, 60 gives 10,
        /// 250 gives 30, 4000 gives 500. Zero, negative, NaN and values from 2,000,000,000 up match
        /// no band and return 0. All callers shown treat 0 as "leave the step automatic".
        /// </summary>
        public static double getMajorStep(double yHeight)
        {
            var result = 0.0;
            // Zero is excluded by the strict lower bound, so a flat data set (span 0) returns 0
            // and not 0.1.
            if (1 > yHeight && yHeight > 0)
            {
                result = 0.1;
            }
            else if (2 > yHeight && yHeight >= 1)
            {
                result = 0.2;
            }
            else if (5 > yHeight && yHeight >= 2)
            {
                result = 0.5;
            }
            else if (10 > yHeight && yHeight >= 5)
            {
                result = 1;
            }
            else if (50 > yHeight && yHeight >= 10)
            {
                result = 5;
            }
            else if (100 > yHeight && yHeight >= 50)
            {
                result = 10;
            }
            else if (200 > yHeight && yHeight >= 100)
            {
                result = 20;
            }
            else if (300 > yHeight && yHeight >= 200)
            {
                result = 30;
            }
            else if (500 > yHeight && yHeight >= 300)
            {
                result = 50;
            }
            else if (1000 > yHeight && yHeight >= 500)
            {
                result = 100;
            }
            else if (2000 > yHeight && yHeight >= 1000)
            {
                result = 200;
            }
            else if (3000 > yHeight && yHeight >= 2000)
            {
                result = 300;
            }
            else if (5000 > yHeight && yHeight >= 3000)
            {
                result = 500;
            }
            else if (10000 > yHeight && yHeight >= 5000)
            {
                result = 1000;
            }
            else if (20000 > yHeight && yHeight >= 10000)
            {
                result = 2000;
            }
            else if (30000 > yHeight && yHeight >= 20000)
            {
                result = 3000;
            }
            else if (50000 > yHeight && yHeight >= 30000)
            {
                result = 5000;
            }
            else if (100000 > yHeight && yHeight >= 50000)
            {
                result = 10000;
            }
            else if (200000 > yHeight && yHeight >= 100000)
            {
                result = 20000;
            }
            else if (300000 > yHeight && yHeight >= 200000)
            {
                result = 30000;
            }
            else if (500000 > yHeight && yHeight >= 300000)
            {
                result = 50000;
            }
            else if (1000000 > yHeight && yHeight >= 500000)
            {
                result = 100000;
            }
            else if (2000000 > yHeight && yHeight >= 1000000)
            {
                result = 200000;
            }
            else if (3000000 > yHeight && yHeight >= 2000000)
            {
                result = 300000;
            }
            else if (5000000 > yHeight && yHeight >= 3000000)
            {
                result = 500000;
            }
            else if (10000000 > yHeight && yHeight >= 5000000)
            {
                result = 1000000;
            }
            else if (20000000 > yHeight && yHeight >= 10000000)
            {
                result = 2000000;
            }
            else if (30000000 > yHeight && yHeight >= 20000000)
            {
                result = 3000000;
            }
            else if (50000000 > yHeight && yHeight >= 30000000)
            {
                result = 5000000;
            }
            else if (100000000 > yHeight && yHeight >= 50000000)
            {
                result = 10000000;
            }
            else if (200000000 > yHeight && yHeight >= 100000000)
            {
                result = 20000000;
            }
            else if (300000000 > yHeight && yHeight >= 200000000)
            {
                result = 30000000;
            }
            else if (500000000 > yHeight && yHeight >= 300000000)
            {
                result = 50000000;
            }
            else if (1000000000 > yHeight && yHeight >= 500000000)
            {
                result = 100000000;
            }
            else if (2000000000 > yHeight && yHeight >= 1000000000)
            {
                result = 200000000;
            }


            // result stays 0.0 when no branch matched.
            return result;
        }
        /// <summary>
        /// Styles one or more line series on two linear axes with an explicit range from xy. The
        /// vertical margin is a tenth of the height and the horizontal margin a twentieth of the
        /// width. The legend is shown here, unlike most other styles. Nothing is added to the plot.
        /// </summary>
        public static void setIndigoLineStyle(Plot plot, IList<LineSeries> lineSeriesCollection
            , LinearAxis leftAxis, LinearAxis bottomAxis, ChartXY xy,  string chartTitle = "LINE CHART")
        {

            #region ::::: set indigo theme

            /*
                backGround : #FF292424
                plotAreaBorder : #FF52AB74
                title : #FFF9F4ED
                mainGrid : #FFD9D9D9
                subGrid : #FF5D5553
                shortTextColor : #FF978B84 > this
                longTextColor : #FFF9F4ED
                shortLegendColor : #FF978B84 > this
                longLegendColor : #FFF9F4ED
                pro indigo color : #FF0E005F
                step 1 dark blue : #FF1500B4
                step 2 blue : #FF0E005F
                step 3 light blue : #FF587CE1
                step 4 super light blue : #FF87B4E1
                #FF0E005F
                uclLcl : #FF52AB74
                Fill[blue] : #FF0661AA > this
                line[blue] : #FF5B7790 > this
                Fill[red] : #FFF31414 > this
                line[red] :  #FFEF1111 > this
                Fill[standard] : #FF7E7E7E
                line[standard] : #FF747474
            */  
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lineColor = ResourceManager.IndigoDataColor;
            var borderColor = ResourceManager.IndigoBorderColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion
            #region ::::: SET PLOT ATTRIBUTE 
            plot.Title = chartTitle;
            plot.TitleColor = titleTextColor;
            plot.TitleFont = titleFont;
            plot.TitleFontSize = 24;

            plot.Subtitle = "SUB TITLE";
            plot.SubtitleColor = subTitleTextColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            plot.PlotAreaBorderColor = textBoxBorderColor;

            plot.LegendTextColor = subTitleTextColor;
            plot.LegendTitleColor = subTitleTextColor;
            plot.LegendFont = legendFont;
            plot.LegendFontSize = 10;
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.RightTop;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Vertical;
            plot.LegendBorderThickness = 1;
            plot.LegendBorder = textBoxBorderColor;
            plot.IsLegendVisible = true;
            plot.DefaultFontSize = 10;

            plot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            #region ::::: SET X_Y AXE ATTRIBUTE

            // Vertical margin is a tenth and horizontal margin a twentieth of the spans. For
            // example, height 50 and width 100 give margins of 5 and 5.
            var yRange = 10;
            var xRange = 20;

            var xBuffer = xy.width / xRange;
            var yBuffer = xy.height / yRange;

            var majorXStep = ChartManager.getMajorStep(xy.width);
            var majorYStep = ChartManager.getMajorStep(xy.height);

            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = string.Empty;
            leftAxis.TextColor = textColor;
            leftAxis.TitleColor = subTitleTextColor;
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFont = titleFont;
            leftAxis.TicklineColor = subGridColor;
            leftAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftAxis.MinorTickSize = 0;
            leftAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // There is no isSetXYBuffer switch here, so any positive height always fixes the left
            // axis range.
            if (yBuffer > 0)
            {
                leftAxis.Minimum = xy.yMin - yBuffer;
                leftAxis.Maximum = xy.yMax + yBuffer;
            }

            if (majorYStep > 0)
            {
                leftAxis.MajorStep = majorYStep ;
            }

            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = string.Empty;
            bottomAxis.TextColor = textColor;
            bottomAxis.TitleColor = subTitleTextColor;
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFont = titleFont;
            bottomAxis.TicklineColor = subGridColor;
            bottomAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomAxis.AxisTitleDistance = 20;
            bottomAxis.MajorGridlineColor = Colors.Transparent;
            bottomAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // The same rule applies to the bottom axis: a positive width fixes its range, and a
            // zero width leaves it automatic.
            if (xBuffer > 0)
            {
                bottomAxis.Minimum = xy.xMin - xBuffer;
                bottomAxis.Maximum = xy.xMax + xBuffer;
            }

            if (majorXStep > 0)
            {
                bottomAxis.MajorStep = majorXStep;
            }

            #endregion
            #region ::::: SET SERIES ATTRIBUTE 

            var thickness = 1.8;
            // Every series gets the same colour, so with the legend visible, series are told apart
            // only by their titles.
            foreach(var lineSeries in lineSeriesCollection)
            {
                lineSeries.Color = lineColor;
                lineSeries.StrokeThickness = thickness;
                lineSeries.MarkerType = MarkerType.Circle;
                lineSeries.MarkerSize = 4;
                lineSeries.MarkerFill = backGroundColor;
                lineSeries.MarkerStrokeThickness = 3.5;
                lineSeries.MarkerStroke = lineColor;
                lineSeries.TrackerFormatString = $"{{1}} : {{2}}{Environment.NewLine}{{3}} : {{4:0.####}}";
            }
            #endregion
        }

        /// <summary>
        /// Styles an Xbar-style control chart: a data line, dashed UCL and LCL lines, a mean line,
        /// a red marker series for flagged points, and text annotations for each flagged point.
        /// Axis ranges are computed from the data points widened to include the control limits.
        /// dataLinePoints must not be empty, since the LINQ Min and Max calls throw on an empty
        /// sequence. Nothing is added to the plot except the annotations.
        /// </summary>
        public static void setIndigoControlChartLineStyle(Plot linePlot, LineSeries dataLineSeries
            , LineSeries uclLineSeries, LineSeries meanLineSeries, LineSeries lclLineSeries 
            , LineSeries errorLineSeries, IDictionary<DataPoint, IList<string>> errorOptionMsgs
            , LinearAxis bottomAxis, LinearAxis leftAxis
            , double ucl, double lcl, double mean, IList<DataPoint> dataLinePoints, string chartTitle = "LINE CHART")
        {

            #region ::::: set indigo theme
            /*
                Plot chart
                backGround : #FF292424
                plotAreaBorder : #FF52AB74
                title : #FFF9F4ED
                mainGrid : #FFD9D9D9
                subGrid : #FF5D5553
                shortTextColor : #FF978B84 > this
                longTextColor : #FFF9F4ED
                shortLegendColor : #FF978B84 > this
                longLegendColor : #FFF9F4ED
                pro indigo color : #FF0E005F
                step 1 dark blue : #FF1500B4
                step 2 blue : #FF0E005F
                step 3 light blue : #FF587CE1
                step 4 super light blue : #FF87B4E1
                #FF0E005F
                uclLcl : #FF52AB74
                Fill[blue] : #FF0661AA > this
                line[blue] : #FF5B7790 > this
                Fill[red] : #FFF31414 > this
                line[red] :  #FFEF1111 > this
                Fill[standard] : #FF7E7E7E
                line[standard] : #FF747474
    */
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var borderColor = ResourceManager.IndigoBorderColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var uclLclColor = ResourceManager.IndigoUclLclColor;
            var meanLineColor = ResourceManager.IndigoMeanColor;
            var dataLineColor = ResourceManager.IndigoDataColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion
            
            #region ::::: SET X_Y AXE ATTRIBUTE
            // The x range comes only from the data points. The y range is widened so LCL and UCL
            // always lie inside it, even when every point is within limits.
            var minX = dataLinePoints.Min(x => x.X);
            var maxX = dataLinePoints.Max(x => x.X);
            var minY = Math.Min(dataLinePoints.Min(x => x.Y), lcl);
            var maxY = Math.Max(dataLinePoints.Max(x => x.Y), ucl);
            var bufferX = 0.5;
            // Worked example: points with Y from 3 to 9, LCL 2 and UCL 10 give minY 2, maxY 10 and
            // bufferY 0.8. The left axis then runs from 1.2 to 10.8. If every value and both
            // limits are equal, bufferY is 0.
            var bufferY = (maxY - minY) / 10;
            var majorStep = 5.0;

            // The table lookup replaces the initial 5.0. For the example above, getMajorStep(8)
            // returns 1. A result of 0 leaves the left axis step automatic.
            majorStep = ChartManager.getMajorStep(maxY - minY);
            #endregion
            #region ::::: SET PLOT ATTRIBUTE 
            // The title is a fixed text.
            linePlot.Title = "LINE CHART";
            linePlot.TitleColor = titleTextColor;
            linePlot.TitleFont = titleFont;
            linePlot.TitleFontSize = 24;

            linePlot.Subtitle = "SUB TITLE";
            linePlot.SubtitleColor = subTitleTextColor;
            linePlot.SubtitleFont = titleFont;
            linePlot.SubtitleFontSize = 12;

            linePlot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            linePlot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            linePlot.PlotAreaBorderColor = borderColor;

            linePlot.LegendTextColor = subTitleTextColor;
            linePlot.LegendTitleColor = subTitleTextColor;
            linePlot.LegendFont = legendFont;
            linePlot.LegendFontSize = 10;
            linePlot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            linePlot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            linePlot.LegendOrientation = OxyPlot.LegendOrientation.Horizontal;
            linePlot.DefaultFontSize = 10;

            linePlot.Background = new System.Windows.Media.SolidColorBrush(backGroundColor);
            #endregion
            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = "Left Axis";
            leftAxis.TextColor = textColor;
            leftAxis.TitleColor = subTitleTextColor;
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFont = titleFont;
            leftAxis.TicklineColor = subGridColor;
            leftAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftAxis.MajorGridlineColor = mainGridColor;
            // 가로로 그려지는 선
            leftAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            if (majorStep > 0)
            {
                leftAxis.MajorStep = majorStep;
            }


            // Both ends use the computed buffer, so the range is symmetric around the widened y
            // range.
            leftAxis.Minimum = minY - bufferY;
            leftAxis.Maximum = maxY + bufferY;

            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = "Bottom Axis";
            bottomAxis.TextColor = textColor;
            bottomAxis.TitleColor = subTitleTextColor;
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFont = titleFont;
            bottomAxis.TicklineColor = subGridColor;
            bottomAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomAxis.AxisTitleDistance = 10;
            bottomAxis.MajorGridlineColor = mainGridColor;
            bottomAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // Half a unit on each side keeps the first and last points, usually at whole-number X
            // positions, off the border.
            bottomAxis.Minimum = minX - bufferX;
            bottomAxis.Maximum = maxX + bufferX;
            #region ::::: SET SERIES ATTRIBUTE 
            var scalingThickness = 1.1;
            var serietThickness = 0.8;
            var thickness = 1.8;

            dataLineSeries.Color = dataLineColor;
            dataLineSeries.StrokeThickness = thickness;
            dataLineSeries.MarkerType = MarkerType.Circle;
            dataLineSeries.MarkerSize = 4;
            dataLineSeries.MarkerFill = backGroundColor;
            dataLineSeries.MarkerStrokeThickness = 3;
            dataLineSeries.MarkerStroke = dataLineColor;
            dataLineSeries.TrackerFormatString = $"{{1}} : {{2:0.####}}{Environment.NewLine}{{3}} : {{4:0.####}}";


            uclLineSeries.Color = uclLclColor;
            uclLineSeries.StrokeThickness = scalingThickness;
            uclLineSeries.LineStyle = OxyPlot.LineStyle.Dash;
            // The UCL, LCL and mean values are baked into the series titles at call time with
            // default number formatting. They do not follow later changes to the values.
            uclLineSeries.Title = "UCL = " + ucl;
            uclLineSeries.TrackerFormatString = $"UCL : {{4:0.####}}";

            lclLineSeries.Color = uclLclColor;
            lclLineSeries.StrokeThickness = scalingThickness;
            lclLineSeries.LineStyle = OxyPlot.LineStyle.Dash;
            lclLineSeries.Title = "LCL = " + lcl;
            lclLineSeries.TrackerFormatString = $"LCL : {{4:0.####}}";

            meanLineSeries.Color = meanLineColor;
            meanLineSeries.StrokeThickness = serietThickness;
            meanLineSeries.Title = "MEAN = " + mean.ToString();
            meanLineSeries.TrackerFormatString = $"MEAN : {{4:0.####}}";

            //error data
            errorLineSeries.MarkerFill = Colors.Red;
            // Zero stroke thickness hides the connecting line, so only red circles are drawn at
            // the flagged points.
            errorLineSeries.StrokeThickness = 0;
            errorLineSeries.MarkerStrokeThickness = 0;
            errorLineSeries.MarkerType = MarkerType.Circle;
            errorLineSeries.MarkerSize = 3;
            errorLineSeries.TrackerFormatString = $"{{1}} : {{2:0.####}}{Environment.NewLine}{{3}} : {{4:0.####}}";

            // Each key is a flagged data point and its value is the list of rule names it broke.
            // Annotations are added to the plot and not cleared first, so earlier annotations on
            // the same plot remain.
            if (errorOptionMsgs.Count > 0)
            {
                foreach(var kvp in errorOptionMsgs)
                {
                    var valueString = string.Empty;
                    foreach(var item in kvp.Value)
                    {
                        if (string.IsNullOrEmpty(valueString))
                        {
                            // The text "option" is removed from each rule name and the rest joined
                            // with ", ". For example, ["option1", "option5"] becomes "1, 5".
                            valueString += item.Replace("option","");
                        }
                        else
                        {
                            valueString = valueString + ", " + item.Replace("option","");
                        }
                    }

                    // The label sits on the flagged point in red. For points below the UCL the
                    // text is aligned at its bottom, and for points at or above the UCL at its
                    // top.
                    var txt = new PointAnnotation()
                    {
                        Text =  valueString,
                        X = kvp.Key.X,
                        Y = kvp.Key.Y,
                        Fill = Colors.Red,
                        Size = 2,
                        TextColor = Colors.Red,
                        StrokeThickness = 0,
                        TextVerticalAlignment = kvp.Key.Y < ucl ? VerticalAlignment.Bottom : VerticalAlignment.Top
                    };
                    // WPF annotations are attached to the Plot itself, so they appear without a
                    // separate model step.
                    linePlot.Annotations.Add(txt);
                }
            }
            #endregion
        }
        /// <summary>
        /// Styles a confidence-interval chart: mean and median scatter markers, interval line
        /// series, a category left axis fixed from 0 to 3, and a bottom axis padded by one bin
        /// width. Nothing is added to the plot. Title and subtitle are cleared, so the chart shows
        /// no heading.
        /// </summary>
        public static void setConfidenceIntervalGraphStyle(Plot plot, ScatterSeries meanScatterSeries
            , ScatterSeries medianScatterSeries, IList<LineSeries> lineSeriesContainer
            , CategoryAxis leftAxis, LinearAxis bottomAxis, HistoBin histoBin, ChartXY xy)
            {
            #region ::::: set indigo theme
            /*
                backGround : #FF292424
                plotAreaBorder : #FF52AB74
                title : #FFF9F4ED
                mainGrid : #FFD9D9D9
                subGrid : #FF5D5553
                shortTextColor : #FF978B84 > this
                longTextColor : #FFF9F4ED
                shortLegendColor : #FF978B84 > this
                longLegendColor : #FFF9F4ED
                pro indigo color : #FF0E005F
                step 1 dark blue : #FF1500B4
                step 2 blue : #FF0E005F
                step 3 light blue : #FF587CE1
                step 4 super light blue : #FF87B4E1
                #FF0E005F
                uclLcl : #FF52AB74
                Fill[blue] : #FF0661AA > this
                line[blue] : #FF5B7790 > this
                Fill[red] : #FFF31414 > this
                line[red] :  #FFEF1111 > this
                Fill[standard] : #FF7E7E7E
                line[standard] : #FF747424
    */
            var backGroundColor = ResourceManager.IndigoSubGridColor;
            // The grid colours here are set from the sub-grid colour, and the local variable named
            // background also holds that colour.
            var mainGridColor = ResourceManager.IndigoSubGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lineColor = ResourceManager.ParetoPlotDataColor1;
            var borderColor = ResourceManager.IndigoBorderColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion
            
            #region ::::: SET PLOT ATTRIBUTE 
            // Empty title and subtitle leave no header text above the plot area.
            plot.Title = string.Empty;
            plot.TitleColor = subTitleTextColor;
            plot.TitleFont = titleFont;
            plot.TitleFontSize = 24;

            plot.Subtitle = string.Empty;
            plot.SubtitleColor = subTitleTextColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            plot.PlotAreaBorderColor = textBoxBorderColor;

            plot.LegendTextColor = subTitleTextColor;
            plot.LegendTitleColor = subTitleTextColor;
            plot.LegendFont = legendFont;
            plot.LegendFontSize = 10;
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.RightTop;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Vertical;
            plot.LegendBorderThickness = 1;
            plot.LegendBorder = textBoxBorderColor;
            plot.IsLegendVisible = false;
            plot.DefaultFontSize = 10;

            plot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
            

            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = string.Empty;
            leftAxis.TextColor = textColor;
            leftAxis.TitleColor = subTitleTextColor;
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFont = titleFont;
            leftAxis.TicklineColor = subGridColor;
            leftAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            leftAxis.MinorTickSize = 0;
            leftAxis.AxisTitleDistance = 20;
            // 세로으로 그려지는 선
            leftAxis.MajorGridlineColor = Colors.Transparent;
            // 가로로 그려지는 선
            leftAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;

            // A fixed 0–3 range with step 1 gives category rows at 1 and 2 with half a unit of
            // room beyond the outer rows.
            leftAxis.Minimum = 0;
            leftAxis.Maximum = 3;
            leftAxis.MajorStep = 1;

            #region ::::: SET X_Y AXE ATTRIBUTE

            // The step is picked from the width of xy. For example, a width of 0.4 gives 0.1.
            var majorXStep = ChartManager.getMajorStep(xy.width);

            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = string.Empty;
            bottomAxis.TextColor = textColor;
            bottomAxis.TitleColor = subTitleTextColor;
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFont = titleFont;
            bottomAxis.TicklineColor = subGridColor;
            bottomAxis.TickStyle = OxyPlot.Axes.TickStyle.None;
            bottomAxis.AxisTitleDistance = 20;
            bottomAxis.MajorGridlineColor = Colors.Transparent;
            bottomAxis.MajorGridlineStyle = OxyPlot.LineStyle.Solid;
            if (majorXStep > 0)
            {
                bottomAxis.MajorStep = majorXStep;
            }

            // 이항 분포 그래프는 히스토그램 그래프처럼 X축의 여유분을 각 막대그래프의 너비만큼 주면 됨
            bottomAxis.Minimum = xy.xMin - histoBin.binSize;
            // Worked example: xMin 5, xMax 9 and binSize 0.5 give a bottom axis from 4.5 to 9.5.
            bottomAxis.Maximum = xy.xMax + histoBin.binSize;
            #endregion
            #region ::::: SET SERIES ATTRIBUTE 
            // Mean and median markers differ only in fill colour, with the same circle shape and
            // size.
            meanScatterSeries.MarkerType = MarkerType.Circle;
            meanScatterSeries.MarkerFill = ResourceManager.ParetoPlotDataColor3;
            meanScatterSeries.MarkerSize = 3;

            medianScatterSeries.MarkerType = MarkerType.Circle;
            medianScatterSeries.MarkerFill = ResourceManager.ParetoPlotDataColor5;
            medianScatterSeries.MarkerSize = 3;

            var thickness = 1.5;
            // Interval lines draw a plus marker at each point, so the line ends read as interval
            // bounds.
            foreach (var lineSeries in lineSeriesContainer)
            {
                lineSeries.Color = lineColor;
                lineSeries.StrokeThickness = thickness;
                lineSeries.MarkerType = MarkerType.Plus;
                lineSeries.MarkerFill = lineColor;
                lineSeries.MarkerSize = 3;
            }
            #endregion
        }
        /// <summary>
        /// Applies an alternative light theme for a control chart. It uses a white plot area with a
        /// background brush from the main window's resources, dark red limit lines, a dark green
        /// mean line and dark blue data. Axis titles are set, but axis ranges are not, apart from
        /// the bottom minimum. Nothing is added to the plot.
        /// </summary>
        public static void setMinitabLineStyle(Plot plot, LineSeries dataLineSeries
            , LineSeries uclLineSeries, LineSeries meanLineSeries, LineSeries lclLineSeries
            ,LineSeries errorLineSeries
            , LinearAxis bottomAxis, LinearAxis leftAxis)
        {
            #region ::::: set default theme
            // FindResource throws if SubWindowBackGroundBrush is not defined in the main window's
            // resources.
            var backGroundBrush = (Brush)mainWindow.FindResource("SubWindowBackGroundBrush");

            plot.Background = backGroundBrush;
            plot.PlotAreaBackground = System.Windows.Media.Brushes.White;
            plot.LegendItemSpacing = 30;
            plot.LegendMargin = 0;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Vertical;
            plot.LegendPadding = 0;
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.RightTop;

            bottomAxis.Position = AxisPosition.Bottom;
            bottomAxis.Title = "군 번호";
            bottomAxis.TitleFontSize = 14;
            bottomAxis.TitleFontWeight = System.Windows.FontWeights.Bold;
            // Only the lower end is fixed, at 0.5, so a first subgroup at X = 1 is not drawn on
            // the border; the upper end is left to OxyPlot.
            bottomAxis.Minimum = 0.5;

            leftAxis.Position = AxisPosition.Left;
            leftAxis.Title = "Xbar";
            leftAxis.TitleFontSize = 14;
            leftAxis.TitleFontWeight = System.Windows.FontWeights.Bold;

            uclLineSeries.Color = Colors.DarkRed;
            uclLineSeries.StrokeThickness = 1;
            uclLineSeries.TrackerFormatString = $"{{3}}: {{4}}";

            meanLineSeries.Color = Colors.DarkGreen;
            meanLineSeries.StrokeThickness = 1;
            meanLineSeries.TrackerFormatString = $"{{3}}: {{4}}";

            lclLineSeries.Color = Colors.DarkRed;
            lclLineSeries.StrokeThickness = 1;
            lclLineSeries.TrackerFormatString = $"{{3}}: {{4}}";

            dataLineSeries.Color = Colors.DarkBlue;
            dataLineSeries.MarkerFill = Colors.DarkBlue;
            dataLineSeries.MarkerSize = 4;
            dataLineSeries.MarkerType = MarkerType.Circle;
            dataLineSeries.StrokeThickness = 1;
            // This tracker uses a bare newline escape instead of Environment.NewLine.
            dataLineSeries.TrackerFormatString = $"{{1}}: {{2}}\n{{3}}: {{4}}";


            //error data
            errorLineSeries.Color = Colors.Red;
            errorLineSeries.MarkerFill = Colors.Red;
            errorLineSeries.MarkerSize = 4;
            errorLineSeries.MarkerType = MarkerType.Square;
            errorLineSeries.StrokeThickness = 0;
            // The error series reuses the data series tracker string, so it must be assigned after
            // dataLineSeries.TrackerFormatString above.
            errorLineSeries.TrackerFormatString = dataLineSeries.TrackerFormatString;

            #endregion
        }
        /// <summary>
        /// Applies only the plot-level part of the Indigo theme: fonts, colours, hidden legend and
        /// border, with no title and the given subtitle. Series and axes are untouched, so callers
        /// style them separately, for example with the series-level methods below.
        /// </summary>
        public static void setIndigoPlotStyle(Plot plot, string subTitle)
        {
            #region ::::: SET PLOT BACKGROUND COLOR
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            var mainGridColor = ResourceManager.IndigoMainGridColor;
            var subGridColor = ResourceManager.IndigoSubGridColor;
            var textColor = ResourceManager.IndigoTextColor;
            var titleTextColor = ResourceManager.IndigoTitleColor;
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            var lineColor = ResourceManager.IndigoDataColor;
            var borderColor = ResourceManager.IndigoBorderColor;
            var textBoxBorderColor = ResourceManager.textBoxBorderColor;
            string titleFont = "Calibri";
            string legendFont = "Franklin Gothic Medium";
            #endregion

            #region ::::: SET PLOT ATTRIBUTE 
            // Only the subtitle line carries text, so the caller's subTitle is the one heading
            // shown.
            plot.Title = string.Empty;
            plot.TitleColor = titleTextColor;
            plot.TitleFont = titleFont;
            plot.TitleFontSize = 24;

            // A null subTitle hides the line.
            plot.Subtitle = subTitle;
            plot.SubtitleColor = subTitleTextColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            plot.PlotAreaBorderColor = textBoxBorderColor;

            plot.LegendTextColor = subTitleTextColor;
            plot.LegendTitleColor = subTitleTextColor;
            plot.LegendFont = legendFont;
            plot.LegendFontSize = 10;
            plot.LegendPlacement = OxyPlot.LegendPlacement.Outside;
            plot.LegendPosition = OxyPlot.LegendPosition.RightTop;
            plot.LegendOrientation = OxyPlot.LegendOrientation.Vertical;
            plot.LegendBorderThickness = 1;
            plot.LegendBorder = textBoxBorderColor;
            plot.IsLegendVisible = false;
            plot.DefaultFontSize = 10;

            plot.Background = ResourceManager.IndigoBackGroundBrush;
            #endregion
        }

        /// <summary>
        /// A minimal style for guide plots: the subtitle only, a transparent plot area and
        /// background, and a hidden legend. It lets the plot sit over whatever is behind it.
        /// </summary>
        public static void setGuideLinePlotStyle(Plot plot, string subTitle)
        {
            #region ::::: SET PLOT BACKGROUND COLOR 
            string titleFont = "Calibri";
            var subTitleTextColor = ResourceManager.IndigoSubTitleColor;
            #endregion

            #region ::::: SET PLOT ATTRIBUTE 
            plot.Title = string.Empty;
            plot.Subtitle = string.Empty;
            // The earlier empty assignment is overwritten here, so the final subtitle is the
            // argument.
            plot.Subtitle = subTitle;
            plot.SubtitleColor = subTitleTextColor;
            plot.SubtitleFont = titleFont;
            plot.SubtitleFontSize = 12;

            plot.PlotAreaBackground = System.Windows.Media.Brushes.Transparent;
            plot.PlotAreaBorderThickness = new Thickness(1, 1, 1, 1);
            plot.IsLegendVisible = false;
            plot.DefaultFontSize = 10;

            // Transparent background, unlike the Indigo brush used everywhere else.
            plot.Background = Brushes.Transparent;
            #endregion
        }

        #region ::::: CHECK STYLE METHOD :::::
        /// <summary>
        /// Restyles existing line series in place with a thin (0.5) Indigo line and a two-line X/Y
        /// tracker. No markers are set, so any marker settings the series already have stay as they
        /// were.
        /// </summary>
        public static void setIndigoLineSeriesStyle(IList<LineSeries> lineSeriesContainer)
        {
            var backGroundColor = ResourceManager.IndigoBackGroundColor;
            var lineColor = ResourceManager.IndigoDataColor;
            // Half the thickness used by setIndigoLineStyle, so many overlapping lines stay
            // readable.
            var thickness = 0.5;
            foreach (var lineSeries in lineSeriesContainer)
            {
                lineSeries.Color = lineColor;
                lineSeries.StrokeThickness = thickness;
                lineSeries.TrackerFormatString = $"{{1}} : {{2}}{Environment.NewLine}{{3}} : {{4}}";
            }
        }

        /// <summary>
        /// Restyles a scatter series in place with small blue circles and a two-line X/Y tracker.
        /// Only these four properties change.
        /// </summary>
        public static void setIndigoScatterSeriesStyle(ScatterSeries scatterSeries)
        {
            scatterSeries.MarkerType = MarkerType.Circle;
            scatterSeries.MarkerFill = ResourceManager.IndigoBlueDataColor;
            scatterSeries.MarkerSize = 3;
            scatterSeries.TrackerFormatString = $"{{1}} : {{2}}{Environment.NewLine}{{3}} : {{4}}";
        }
        #endregion
        #endregion

        #region ::::: Data Conversion Sector :::::
        /// <summary>
        /// Turns a list of numeric strings into histogram bars by sending the strings to the
        /// histogram service in midpoint mode. Each returned bin becomes one point. There are two
        /// failure paths with different results: a string that does not convert yields an empty
        /// list, and a service error yields null, so callers must handle both.
        /// </summary>
        public static IList<QdaDataPoint> GetDataLinearBarPoints(IList<string> dataList)
        {
            var chartItemList = new List<QdaDataPoint>();
            var doubleList = new List<double>();
            // This loop only validates: each string is converted with the current culture, and the
            // first failure logs the exception and ends the method. The original strings, not the
            // parsed values, are what the service receives.
            foreach(var item in dataList)
            {
                try
                {
                    doubleList.Add(Convert.ToDouble(item));
                }
                catch(Exception e)
                {
                    log.Error(e);
                    // Returns the still-empty list, so the caller gets no bars rather than a
                    // partial set.
                    return chartItemList;
                }
            }

            // Midpoint mode is requested, matching how each bar's X is computed below from the bin
            // edges.
            var input = new HistogramInput
            {
                HistogramMode = (int)QI_HISTOGRAM_MODE.QI_HISTOGRAM_MID_POINT,
                Values = dataList,
            };


            // Result blocks the calling thread until the service answers. Any exception from the
            // call surfaces here, wrapped in an AggregateException.
            var output = mainWindow.WebClient.HistogramAsync(input).Result;
            if (output.Code != Constant.QI_SUCCESS)
            {
                log.Error(output.Message);
                // A non-success code returns null rather than an empty list, so a caller can tell
                // service failure apart from bad input.
                return null;
            }

            var outputContents = output.Contents;

            for (var i=0; i< outputContents.BinInformation.Count(); i++)
            {
                var binInfo = outputContents.BinInformation[i];
                // X is the bin midpoint and Y the count, and the bin edges are kept on the point.
                // For example, a bin from 10 to 20 with 7 values becomes X 15, Y 7, min 10, max
                // 20. The remaining arguments are fixed at zero and empty strings.
                chartItemList.Add(new QdaDataPoint((Convert.ToDouble(binInfo.Min) + Convert.ToDouble(binInfo.Max))/2 , Convert.ToDouble(binInfo.Count), Convert.ToDouble(binInfo.Min), Convert.ToDouble(binInfo.Max),0, "", "", ""));  
            }

            // Bins keep the order in which the service returned them.
            return chartItemList;

        }

        /// <summary>
        /// Computes the data extent of a box plot. The x range comes from the box positions. The y
        /// range runs from the lowest lower whisker to the highest upper whisker, widened to
        /// include any outlier points. boxData must not be empty, since Min and Max throw on an
        /// empty sequence.
        /// </summary>
        public static ChartXY ChartXYForBoxPlot(List<BoxPlotItem> boxData, IList<ScatterPoint> scatterPoints)
        {
            double scatterPointsYMin = 0;
            double scatterPointsYMax = 0;
            // Outlier bounds are only computed when outliers exist; otherwise the zero defaults
            // are never used in the y range.
            if(scatterPoints.Count() > 0)
            {
                scatterPointsYMin = scatterPoints.Select(x => x.Y).Min();
                scatterPointsYMax = scatterPoints.Select(x => x.Y).Max();
            }

            // Boxes sit at category positions, so for three boxes at 0, 1 and 2 this gives xMin 0
            // and xMax 2.
            double xMin = boxData.Select(x => x.X).Min();
            double xMax = boxData.Select(x => x.X).Max();

            // Worked example: whiskers from 5 to 40 with outliers at 2 and 55 give yMin 2 and yMax
            // 55. Without outliers the result would be 5 and 40.
            double yMin = scatterPoints.Count() > 0 ? Math.Min(boxData.Select(x=> x.LowerWhisker).Min(), scatterPointsYMin) : boxData.Select(x=> x.LowerWhisker).Min();
            double yMax = scatterPoints.Count() > 0 ? Math.Max(boxData.Select(x => x.UpperWhisker).Max(), scatterPointsYMax) : boxData.Select(x=> x.UpperWhisker).Max();

            return new ChartXY(xMin, xMax, yMin, yMax);
        }

        // 이상치 - IQR의 1.5배를 초과하는 값.
        // 수염(최소값) - 1사분위 - 1.5 * IQR
        // 수염(최대값) - 3사분위 + 1.5 * IQR
        public static IList<double> FiveNumberAndPointForBoxPlot(IList<double> dataList, ref IList<ScatterPoint> scatterPoints, int scatterColumnIndex = 0) 
        {
            // Gets quartiles from the basic statistics service and returns six values in a fixed
            // order: lower whisker, Q1, median, Q3, upper whisker, mean. Values outside the
            // whiskers are appended to scatterPoints at X = scatterColumnIndex, so several boxes
            // can share one outlier list. The list is added to, never reassigned, despite the ref.
            // On a service error the method returns null and scatterPoints is left unchanged.
            var strDataList = new List<string>();
            foreach (var d in dataList)
            {
                strDataList.Add(d.ToString());
            }

            // Values are sent as strings formatted with the current culture. The service is asked
            // for a 0.95 confidence level, though only quartiles, IQR, median and mean are read
            // back.
            var input = new BasicStatisticsInput
            {
                ConfidenceLevel = "0.95",
                Values = strDataList,
            };

            // Result blocks the calling thread until the statistics service replies.
            var output = mainWindow.WebClient.BasicStatisticsAsync(input).Result;
            if (output.Code != Constant.QI_SUCCESS)
            {               
                log.Error(output.Message);
                // null tells the caller no box can be drawn; the caller must check it before
                // indexing the result.
                return null;               
            }

            var result = new List<double>();
            double Minimum;
            double Maximum;
            var q1 = 0.0;
            var q3 = 0.0;
            // Both quartiles must parse for the IQR-based whiskers to be used. If either fails,
            // the method falls back to the median and the raw extremes.
            var check = double.TryParse(output.Contents.Q1, out q1);
            var check1 = double.TryParse(output.Contents.Q3, out q3);

            if(check && check1)
            {
                // The lower whisker is the smallest value at or above Q1 − 1.5·IQR, and the upper
                // whisker the largest value at or below Q3 + 1.5·IQR. Example: data 1, 2, 3, 4,
                // 100 with Q1 2, Q3 4 and IQR 2 gives fences −1 and 7. The whiskers are then 1 and
                // 4, and 100 becomes an outlier.
                Minimum = dataList.Where(x => x >= Convert.ToDouble(output.Contents.Q1) - 1.5 * Convert.ToDouble(output.Contents.IQR)).Min();
                Maximum = dataList.Where(x => x <= Convert.ToDouble(output.Contents.Q3) + 1.5 * Convert.ToDouble(output.Contents.IQR)).Max();
            }
            else
            {
                // Fallback: the box collapses to the median line and the whiskers span the full
                // data. With these bounds no value is outside them, so no outliers are added.
                q1 = Convert.ToDouble(output.Contents.Q2);
                q3 = Convert.ToDouble(output.Contents.Q2);
                Minimum = dataList.Min();
                Maximum = dataList.Max();
            }

            foreach (var data in dataList)
            {
                // Strict comparisons mean a value equal to a whisker stays inside the box plot and
                // is not drawn as a separate point.
                if(data < Minimum || data > Maximum)
                {
                    //수염을 특정 값 밖에 칠 경우 각 차트별로 이상치 지점을 표시해줌
                    scatterPoints.Add(new ScatterPoint(scatterColumnIndex, data));
                }
            }       

            // The caller depends on this index order (0 lower whisker through 5 mean) when
            // building box items.
            result.Add(Minimum); //최솟값
            result.Add(q1); //제 1사분위 값
            result.Add(Convert.ToDouble(output.Contents.Q2)); //제 2사분위 값
            result.Add(q3); //제 3사분위 값
            result.Add(Maximum); //최댓값
            result.Add(Convert.ToDouble(output.Contents.Mean)); //평균
            

            // The list always has exactly six entries on success.
            return result;
        }

        #endregion
    }
}
