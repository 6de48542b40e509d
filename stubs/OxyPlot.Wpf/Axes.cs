// Stand-in for OxyPlot.Wpf's axis elements (OxyPlot 2.0 WPF): each holds the position, range,
// tick, grid and title settings it is given. Nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using OxyPlot.Axes;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// As with the annotations, each axis setting is a plain property here rather than one of
    /// OxyPlot.Wpf's dependency properties, so XAML accepts a literal value but not a Binding.
    /// </summary>
    public abstract class Axis : FrameworkElement
    {
        public AxisPosition Position { get; set; } = AxisPosition.Left;
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public double MinimumPadding { get; set; }
        public double MaximumPadding { get; set; }
        public double MajorStep { get; set; } = double.NaN;
        public double MinorTickSize { get; set; } = 4;
        public TickStyle TickStyle { get; set; } = TickStyle.Outside;
        public Color TicklineColor { get; set; } = Colors.Black;
        public Color MajorGridlineColor { get; set; }
        public LineStyle MajorGridlineStyle { get; set; } = LineStyle.None;
        public Color TextColor { get; set; }
        public string Title { get; set; }
        public Color TitleColor { get; set; }
        public string TitleFont { get; set; }
        public double TitleFontSize { get; set; } = double.NaN;
        public FontWeight TitleFontWeight { get; set; } = System.Windows.FontWeights.Normal;
        public double AxisTitleDistance { get; set; } = 4;
        public bool UseSuperExponentialFormat { get; set; }
    }

    public class LinearAxis : Axis
    {
    }

    public class CategoryAxis : LinearAxis
    {
        public IEnumerable ItemsSource { get; set; }

        public IList<string> Labels { get; } = new List<string>();
    }

    public class LogarithmicAxis : Axis
    {
        public double Base { get; set; } = 10;
    }
}
