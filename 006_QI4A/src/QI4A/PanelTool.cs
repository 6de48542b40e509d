/*
 * Reads the visible text of WPF panels and maps it back to column descriptors. Each method finds
 * Border elements through MainWindow.FindVisualChildren and takes the text of a TextBlock or
 * TextBox that is the border's direct child. The matching methods then walk the descriptor list in
 * its own order and keep a descriptor when its columnName or columnData equals any collected text.
 * Results therefore follow descriptor order, not panel order, and each descriptor is added at most
 * once. All methods are static and share no state.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace QI4A
{
    public sealed class PanelTool
    {

        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        private static readonly PanelTool instance = new PanelTool();

        /// <summary>
        /// An explicit static constructor stops the type from being marked beforefieldinit, so the
        /// instance field is initialised only when the type is first used.
        /// </summary>
        static PanelTool()
        {

        }

        private PanelTool()
        {

        }

        public static PanelTool Instance
        {
            get
            {
                return instance;
            }
        }


        #region SPC


        /// <summary>
        /// Example: the panel shows "B" and "A", and the descriptors are A (index 0), B (1) and C
        /// (2); the result is [0, 1]. Collapsed borders are still read here, and an empty panel
        /// gives an empty list.
        /// </summary>
        public static List<int> getColumnIndexList(WrapPanel panel, List<SheetManager.ColumnItemForList> listItemContainer)
        {
            List<string> columnList = new List<string>();

            foreach (Border border in MainWindow.FindVisualChildren<Border>(panel))
            {
                TextBlock tb = border.Child as TextBlock;
                if (tb != null)
                {
                    columnList.Add(tb.Text);
                }
            }

            List<int> columnIndexList = new List<int>();


            foreach (var listItemContainerValue in listItemContainer)
            {

                foreach (var columnListValue in columnList)
                {
                    if (columnListValue == listItemContainerValue.columnName || columnListValue == listItemContainerValue.columnData)
                    {
                        columnIndexList.Add(listItemContainerValue.index);
                        // The break keeps two matching texts from adding the same index twice.
                        break;
                    }
                }
            }

            return columnIndexList;
        }

        /// <summary>
        /// Results are appended to the caller's lists, which are not cleared first and must not be
        /// null. X and Y are matched separately, so the two lists can differ in length and need not
        /// pair up by panel item.
        /// </summary>
        public static void getXYColumnIndexList(WrapPanel panel, List<SheetManager.ColumnItemForList> listItemContainer, ref IList<int> xColumnIndexList, ref IList<int> yColumnIndexList)
        {
            List<string> xColumnList = new List<string>();
            List<string> yColumnList = new List<string>();


            foreach (Border border in MainWindow.FindVisualChildren<Border>(panel))
            {
                TextBlock tb = border.Child as TextBlock;
                if (tb != null)
                {
                    // Drops the first and last characters and splits on commas, so "(Temp,
                    // Pressure)" gives x "Temp" and y "Pressure". Parts after a second comma are
                    // ignored. Text shorter than two characters makes Substring throw, and text
                    // with no comma makes index 1 throw.
                    string[] xyColumnList = tb.Text.Substring(1, tb.Text.Length - 2).Split(',');
                    xColumnList.Add(xyColumnList[0].Trim());
                    yColumnList.Add(xyColumnList[1].Trim());
                }
            }



            foreach (var listItemContainerValue in listItemContainer)
            {

                foreach (var columnListValue in xColumnList)
                {
                    if (columnListValue == listItemContainerValue.columnName || columnListValue == listItemContainerValue.columnData)
                    {
                        xColumnIndexList.Add(listItemContainerValue.index);
                        break;
                    }
                }

                foreach (var columnListValue in yColumnList)
                {
                    if (columnListValue == listItemContainerValue.columnName || columnListValue == listItemContainerValue.columnData)
                    {
                        yColumnIndexList.Add(listItemContainerValue.index);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Uses the same matching as getColumnIndexList but returns the descriptor objects
        /// themselves instead of their index values.
        /// </summary>
        public static List<SheetManager.ColumnItemForList> getColumnItemForList(WrapPanel panel, List<SheetManager.ColumnItemForList> listItemContainer)
        {
            List<string> columnList = new List<string>();

            foreach (Border border in MainWindow.FindVisualChildren<Border>(panel))
            {
                TextBlock tb = border.Child as TextBlock;
                if (tb != null)
                {
                    columnList.Add(tb.Text);
                }
            }

            List<SheetManager.ColumnItemForList> columnItemForList = new List<SheetManager.ColumnItemForList>();


            foreach (var listItemContainerValue in listItemContainer)
            {

                foreach (var columnListValue in columnList)
                {
                    if (columnListValue == listItemContainerValue.columnName || columnListValue == listItemContainerValue.columnData)
                    {
                        columnItemForList.Add(listItemContainerValue);
                        break;
                    }
                }
            }

            return columnItemForList;
        }

        //選取的WrapPanel的Row資料
        public static List<string> getColumnList(WrapPanel listWrapPanel)
        {
            List<string> columnList = new List<string>();

            foreach (Border border in MainWindow.FindVisualChildren<Border>(listWrapPanel))
            {
                if (border.Visibility != Visibility.Collapsed)
                {
                    TextBlock tb = border.Child as TextBlock;
                    if (tb != null)
                    {
                        columnList.Add(tb.Text);
                    }
                }
            }
            return columnList;
        }


        //StackPanel的資料
        public static List<string> getTextBoxList(StackPanel listWrapPanel)
        {
            List<string> textBoxList = new List<string>();

            foreach (Border border in MainWindow.FindVisualChildren<Border>(listWrapPanel))
            {
                if (border.Visibility != Visibility.Collapsed)
                {
                    TextBox tb = border.Child as TextBox;
                    if (tb != null)
                    {
                        textBoxList.Add(tb.Text);
                    }
                }
            }
            return textBoxList;
        }
        #endregion
    }
}
