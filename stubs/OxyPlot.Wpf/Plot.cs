// Stand-in for OxyPlot.Wpf's Plot and PlotView (the WPF plot elements of OxyPlot 2.0, which
// OxyPlot.Core 2.2 no longer carries). A renderer is not rebuilt: a Plot holds the axes,
// series, annotations and the title/legend/plot-area settings it is given (its elements are
// its logical children, so their bindings see its DataContext), and a PlotView holds its
// PlotModel; neither draws anything.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

[assembly: System.Windows.Markup.XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    /// <summary>
    /// The title, legend and plot-area settings are plain properties here, not OxyPlot.Wpf's
    /// dependency properties, so XAML takes literal values for them but cannot set a Binding on
    /// them.
    /// </summary>
    public class Plot : Control
    {
        public Plot()
        {
            Axes = NewElementCollection<Axis>();
            Series = NewElementCollection<Series>();
            Annotations = NewElementCollection<Annotation>();
            ActualController = new PlotController();
        }

        public ObservableCollection<Axis> Axes { get; }

        public ObservableCollection<Series> Series { get; }

        public ObservableCollection<Annotation> Annotations { get; }

        public IPlotController ActualController { get; }

        public string Title { get; set; }
        public Color TitleColor { get; set; }
        public string TitleFont { get; set; }
        public double TitleFontSize { get; set; } = 18;

        public string Subtitle { get; set; }
        public Color SubtitleColor { get; set; }
        public string SubtitleFont { get; set; }
        public double SubtitleFontSize { get; set; } = 14;

        public double DefaultFontSize { get; set; } = 12;
        public Color TextColor { get; set; } = Colors.Black;

        public Brush PlotAreaBackground { get; set; }
        public Color PlotAreaBorderColor { get; set; } = Colors.Black;
        public Thickness PlotAreaBorderThickness { get; set; } = new Thickness(1);

        public bool IsLegendVisible { get; set; } = true;
        public Color LegendBorder { get; set; }
        public double LegendBorderThickness { get; set; }
        public string LegendFont { get; set; }
        public double LegendFontSize { get; set; } = 12;
        public double LegendItemSpacing { get; set; }
        public double LegendMargin { get; set; }
        public LegendOrientation LegendOrientation { get; set; } = LegendOrientation.Vertical;
        public double LegendPadding { get; set; }
        public LegendPlacement LegendPlacement { get; set; } = LegendPlacement.Inside;
        public LegendPosition LegendPosition { get; set; } = LegendPosition.RightTop;
        public double LegendSymbolLength { get; set; } = 16;
        public Color LegendTextColor { get; set; }
        public Color LegendTitleColor { get; set; }

        protected override IEnumerator LogicalChildren =>
            Axes.Cast<object>().Concat(Series).Concat(Annotations).GetEnumerator();

        private ObservableCollection<T> NewElementCollection<T>() where T : FrameworkElement
        {
            var collection = new LogicalChildCollection<T>(this);
            collection.CollectionChanged += OnElementsChanged;
            return collection;
        }

        private void OnElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (object item in e.OldItems)
                    RemoveLogicalChild(item);
            if (e.NewItems != null)
                foreach (object item in e.NewItems)
                    AddLogicalChild(item);
        }

        // Clear() drops the elements as logical children too.
        private class LogicalChildCollection<T> : ObservableCollection<T>
        {
            private readonly Plot owner;

            public LogicalChildCollection(Plot owner)
            {
                this.owner = owner;
            }

            protected override void ClearItems()
            {
                foreach (T item in this)
                    owner.RemoveLogicalChild(item);
                base.ClearItems();
            }
        }
    }

    public class PlotView : Control
    {
        /// <summary>
        /// Unlike OxyPlot.Wpf, where Model is a dependency property, this is a plain property: a
        /// XAML Binding cannot be set on it, so code has to assign it.
        /// </summary>
        public PlotModel Model { get; set; }
    }
}
