// Stand-in for OxyPlot.Wpf's annotation elements (OxyPlot 2.0 WPF): each holds the text,
// colour, line and place settings it is given. Nothing is drawn.
using System.Windows;
using System.Windows.Media;
using OxyPlot.Annotations;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Unlike OxyPlot.Wpf, these annotation settings are plain properties rather than dependency
    /// properties, so XAML can give them literal values but cannot set a Binding on them.
    /// </summary>
    public abstract class Annotation : FrameworkElement
    {
    }

    public abstract class TextualAnnotation : Annotation
    {
        public string Text { get; set; }
        public Color TextColor { get; set; } = Colors.Black;
        public System.Windows.HorizontalAlignment TextHorizontalAlignment { get; set; } = System.Windows.HorizontalAlignment.Center;
        public System.Windows.VerticalAlignment TextVerticalAlignment { get; set; } = System.Windows.VerticalAlignment.Center;
    }

    public abstract class PathAnnotation : TextualAnnotation
    {
        public Color Color { get; set; } = Colors.Blue;
        public LineStyle LineStyle { get; set; } = LineStyle.Dash;
        public double StrokeThickness { get; set; } = 1;
    }

    public class LineAnnotation : PathAnnotation
    {
        public LineAnnotationType Type { get; set; } = LineAnnotationType.LinearEquation;
        public double X { get; set; }
        public double Y { get; set; }
        public double MinimumY { get; set; } = double.MinValue;
        public double MaximumY { get; set; } = double.MaxValue;
    }

    public abstract class ShapeAnnotation : TextualAnnotation
    {
        public Color Fill { get; set; } = Colors.LightBlue;
        public double StrokeThickness { get; set; }
    }

    public class PointAnnotation : ShapeAnnotation
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Size { get; set; } = 4;
    }
}
