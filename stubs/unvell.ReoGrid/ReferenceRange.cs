// Stand-in for unvell.ReoGrid.ReferenceRange: a range of a worksheet (clipped to the sheet),
// its data, and the style and borders the program gives it, which the worksheet holds.

namespace unvell.ReoGrid
{
    public class ReferenceRange
    {
        internal ReferenceRange(Worksheet worksheet, RangePosition position)
        {
            Worksheet = worksheet;
            Position = position;
        }

        public Worksheet Worksheet { get; }

        public RangePosition Position { get; }

        public object[,] Data
        {
            get => Worksheet.GetRangeData(Position);
            set => Worksheet.SetRangeData(Position, value);
        }

        /// <summary>
        /// The worksheet only holds this style for the range, while ReoGrid applies a range's style
        /// to its cells, which this stub does not do.
        /// </summary>
        public ReferenceRangeStyle Style => Worksheet.GetRangeStyle(Position);

        public RangeBorderStyle BorderAll
        {
            get => Worksheet.GetRangeBorders(Position).All;
            set
            {
                RangeBorders borders = Worksheet.GetRangeBorders(Position);
                borders.All = value;
                borders.Bottom = value;
            }
        }

        public RangeBorderStyle BorderBottom
        {
            get => Worksheet.GetRangeBorders(Position).Bottom;
            set => Worksheet.GetRangeBorders(Position).Bottom = value;
        }

        public static implicit operator RangePosition(ReferenceRange range) => range.Position;
    }

    internal class RangeBorders
    {
        public RangeBorderStyle All { get; set; } = RangeBorderStyle.Empty;

        public RangeBorderStyle Bottom { get; set; } = RangeBorderStyle.Empty;
    }
}
