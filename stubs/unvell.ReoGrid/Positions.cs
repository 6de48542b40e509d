// Stand-in for unvell.ReoGrid's CellPosition and RangePosition: a cell's zero-based row and
// column, and a block of cells (start row/column and row/column count), with the address
// form ("A1", "A1:C3") and the tests the program calls.
using System;

namespace unvell.ReoGrid
{
    /// <summary>
    /// Holds a cell's zero-based row and column, and a block given by its top-left cell with row
    /// and column counts. FromCellPosition accepts the two corners in either order, so corners
    /// (3,2) and (1,0) give row 1, column 0, 3 rows and 3 columns.
    /// </summary>
    public struct CellPosition : IEquatable<CellPosition>
    {
        public CellPosition(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; set; }

        public int Col { get; set; }

        // "A1" for row 0, column 0.
        public string ToAddress() => RGUtility.GetColumnLetters(Col) + (Row + 1).ToString();

        public bool Equals(CellPosition other) => Row == other.Row && Col == other.Col;

        public override bool Equals(object obj) => obj is CellPosition other && Equals(other);

        public override int GetHashCode() => (Row * 397) ^ Col;

        public override string ToString() => ToAddress();
    }

    public struct RangePosition : IEquatable<RangePosition>
    {
        public RangePosition(int row, int col, int rows, int cols)
        {
            Row = row;
            Col = col;
            Rows = rows;
            Cols = cols;
        }

        public int Row { get; set; }

        public int Col { get; set; }

        public int Rows { get; set; }

        public int Cols { get; set; }

        public int EndRow => Row + Rows - 1;

        public int EndCol => Col + Cols - 1;

        // The range from one corner cell to the other (both included), in either order.
        public static RangePosition FromCellPosition(int startRow, int startCol, int endRow, int endCol)
        {
            int row = Math.Min(startRow, endRow);
            int col = Math.Min(startCol, endCol);
            return new RangePosition(row, col, Math.Abs(endRow - startRow) + 1, Math.Abs(endCol - startCol) + 1);
        }

        public bool Contains(int row, int col) =>
            row >= Row && row <= EndRow && col >= Col && col <= EndCol;

        public bool Contains(CellPosition position) => Contains(position.Row, position.Col);

        public bool IntersectWith(RangePosition other) =>
            Rows > 0 && Cols > 0 && other.Rows > 0 && other.Cols > 0 &&
            Row <= other.EndRow && other.Row <= EndRow &&
            Col <= other.EndCol && other.Col <= EndCol;

        public string ToAddress() =>
            new CellPosition(Row, Col).ToAddress() + ":" + new CellPosition(EndRow, EndCol).ToAddress();

        public bool Equals(RangePosition other) =>
            Row == other.Row && Col == other.Col && Rows == other.Rows && Cols == other.Cols;

        public override bool Equals(object obj) => obj is RangePosition other && Equals(other);

        public override int GetHashCode() => (((Row * 397) ^ Col) * 397 ^ Rows) * 397 ^ Cols;

        public override string ToString() => ToAddress();
    }
}
