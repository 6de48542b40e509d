// Stand-in for unvell.ReoGrid.ReoGridControl (ReoGrid for WPF): the control placed in XAML
// that owns the current worksheet. It draws no grid; it holds the sheet and its context
// menus, saves and loads the sheet, and takes the keyboard and mouse as a grid would:
// typing edits the selected cell (Enter ends the edit, Escape drops it), Ctrl+C copies and
// Ctrl+V pastes the selection, Delete empties it, the arrow keys move it, and a mouse press
// raises CellMouseDown for the selected cell.
// Save/Load keep the sheet in its plainest working form: tab-separated text (UTF-8), one
// line a row, whatever the file's extension; Load refuses an Excel (zip) workbook.
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace unvell.ReoGrid
{
    public class ReoGridControl : Control
    {
        private ContextMenu cellsContextMenu;
        private StringBuilder editText;

        public ReoGridControl()
        {
            Focusable = true;
            CurrentWorksheet = new Worksheet();
        }

        public Worksheet CurrentWorksheet { get; private set; }

        // The menu shown on a right click over the cells (the control's own context menu).
        public ContextMenu CellsContextMenu
        {
            get => cellsContextMenu;
            set
            {
                cellsContextMenu = value;
                ContextMenu = value;
            }
        }

        public ContextMenu ColumnHeaderContextMenu { get; set; }

        public ContextMenu RowHeaderContextMenu { get; set; }

        // A new, empty worksheet takes the current one's place.
        public void Reset()
        {
            editText = null;
            CurrentWorksheet = new Worksheet();
        }

        public void Save(string path)
        {
            Worksheet sheet = CurrentWorksheet;
            object[,] data = sheet.GetRangeData(sheet.UsedRange);
            File.WriteAllText(path, RGUtility.ToTabbedString(data), new UTF8Encoding(false));
        }

        // Reads a sheet written by Save (or any tab-separated text) into a new worksheet;
        // empty fields are empty cells. The current sheet stays if the file cannot be read.
        public void Load(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            if (bytes.Length >= 4 && bytes[0] == 'P' && bytes[1] == 'K' && bytes[2] == 3 && bytes[3] == 4)
                throw new NotSupportedException("This sheet reads tab-separated text only; an Excel workbook is not read here: " + path);
            object[,] data = RGUtility.ParseTabbedString(new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'));
            var sheet = new Worksheet();
            for (int r = 0; r < data.GetLength(0); r++)
                for (int c = 0; c < data.GetLength(1); c++)
                {
                    string text = (string)data[r, c];
                    if (!string.IsNullOrEmpty(text))
                        sheet[r, c] = text;
                }
            editText = null;
            CurrentWorksheet = sheet;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn; a transparent face lets the control take the mouse.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            ReoGridMouseButtons buttons =
                e.ChangedButton == MouseButton.Right ? ReoGridMouseButtons.Right :
                e.ChangedButton == MouseButton.Middle ? ReoGridMouseButtons.Middle :
                e.ChangedButton == MouseButton.Left ? ReoGridMouseButtons.Left : ReoGridMouseButtons.None;
            Worksheet sheet = CurrentWorksheet;
            sheet.RaiseCellMouseDown(new CellPosition(sheet.SelectionRange.Row, sheet.SelectionRange.Col), buttons);
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            if (string.IsNullOrEmpty(e.Text) || char.IsControl(e.Text[0]))
                return;
            if (editText == null)
                editText = new StringBuilder();
            editText.Append(e.Text);
            e.Handled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Worksheet sheet = CurrentWorksheet;
            bool control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;

            if (editText != null)
            {
                switch (e.Key)
                {
                    case Key.Enter:
                        string text = editText.ToString();
                        editText = null;
                        sheet.EndEdit(text);
                        e.Handled = true;
                        break;
                    case Key.Escape:
                        editText = null;
                        e.Handled = true;
                        break;
                    case Key.Back:
                        if (editText.Length > 0)
                            editText.Length--;
                        e.Handled = true;
                        break;
                }
                return;
            }

            switch (e.Key)
            {
                case Key.C when control:
                    sheet.Copy();
                    break;
                case Key.V when control:
                    sheet.Paste();
                    break;
                case Key.Delete:
                    sheet.SetRangeData(sheet.SelectionRange, null);
                    break;
                case Key.Enter:
                    sheet.MoveSelectionForward();
                    break;
                case Key.Up:
                    sheet.MoveSelection(-1, 0);
                    break;
                case Key.Down:
                    sheet.MoveSelection(1, 0);
                    break;
                case Key.Left:
                    sheet.MoveSelection(0, -1);
                    break;
                case Key.Right:
                    sheet.MoveSelection(0, 1);
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }
    }
}
