// Stand-in for OxyPlot.Wpf's series elements (OxyPlot 2.0 WPF): each is an ItemsControl, so
// it takes its points through ItemsSource (bindable in XAML) or Items, and holds the style
// settings it is given. Nothing is drawn.
using System.Windows.Controls;
using System.Windows.Media;
using OxyPlot.Series;

namespace OxyPlot.Wpf
{
    public abstract class Series : ItemsControl
    {
        public Color Color { get; set; } = Colors.Transparent;
        public string Title { get; set; }
        public string TrackerFormatString { get; set; }
        public string TrackerKey { get; set; }
    }

    public class LineSeries : Series
    {
        public LineStyle LineStyle { get; set; } = LineStyle.Automatic;
        public double StrokeThickness { get; set; } = 2;
        public MarkerType MarkerType { get; set; } = MarkerType.None;
        public Color MarkerFill { get; set; } = Colors.Transparent;
        public double MarkerSize { get; set; } = 3;
        public Color MarkerStroke { get; set; } = Colors.Transparent;
        public double MarkerStrokeThickness { get; set; } = 1;
    }

    public class AreaSeries : LineSeries
    {
    }

    public class ScatterSeries : Series
    {
        public MarkerType MarkerType { get; set; } = MarkerType.Square;
        public Color MarkerFill { get; set; } = Colors.Transparent;
        public double MarkerSize { get; set; } = 5;
        public Color MarkerStroke { get; set; } = Colors.Transparent;
    }

    public class LinearBarSeries : Series
    {
        public double BarWidth { get; set; } = 5;
        public Color FillColor { get; set; } = Colors.Transparent;
        public Color StrokeColor { get; set; } = Colors.Transparent;
    }

    public abstract class BarSeriesBase : Series
    {
        public Color FillColor { get; set; } = Colors.Transparent;
        public Color StrokeColor { get; set; } = Colors.Black;
        public string LabelFormatString { get; set; }
        public LabelPlacement LabelPlacement { get; set; } = LabelPlacement.Outside;
    }

    // Takes OxyPlot.Series.ColumnItem values (see ColumnItem.cs).
    public class ColumnSeries : BarSeriesBase
    {
    }

    // Takes OxyPlot.Series.BoxPlotItem values through Items or ItemsSource.
    public class BoxPlotSeries : Series
    {
        public Color Fill { get; set; } = Colors.Transparent;
        public Color Stroke { get; set; } = Colors.Black;
    }
}
