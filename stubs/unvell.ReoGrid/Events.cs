// Stand-in for unvell.ReoGrid.Events: the arguments of the worksheet events the program
// subscribes to (CellDataChanged, AfterCellEdit, AfterPaste, CellMouseDown).
using System;

namespace unvell.ReoGrid.Events
{
    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; }
    }

    public class CellAfterEditEventArgs : CellEventArgs
    {
        public CellAfterEditEventArgs(Cell cell, object newData) : base(cell)
        {
            NewData = newData;
        }

        // The data the edit puts in the cell; a handler may change it before it is set.
        public object NewData { get; set; }
    }

    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(RangePosition range)
        {
            Range = range;
        }

        public RangePosition Range { get; }
    }

    public class CellMouseEventArgs : EventArgs
    {
        public CellMouseEventArgs(CellPosition cellPosition, ReoGridMouseButtons buttons)
        {
            CellPosition = cellPosition;
            Buttons = buttons;
        }

        public CellPosition CellPosition { get; }

        public ReoGridMouseButtons Buttons { get; }
    }
}
