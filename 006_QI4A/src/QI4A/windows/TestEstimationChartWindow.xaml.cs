/*
 * Draws a result curve with shaded reject regions inside a WPF user control. The constructor
 * receives a parameter object with input settings, computed results and a title, and passes them
 * straight to setChartDesign, which runs once. That method turns the result's graph points into a
 * line series and derives axis bounds from them. It then lets ChartManager apply the shared style
 * and shades the reject region chosen by EstimationMode. Last, it draws a dashed marker at x = 0
 * and attaches the series and axes to the plot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using OxyPlot;
using OxyPlot.Wpf;
using System.Collections.ObjectModel;
using MarkerType = OxyPlot.MarkerType;
using LineSeries = OxyPlot.Wpf.LineSeries;
using LinearAxis = OxyPlot.Wpf.LinearAxis;
using OxyColor = OxyPlot.OxyColor;
using OxyThickness = OxyPlot.OxyThickness;
using QIEngineWrapper.Models;

namespace QI4A
{
    /// <summary>
    /// Carries the three values the chart window needs through its single constructor argument; the
    /// parameterless constructor leaves all three null.
    /// </summary>
    public class TestEstimationChartParams
    {
        public TestEstimationChartParams() { }

        public TestEstimationChartParams(TestEstimation1POPMEANInput inputContents, TestEstimation1POPMEANOutputContents results, string title)
        {
            InputContents = inputContents;
            Results = results;
            Title = title;
        }

        public TestEstimation1POPMEANInput InputContents { get; set; }
        public TestEstimation1POPMEANOutputContents Results { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// TestEstimationChartWindow.xaml에 대한 상호 작용 논리 TestEstimationChartWindow
    /// </summary>
    public partial class TestEstimationChartWindow : UserControl
    {
        // Logger
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        // Access to the main window
        private readonly MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        public TestEstimationChartWindow(TestEstimationChartParams testEstimationChartParams)
        {
            InitializeComponent();
            // Binds the control to itself so XAML bindings resolve against its own properties.
            this.DataContext = this;

            setChartDesign(testEstimationChartParams.InputContents, testEstimationChartParams.Results, testEstimationChartParams.Title);
        }

        private void setChartDesign(TestEstimation1POPMEANInput inputContents, TestEstimation1POPMEANOutputContents results, string title)
        {
            // Copies each graph point into an OxyPlot DataPoint, converting X and Y to double;
            // order is kept, so pts1[0] and the last entry are the curve's two ends as the results
            // deliver them.
            List<DataPoint> pts1 = new List<DataPoint>();
            foreach (TestEstimation1POPMEANOutputPoints t1p in results.Graph.Points)
            {
                pts1.Add(new DataPoint(Convert.ToDouble(t1p.X), Convert.ToDouble(t1p.Y)));
            }

            Plot plot = testEstimationPlot;
            LineSeries series = new LineSeries { ItemsSource = pts1 };

            //Use below code to send the axes to the design method in ChartManager
            LinearAxis xaxis = new LinearAxis();
            LinearAxis yaxis = new LinearAxis();

            List<LineSeries> lineSerieses = new List<LineSeries>
            {
                series
            };

            // listSerieses holds only pts1, so each bound below equals the plain min or max of
            // pts1; for points (-3,0.1), (0,0.4), (3,0.1) that gives x from -3 to 3 and y from 0.1
            // to 0.4. An empty Points list makes Min throw InvalidOperationException.
            var listSerieses = new List<IList<DataPoint>>() { pts1 };

            double xmin = Math.Min(pts1.Select(x => x.X).Min(), listSerieses.Select(x => x.Select(z => z.X).Min()).Min());
            double xmax = Math.Max(pts1.Select(x => x.X).Max(), listSerieses.Select(x => x.Select(z => z.X).Max()).Max());

            double ymin = Math.Min(pts1.Select(x => x.Y).Min(), listSerieses.Select(x => x.Select(z => z.Y).Min()).Min());
            double ymax = Math.Max(pts1.Select(x => x.Y).Max(), listSerieses.Select(x => x.Select(z => z.Y).Max()).Max());
            var chartmaxmin = new ChartXY(xmin, xmax, ymin, ymax);

            ChartManager.setIndigoLineStyle(plot, lineSerieses, xaxis, yaxis, chartmaxmin, title);
            //Turn off markers for plot
            foreach (LineSeries ls in lineSerieses)
            {
                // Runs after the styling call, so no marker survives whatever that call set.
                ls.MarkerType = MarkerType.None;
            }

            // The doubled braces in the interpolated string leave the placeholders {1} : {2} and
            // {3} : {4} on two lines, which OxyPlot fills with the x-axis title and value, then
            // the y-axis title and value.
            series.TrackerFormatString = $"{{1}} : {{2}}{Environment.NewLine}{{3}} : {{4}}";
            series.Color = ResourceManager.ParetoPlotDataColor3;

            // Mode 1 shades both tails: area1 runs from the first curve point to RejectRegion[1]
            // and area2 from RejectRegion[0] to the last point, so RejectRegion needs at least two
            // entries here. Each area gets only two points, so its top edge is a straight segment
            // between them, not the curve itself.
            if (inputContents.EstimationMode == 1) //Reject is outside the interval which is the two parts
            {
                AreaSeries area1 = new AreaSeries();
                AreaSeries area2 = new AreaSeries();

                var x1 = new List<DataPoint>();
                x1.Add(new DataPoint(pts1[0].X, pts1[0].Y));
                x1.Add(new DataPoint(Convert.ToDouble(results.Graph.RejectRegion[1].X), Convert.ToDouble(results.Graph.RejectRegion[1].Y)));
                var x2 = new List<DataPoint>();
                x2.Add(new DataPoint(Convert.ToDouble(results.Graph.RejectRegion[0].X), Convert.ToDouble(results.Graph.RejectRegion[0].Y)));
                x2.Add(new DataPoint(pts1[pts1.Count - 1].X, pts1[pts1.Count - 1].Y));

                area1.ItemsSource = x1;
                area2.ItemsSource = x2;
                plot.Series.Add(area1);
                plot.Series.Add(area2);
            }
            else //Reject is inside or oustide one part
            {
                AreaSeries area3 = new AreaSeries();

                var x1 = new List<DataPoint>();
                // Mode 2 shades the left tail up to RejectRegion[0]; any other mode value falls to
                // the else branch and shades from RejectRegion[0] to the right end.
                if (inputContents.EstimationMode == 2) //is inside the interval
                {
                    x1.Add(new DataPoint(pts1[0].X, pts1[0].Y));
                    x1.Add(new DataPoint(Convert.ToDouble(results.Graph.RejectRegion[0].X), Convert.ToDouble(results.Graph.RejectRegion[0].Y)));
                }
                else //is outside the interval
                {
                    x1.Add(new DataPoint(Convert.ToDouble(results.Graph.RejectRegion[0].X), Convert.ToDouble(results.Graph.RejectRegion[0].Y)));
                    x1.Add(new DataPoint(pts1[pts1.Count - 1].X, pts1[pts1.Count - 1].Y));
                }
                area3.ItemsSource = x1;
                plot.Series.Add(area3);
            }

            ObservableCollection<Annotation> annotations = plot.Annotations;
            LineAnnotation a1 = new LineAnnotation();
            a1.Color = ResourceManager.ParetoPlotDataColor3;
            a1.StrokeThickness = 1;
            a1.LineStyle = LineStyle.Dash;
            a1.Type = OxyPlot.Annotations.LineAnnotationType.Vertical;
            a1.X = 0;
            a1.MinimumY = 0;
            // Takes the curve height at exactly X == 0.0; if no point has that X, FirstOrDefault
            // yields a default DataPoint whose Y is 0, so the dashed line collapses to zero
            // height.
            a1.MaximumY = pts1.Where(x => x.X == 0.0).FirstOrDefault().Y;

            annotations.Add(a1);

            plot.Subtitle = string.Empty;
            plot.IsLegendVisible = true;

            xaxis.TickStyle = OxyPlot.Axes.TickStyle.Outside;
            xaxis.MajorGridlineColor = ResourceManager.IndigoMainGridColor;
            yaxis.TickStyle = OxyPlot.Axes.TickStyle.Outside;
            yaxis.MajorGridlineColor = ResourceManager.IndigoMainGridColor;

            // Line series are added after the areas, and OxyPlot renders series in collection
            // order, so the curve draws on top of the shading.
            foreach (LineSeries addLine in lineSerieses)
            {
                plot.Series.Add(addLine);
            }

            // The axes built above are attached only here, after ChartManager and the tick and
            // gridline settings have configured them.
            plot.Axes.Add(xaxis);
            plot.Axes.Add(yaxis);
        }
    }
}
