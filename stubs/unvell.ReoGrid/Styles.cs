// Stand-in for unvell.ReoGrid's range styles and option enums the program sets
// (ReferenceRangeStyle, RangeBorderStyle, ReoGridHorAlign, SelectionForwardDirection,
// ReoGridMouseButtons). They are held by the worksheet; nothing is drawn from them.
using unvell.ReoGrid.Graphics;

namespace unvell.ReoGrid
{
    public enum ReoGridHorAlign
    {
        General,
        Left,
        Center,
        Right
    }

    public enum SelectionForwardDirection
    {
        Right,
        Down
    }

    // The mouse buttons of a worksheet mouse event (CellMouseEventArgs.Buttons).
    public enum ReoGridMouseButtons
    {
        None = 0,
        Left = 0x100000,
        Right = 0x200000,
        Middle = 0x400000
    }

    public struct RangeBorderStyle
    {
        public RangeBorderStyle(SolidColor color)
        {
            Color = color;
            IsEmpty = false;
        }

        public SolidColor Color { get; }

        public bool IsEmpty { get; private set; }

        public static RangeBorderStyle Empty => new RangeBorderStyle { IsEmpty = true };

        public static RangeBorderStyle GraySolid => new RangeBorderStyle(SolidColor.Gray);
    }

    public class ReferenceRangeStyle
    {
        public SolidColor BackColor { get; set; }

        public ReoGridHorAlign HorizontalAlign { get; set; }
    }
}

namespace unvell.ReoGrid.Graphics
{
    public struct SolidColor
    {
        public SolidColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public static SolidColor WhiteSmoke => new SolidColor(255, 245, 245, 245);

        internal static SolidColor Gray => new SolidColor(255, 128, 128, 128);
    }
}
