// Stand-in for unvell.ReoGrid's Cell, ColumnHeader and RowHeader: a cell of a worksheet with
// its place and data (setting Data goes through the worksheet, which raises CellDataChanged),
// and the header texts.
namespace unvell.ReoGrid
{
    public class Cell
    {
        internal object data;

        internal Cell(Worksheet worksheet, int row, int column)
        {
            Worksheet = worksheet;
            Row = row;
            Column = column;
        }

        public Worksheet Worksheet { get; }

        public int Row { get; internal set; }

        public int Column { get; internal set; }

        public CellPosition Position => new CellPosition(Row, Column);

        public string Address => Position.ToAddress();

        public object Data
        {
            get => data;
            set => Worksheet.SetSingleCellData(this, value);
        }

        public override string ToString() => Address;
    }

    public class ColumnHeader
    {
        private string text;

        internal ColumnHeader(int index)
        {
            Index = index;
        }

        internal int Index { get; }

        // The column's letters ("A", "B", ...) until a text is given.
        public string Text
        {
            get => text ?? RGUtility.GetColumnLetters(Index);
            set => text = value;
        }
    }

    public class RowHeader
    {
        internal RowHeader()
        {
        }

        public string Text { get; set; }
    }
}
