/*
 * Holds shared static state for a MeasurementSystemAnalysisWindow. init stores the window and its
 * frame's navigation service, clear resets the window size and drops both references, and
 * isExistMsaWindow reports whether a window is currently held. setCurrentAllValidContents scans a
 * ReoGrid worksheet into a shared list of non-empty cells and a list of distinct column letters.
 * getColValidDataString reads one column back out of that list, so it only sees data after a scan
 * has run. getColumnIndex and FindVisualChildren are standalone lookup helpers.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using NLog;
using unvell.ReoGrid;

namespace QI4A
{
    public sealed class MsaManager
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Eager singleton instance, although every other member here is static and works without
        /// it.
        /// </summary>
        private static readonly MsaManager instance = new MsaManager();

        private MsaManager() { }
        public static MsaManager instatnce { get { return instance; } }

        /// <summary>
        /// Null until init runs, and set back to null by clear.
        /// </summary>
        public static NavigationService navigationService { get; private set; } = null;

        public static MeasurementSystemAnalysisWindow msaWindow { get; private set; } = null;

        public static ReoGridControl grid { get; private set; }

        /// <summary>
        /// Filled only by setCurrentAllValidContents, which holds just cells whose Data is not
        /// null.
        /// </summary>
        public static IList<Cell> sheetAllValidCells { get; private set; } = new List<Cell>();
        public static IList<Tuple<int, string>> sheetColumns { get; private set; } = new List<Tuple<int, string>>(); //Column index , Column name

        /// <summary>
        /// Call this after the window's partFrame is available, because its NavigationService is
        /// captured once here and not refreshed.
        /// </summary>
        public static void init(MeasurementSystemAnalysisWindow window)
        {
            msaWindow = window;
            navigationService = msaWindow.partFrame.NavigationService;            
            // The command objects are static, so emptying their gesture collections turns off
            // keyboard back and forward navigation for the whole application, not just this
            // window.
            System.Windows.Input.NavigationCommands.BrowseBack.InputGestures.Clear();
            System.Windows.Input.NavigationCommands.BrowseForward.InputGestures.Clear();
        }

        /// <summary>
        /// The window size is reset before the reference is dropped, so a window that is reused
        /// later reopens at 800 by 420.
        /// </summary>
        public static void clear()
        {
            navigationService = null;
            if (msaWindow != null)
            {
                msaWindow.Width = 800;
                msaWindow.Height = 420;
                msaWindow = null;
            }
        }

        /// <summary>
        /// Returns true between a call to init and the next call to clear.
        /// </summary>
        public static bool isExistMsaWindow()
        {
            if (msaWindow == null) return false;            
            return true;
        }

        /// <summary>
        /// Walks the visual tree depth first, yielding each matching child before searching inside
        /// that child. Results are produced lazily, and a null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(System.Windows.DependencyObject depObj) where T : System.Windows.DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    System.Windows.DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    // Recursion continues into children that don't match T as well, so matches
                    // nested under other element types are still found.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so values from earlier calls stay in
        /// it.
        /// </summary>
        public static void getColValidDataString(int column, ref List<string> subDataList)
        {
            //Column이 일치하고 cell validation되어있으면 add            
            foreach (Cell item in sheetAllValidCells)
            {
                // Zero-based row indexes 0 and 1 are skipped, so only cells from the third sheet
                // row down are collected. Data is never null here because the scan only stores
                // non-empty cells.
                if (item.Row > 1 && item.Column == column) subDataList.Add(item.Data.ToString());
            }            
        }

        /// <summary>
        /// Returns the index of the first item whose name or data matches the text, checked item by
        /// item in list order, or -1 when nothing matches.
        /// </summary>
        public static int getColumnIndex(List<ColumnItemForList> listitems, string columnText)
        {
            int result = -1;
            // Only the search text is trimmed. Item names and data are upper-cased but not
            // trimmed, so " b " matches a columnName of "B" but not one of "B ". Both item fields
            // must be non-null, since they are upper-cased unconditionally.
            string key = columnText.Trim().ToUpper();

            foreach (ColumnItemForList item in listitems)
            {
                string column = item.columnName.ToUpper();
                string data = item.columnData.ToUpper();
                if (column.Equals(key))
                {
                    return item.index;
                }

                // An empty columnData never counts as a match, even when the trimmed search text
                // is also empty.
                if (!data.Equals(string.Empty) && data.Equals(key))
                {
                    return item.index;
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds both shared lists from scratch on each call, so data from the previously
        /// scanned sheet never remains.
        /// </summary>
        public static bool setCurrentAllValidContents(Worksheet sheet)
        {
            sheetAllValidCells.Clear();
            sheetColumns.Clear();

            // The range starts at the top-left cell and spans as many rows and columns as the used
            // range counts.
            RangePosition range = new unvell.ReoGrid.RangePosition(0, 0, sheet.UsedRange.Rows, sheet.UsedRange.Cols);
            // The callback always returns true, which keeps ReoGrid iterating through the whole
            // range.
            sheet.IterateCells(range, (row, col, cell) =>
            {
                if (cell.Data != null)
                {
                    // The lazy group captures everything before the first run of digits in the
                    // address, for example "AB12" gives "AB".
                    sheetAllValidCells.Add(cell);

                    //Add sheetColumns if first rows grid is exist
                    string service = Regex.Match(cell.Address, @"(.*?)([0-9]+)").Groups[1].ToString();

                    // Each column letter is recorded only once, with the column index of the first
                    // non-empty cell met in it.
                    bool alreadyExist = false;
                    foreach (Tuple<int, string> tuple in sheetColumns)
                    {
                        if (tuple.Item2.Equals(service))
                        {
                            alreadyExist = true;
                        }
                    }

                    // Returning here only ends the work for this cell, and the scan moves on to
                    // the next one.
                    if (alreadyExist) return true;

                    //Not Exist . Add column
                    sheetColumns.Add(new Tuple<int, string>(col, service));
                }
                return true;
            });

            // An empty sheet leaves both lists empty and yields false.
            if (sheetAllValidCells.Count > 0) return true;
            return false;
        }

        /// <summary>
        /// Plain holder that getColumnIndex searches, pairing a column index with its display name
        /// and an optional data label.
        /// </summary>
        public class ColumnItemForList
        {
            public int index;
            public string columnName;
            public string columnData;
        }
    }
}
