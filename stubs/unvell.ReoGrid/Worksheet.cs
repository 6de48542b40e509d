// Stand-in for unvell.ReoGrid.Worksheet: the data sheet. It really holds the program's cells
// (by row/column and by address), their data, ranges, header texts, row heights and column
// widths, the selection, and raises the events the program subscribes to when these change.
// It draws nothing.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using unvell.ReoGrid.Events;

namespace unvell.ReoGrid
{
    public class Worksheet
    {
        internal const int DefaultRows = 200;
        internal const int DefaultCols = 100;

        private Dictionary<(int Row, int Col), Cell> cells = new Dictionary<(int, int), Cell>();
        private Dictionary<int, RowHeader> rowHeaders = new Dictionary<int, RowHeader>();
        private Dictionary<int, ColumnHeader> columnHeaders = new Dictionary<int, ColumnHeader>();
        private Dictionary<int, ushort> rowHeights = new Dictionary<int, ushort>();
        private Dictionary<int, ushort> columnWidths = new Dictionary<int, ushort>();
        private readonly Dictionary<RangePosition, ReferenceRangeStyle> rangeStyles = new Dictionary<RangePosition, ReferenceRangeStyle>();
        private readonly Dictionary<RangePosition, RangeBorders> rangeBorders = new Dictionary<RangePosition, RangeBorders>();
        private readonly List<RangePosition> mergedRanges = new List<RangePosition>();

        internal Worksheet()
        {
            Cells = new CellCollection(this);
            ColumnHeaders = new ColumnHeaderCollection(this);
            RowHeaders = new RowHeaderCollection(this);
            Ranges = new ReoGridRangeCollection(this);
            Reset();
        }

        public event EventHandler<CellEventArgs> CellDataChanged;
        public event EventHandler<CellAfterEditEventArgs> AfterCellEdit;
        public event EventHandler<RangeEventArgs> AfterPaste;
        public event EventHandler<CellMouseEventArgs> CellMouseDown;

        public CellCollection Cells { get; }

        public ColumnHeaderCollection ColumnHeaders { get; }

        public RowHeaderCollection RowHeaders { get; }

        public ReoGridRangeCollection Ranges { get; }

        public int Rows { get; private set; }

        public int Columns { get; private set; }

        public RangePosition SelectionRange { get; set; } = new RangePosition(0, 0, 1, 1);

        public SelectionForwardDirection SelectionForwardDirection { get; set; } = SelectionForwardDirection.Right;

        // The last row / column index that holds data (-1 when the sheet is empty).
        public int MaxContentRow => cells.Values.Where(c => c.data != null).Select(c => c.Row).DefaultIfEmpty(-1).Max();

        public int MaxContentCol => cells.Values.Where(c => c.data != null).Select(c => c.Column).DefaultIfEmpty(-1).Max();

        // From A1 to the last row and column that hold data.
        public RangePosition UsedRange => new RangePosition(0, 0, MaxContentRow + 1, MaxContentCol + 1);

        public object this[int row, int col]
        {
            get => GetCellData(row, col);
            set => SetCellData(row, col, value);
        }

        public object this[string address]
        {
            get
            {
                CellPosition pos = RGUtility.ParseCellAddress(address);
                return GetCellData(pos.Row, pos.Col);
            }
            set
            {
                if (address != null && address.Contains(":"))
                {
                    SetRangeData(RGUtility.ParseRangeAddress(address), value);
                    return;
                }
                CellPosition pos = RGUtility.ParseCellAddress(address);
                SetCellData(pos.Row, pos.Col, value);
            }
        }

        // Empties the sheet: data, headers, sizes, styles and selection go; the default size comes back.
        public void Reset()
        {
            cells.Clear();
            rowHeaders.Clear();
            columnHeaders.Clear();
            rowHeights.Clear();
            columnWidths.Clear();
            rangeStyles.Clear();
            rangeBorders.Clear();
            mergedRanges.Clear();
            Rows = DefaultRows;
            Columns = DefaultCols;
            SelectionRange = new RangePosition(0, 0, 1, 1);
            SelectionForwardDirection = SelectionForwardDirection.Right;
        }

        public void SetRows(int rows) => Resize(rows, Columns);

        public void SetCols(int cols) => Resize(Rows, cols);

        // Sets the sheet's size; cells, headers and sizes beyond it are dropped.
        public void Resize(int rows, int cols)
        {
            if (rows < 0) throw new ArgumentOutOfRangeException(nameof(rows));
            if (cols < 0) throw new ArgumentOutOfRangeException(nameof(cols));
            Rows = rows;
            Columns = cols;
            Remap((r, c) => r < rows && c < cols ? (r, c) : ((int, int)?)null,
                  r => r < rows ? r : (int?)null,
                  c => c < cols ? c : (int?)null);
        }

        public void SetRowsHeight(int row, int count, ushort height)
        {
            for (int r = row; r < row + count; r++)
                rowHeights[r] = height;
        }

        public void SetColumnsWidth(int col, int count, ushort width)
        {
            for (int c = col; c < col + count; c++)
                columnWidths[c] = width;
        }

        public void InsertRows(int row, int count)
        {
            if (count <= 0) return;
            Rows += count;
            Remap((r, c) => (r >= row ? r + count : r, c), r => r >= row ? r + count : r, c => c);
        }

        public void InsertColumns(int col, int count)
        {
            if (count <= 0) return;
            Columns += count;
            Remap((r, c) => (r, c >= col ? c + count : c), r => r, c => c >= col ? c + count : c);
        }

        public void DeleteRows(int row, int count)
        {
            if (count <= 0) return;
            count = Math.Min(count, Rows - row);
            Rows -= count;
            Remap((r, c) => r < row ? (r, c) : r < row + count ? ((int, int)?)null : (r - count, c),
                  r => r < row ? r : r < row + count ? (int?)null : r - count,
                  c => c);
        }

        public void DeleteColumns(int col, int count)
        {
            if (count <= 0) return;
            count = Math.Min(count, Columns - col);
            Columns -= count;
            Remap((r, c) => c < col ? (r, c) : c < col + count ? ((int, int)?)null : (r, c - count),
                  r => r,
                  c => c < col ? c : c < col + count ? (int?)null : c - count);
        }

        public void MergeRange(string address)
        {
            // Only the range is recorded here. The cells inside keep their own data and can still
            // be addressed one by one, whereas ReoGrid joins them into one cell that spans the
            // range.
            mergedRanges.Add(RGUtility.ParseRangeAddress(address));
        }

        // Calls the function for each cell that exists in the range, row by row, until it returns false.
        public void IterateCells(RangePosition range, Func<int, int, Cell, bool> iterator)
        {
            List<Cell> inRange = cells.Values
                .Where(c => range.Contains(c.Row, c.Column))
                .OrderBy(c => c.Row).ThenBy(c => c.Column)
                .ToList();
            foreach (Cell cell in inRange)
            {
                if (!iterator(cell.Row, cell.Column, cell))
                    break;
            }
        }

        // Puts the data at the range's first cell: an object[,] or a DataTable fills a block of
        // its own size (the sheet grows to hold it); any other value goes in every cell of the range.
        public void SetRangeData(RangePosition range, object data)
        {
            if (data is object[,] || data is DataTable)
            {
                SetCellData(range.Row, range.Col, data);
                return;
            }
            for (int r = range.Row; r <= range.EndRow; r++)
                for (int c = range.Col; c <= range.EndCol; c++)
                    SetCellData(r, c, data);
        }

        internal object[,] GetRangeData(RangePosition range)
        {
            var result = new object[Math.Max(range.Rows, 0), Math.Max(range.Cols, 0)];
            for (int r = 0; r < range.Rows; r++)
                for (int c = 0; c < range.Cols; c++)
                    result[r, c] = GetCellData(range.Row + r, range.Col + c);
            return result;
        }

        // Copies the selected cells' data to the clipboard as tab-separated text.
        public bool Copy()
        {
            Clipboard.SetText(RGUtility.ToTabbedString(GetRangeData(SelectionRange)));
            return true;
        }

        // The clipboard's tab-separated text goes in at the selection, which then covers it.
        internal bool Paste()
        {
            string text = Clipboard.GetText();
            if (string.IsNullOrEmpty(text))
                return false;
            object[,] data = RGUtility.ParseTabbedString(text);
            RangePosition target = new RangePosition(SelectionRange.Row, SelectionRange.Col, data.GetLength(0), data.GetLength(1));
            SetRangeData(target, data);
            SelectionRange = target;
            AfterPaste?.Invoke(this, new RangeEventArgs(target));
            return true;
        }

        // The end of an edit of the selected cell: AfterCellEdit may change the new data before
        // it is set; then the selection moves on in the SelectionForwardDirection.
        internal void EndEdit(object newData)
        {
            Cell cell = Cells[SelectionRange.Row, SelectionRange.Col];
            var args = new CellAfterEditEventArgs(cell, newData);
            AfterCellEdit?.Invoke(this, args);
            cell.Data = args.NewData;
            MoveSelectionForward();
        }

        internal void MoveSelectionForward()
        {
            if (SelectionForwardDirection == SelectionForwardDirection.Down)
                MoveSelection(1, 0);
            else
                MoveSelection(0, 1);
        }

        internal void MoveSelection(int rowStep, int colStep)
        {
            int row = Math.Max(0, Math.Min(Rows - 1, SelectionRange.Row + rowStep));
            int col = Math.Max(0, Math.Min(Columns - 1, SelectionRange.Col + colStep));
            SelectionRange = new RangePosition(row, col, 1, 1);
        }

        internal void RaiseCellMouseDown(CellPosition position, ReoGridMouseButtons buttons)
        {
            CellMouseDown?.Invoke(this, new CellMouseEventArgs(position, buttons));
        }

        internal object GetCellData(int row, int col)
        {
            return cells.TryGetValue((row, col), out Cell cell) ? cell.data : null;
        }

        internal void SetCellData(int row, int col, object data)
        {
            if (data is object[,] block)
            {
                EnsureSize(row + block.GetLength(0), col + block.GetLength(1));
                for (int r = 0; r < block.GetLength(0); r++)
                    for (int c = 0; c < block.GetLength(1); c++)
                        SetCellData(row + r, col + c, block[r, c]);
                return;
            }
            if (data is DataTable table)
            {
                EnsureSize(row + table.Rows.Count, col + table.Columns.Count);
                for (int r = 0; r < table.Rows.Count; r++)
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        object value = table.Rows[r][c];
                        SetCellData(row + r, col + c, value == DBNull.Value ? null : value);
                    }
                return;
            }
            if (data == null && !cells.ContainsKey((row, col)))
                return;
            EnsureSize(row + 1, col + 1);
            SetSingleCellData(Cells[row, col], data);
        }

        internal void SetSingleCellData(Cell cell, object data)
        {
            if (Equals(cell.data, data))
                return;
            // The value is stored exactly as given. Text that begins with '=' stays text here,
            // whereas ReoGrid takes it as a formula.
            cell.data = data;
            CellDataChanged?.Invoke(this, new CellEventArgs(cell));
        }

        internal ReferenceRangeStyle GetRangeStyle(RangePosition range)
        {
            if (!rangeStyles.TryGetValue(range, out ReferenceRangeStyle style))
                rangeStyles[range] = style = new ReferenceRangeStyle();
            return style;
        }

        internal RangeBorders GetRangeBorders(RangePosition range)
        {
            if (!rangeBorders.TryGetValue(range, out RangeBorders borders))
                rangeBorders[range] = borders = new RangeBorders();
            return borders;
        }

        // A range clipped to the sheet.
        internal RangePosition FixRange(RangePosition range)
        {
            int row = Math.Max(0, range.Row);
            int col = Math.Max(0, range.Col);
            int endRow = Math.Min(Rows - 1, range.EndRow);
            int endCol = Math.Min(Columns - 1, range.EndCol);
            return new RangePosition(row, col, Math.Max(0, endRow - row + 1), Math.Max(0, endCol - col + 1));
        }

        private void EnsureSize(int rows, int cols)
        {
            if (rows > Rows) Rows = rows;
            if (cols > Columns) Columns = cols;
        }

        private void CheckRow(int row)
        {
            if (row < 0 || row >= Rows) throw new ArgumentOutOfRangeException(nameof(row));
        }

        private void CheckCol(int col)
        {
            if (col < 0 || col >= Columns) throw new ArgumentOutOfRangeException(nameof(col));
        }

        // Moves (or drops, where the map gives null) cells, headers and sizes after a change of rows or columns.
        private void Remap(Func<int, int, (int, int)?> cellMap, Func<int, int?> rowMap, Func<int, int?> colMap)
        {
            var newCells = new Dictionary<(int, int), Cell>();
            foreach (Cell cell in cells.Values)
            {
                (int, int)? to = cellMap(cell.Row, cell.Column);
                if (to == null) continue;
                cell.Row = to.Value.Item1;
                cell.Column = to.Value.Item2;
                newCells[to.Value] = cell;
            }
            cells = newCells;

            rowHeights = RemapIndex(rowHeights, rowMap);
            columnWidths = RemapIndex(columnWidths, colMap);

            // Header texts label places (row numbers, column letters): they stay where they are.
            int rows = Rows, cols = Columns;
            rowHeaders = RemapIndex(rowHeaders, r => r < rows ? r : (int?)null);
            columnHeaders = RemapIndex(columnHeaders, c => c < cols ? c : (int?)null);
        }

        private static Dictionary<int, T> RemapIndex<T>(Dictionary<int, T> source, Func<int, int?> map)
        {
            var result = new Dictionary<int, T>();
            foreach (KeyValuePair<int, T> entry in source)
            {
                int? to = map(entry.Key);
                if (to != null)
                    result[to.Value] = entry.Value;
            }
            return result;
        }

        public class CellCollection
        {
            private readonly Worksheet sheet;

            internal CellCollection(Worksheet sheet)
            {
                this.sheet = sheet;
            }

            // The cell at the place (made, empty, on first use).
            public Cell this[int row, int col]
            {
                get
                {
                    sheet.CheckRow(row);
                    sheet.CheckCol(col);
                    if (!sheet.cells.TryGetValue((row, col), out Cell cell))
                        sheet.cells[(row, col)] = cell = new Cell(sheet, row, col);
                    return cell;
                }
            }
        }

        public class ColumnHeaderCollection
        {
            private readonly Worksheet sheet;

            internal ColumnHeaderCollection(Worksheet sheet)
            {
                this.sheet = sheet;
            }

            public ColumnHeader this[int index]
            {
                get
                {
                    sheet.CheckCol(index);
                    if (!sheet.columnHeaders.TryGetValue(index, out ColumnHeader header))
                        sheet.columnHeaders[index] = header = new ColumnHeader(index);
                    return header;
                }
            }
        }

        public class RowHeaderCollection
        {
            private readonly Worksheet sheet;

            internal RowHeaderCollection(Worksheet sheet)
            {
                this.sheet = sheet;
            }

            public RowHeader this[int index]
            {
                get
                {
                    sheet.CheckRow(index);
                    if (!sheet.rowHeaders.TryGetValue(index, out RowHeader header))
                        sheet.rowHeaders[index] = header = new RowHeader();
                    return header;
                }
            }
        }

        public class ReoGridRangeCollection
        {
            private readonly Worksheet sheet;

            internal ReoGridRangeCollection(Worksheet sheet)
            {
                this.sheet = sheet;
            }

            public ReferenceRange this[RangePosition range] => new ReferenceRange(sheet, sheet.FixRange(range));

            public ReferenceRange this[int row, int col, int rows, int cols] => this[new RangePosition(row, col, rows, cols)];
        }
    }
}
