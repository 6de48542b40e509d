// Stand-in for the Blend SDK's Microsoft.Expression.Drawing: BlockArrow (a Shape) with its
// Orientation, and the namespaces the project imports. A renderer is not rebuilt: the arrow
// holds its Orientation and the Shape settings (Fill, transforms, ...) and draws nothing.
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Expression.Media;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/drawing", "Microsoft.Expression.Shapes")]

namespace Microsoft.Expression.Media
{
    public enum ArrowOrientation
    {
        Left,
        Right,
        Up,
        Down
    }
}

namespace Microsoft.Expression.Shapes
{
    public class BlockArrow : Shape
    {
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(nameof(Orientation), typeof(ArrowOrientation), typeof(BlockArrow), new PropertyMetadata(ArrowOrientation.Right));

        public ArrowOrientation Orientation
        {
            get => (ArrowOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        protected override Geometry DefiningGeometry => Geometry.Empty;
    }
}

namespace Microsoft.Expression.Drawing.Core
{
    // The project imports this namespace but uses nothing from it.
    internal static class NamespaceMarker { }
}
