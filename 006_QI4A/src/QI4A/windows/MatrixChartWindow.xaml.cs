/*
 * Builds a matrix chart when the window is created. The top has a row of labelled, editable column
 * headers with an empty weight box under each. The side has a two-level row header, where each
 * group label spans the rows of its items, and there is a data cell at every row and column
 * crossing. Column and row definitions are added to several named grids in step, so header, weight
 * and data elements line up by index. Clicking a data cell swaps its content for three clickable
 * symbols; clicking a symbol swaps them for a number, so a cell's value is picked in two clicks
 * and can be picked again later.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QI4A
{
    /// <summary>
    /// MatrixChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MatrixChartWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Column header captions; their count sets the number of columns in every horizontal grid,
        /// three with these defaults.
        /// </summary>
        string[] defaultHorizonHeadersData = new string[]
        {
            "강도", "치수", "경도"
        };

        // key Header
        // value 하위 셀 데이터
        Dictionary<string, List<string>> defaultverticalData = new Dictionary<string, List<string>>()
        {
            { "사람", new List<string> { "남자", "여자", "기분"} },
            { "설비", new List<string> {"어쩌고", "저쩌고" } },
        };

        public MatrixChartWindow()
        {
            // Must run before setMatrixChartGrid, since it creates the named grids that method
            // fills.
            InitializeComponent();
            setMatrixChartGrid();
        }

        /// <summary>
        /// Fills the grids from the default data in order: column definitions and column headers,
        /// then row definitions, then row headers together with their data cells.
        /// </summary>
        private void setMatrixChartGrid()
        {
            var HeadersData = defaultHorizonHeadersData;
            var VerticalData = defaultverticalData;
            double fontSize = 12;

            //수평헤더 셀 수
            for (int i = 0; i < HeadersData.Count(); i++)
            {
                // Each of the four grids gets one column per header, so column index i means the
                // same column in the header, weight and data grids.
                hHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition());
                hHeaderDataGrid.ColumnDefinitions.Add(new ColumnDefinition());
                weightGrid.ColumnDefinitions.Add(new ColumnDefinition());
                vDataRuntimeGrid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            //수평 헤더
            for (int i = 0; i < HeadersData.Count(); i++)
            {
                string headerText = HeadersData[i];
                // The ID row shows a read-only label built from the one-based index (Y1, Y2, Y3),
                // while the caption under it is an editable text box.
                Border hHeaderID = getBottomGridTextBlockItemBorder("Y" + (i + 1).ToString(), fontSize);
                Border horizonHeader = getBottomGridTextBoxItemBorder(headerText, fontSize);

                hHeaderGrid.Children.Add(hHeaderID);
                hHeaderDataGrid.Children.Add(horizonHeader);
                Grid.SetColumn(hHeaderID, i);
                Grid.SetColumn(horizonHeader, i);

                // One weight box per column, starting empty.
                Border weightBorder = getBottomGridTextBoxItemBorder("", fontSize);
                weightGrid.Children.Add(weightBorder);
                Grid.SetColumn(weightBorder, i);
            }


            //수직헤더
            //수직 헤더 레벨1 문항 수 + 레벨2 문항 수
            int vHeaderRequireCount = VerticalData.Sum(x => x.Value.Count);
            // One row per second-level item across all groups: with the defaults, three plus two
            // gives five rows, added to both header grids and the data grid.
            for (int i = 0; i < vHeaderRequireCount; i++)
            {
                vHeaderLevel1Grid.RowDefinitions.Add(new RowDefinition());
                vHeaderLevel2Grid.RowDefinitions.Add(new RowDefinition());
                vDataRuntimeGrid.RowDefinitions.Add(new RowDefinition());
            }
            //수직 헤더 레벨1 & 2
            int rowStartIndex = 0;
            for (int i = 0; i < VerticalData.Count(); i++)
            {
                // Dictionary Keys and Values enumerate in matching order, so the i-th key pairs
                // with the i-th list.
                string key = VerticalData.Keys.ElementAt(i);
                List<string> valueList = VerticalData.Values.ElementAt(i);

                Border verticalHeaderLevel1BorderEle = getBottomGridTextBoxItemBorder(key, fontSize);
                vHeaderLevel1Grid.Children.Add(verticalHeaderLevel1BorderEle);
                Grid.SetRow(verticalHeaderLevel1BorderEle, rowStartIndex);
                // The group label starts at the group's first row and spans one row per item; with
                // the defaults the first group covers rows 0 to 2 and the second starts at row 3
                // and spans 2.
                Grid.SetRowSpan(verticalHeaderLevel1BorderEle, valueList.Count);

                for (int j = 0; j < valueList.Count; j++)
                {
                    Border verticalHeaderLevel2BorderEle = getBottomGridTextBoxItemBorder(valueList.ElementAt(j), fontSize);
                    vHeaderLevel2Grid.Children.Add(verticalHeaderLevel2BorderEle);
                    // Each item sits at its offset from the group's start row, one item per row.
                    Grid.SetRow(verticalHeaderLevel2BorderEle, rowStartIndex + j);
                }

                //Data Grid
                for (int j = 0; j < valueList.Count; j++)
                {
                    for (int k = 0; k < HeadersData.Count(); k++)
                    {

                        // One empty cell per item row and header column, fifteen with the
                        // defaults, each wired to open the symbol picker on click.
                        Border dataGridBetweenHVBorder = getBottomGridItemBorder();

                        vDataRuntimeGrid.Children.Add(dataGridBetweenHVBorder);

                        Grid.SetRow(dataGridBetweenHVBorder, rowStartIndex + j);
                        Grid.SetColumn(dataGridBetweenHVBorder, k);
                        dataGridBetweenHVBorder.MouseLeftButtonDown += border_MouseLeftButtonDown;
                    }
                }
                // Moves to the next group's first row; without it every group would be placed from
                // row 0 and overlap.
                rowStartIndex += valueList.Count;
            }
        }

        /// <summary>
        /// Replaces the clicked cell's whole content, whether the hidden placeholder or a number
        /// chosen earlier, with a picker of three symbols. The handler stays attached to the cell,
        /// so clicking a filled cell brings the picker back.
        /// </summary>
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Border border = sender as Border;
            if (border == null) return;

            Border containerBoarder = new Border();
            containerBoarder.BorderBrush = Brushes.Aqua;
            containerBoarder.Width = 100;

            // All three symbols share this grid's single cell and are spread by alignment: ring at
            // left, circle centred by its fixed width, triangle at right.
            Grid innerGrid = new Grid();
            innerGrid.Width = 80;

            Path shape1 = new Path();
            shape1.Width = 20;
            shape1.Height = 20;
            shape1.Stretch = Stretch.Fill;
            shape1.Fill = Brushes.Transparent;
            shape1.Stroke = Brushes.Black;
            shape1.HorizontalAlignment = HorizontalAlignment.Left;
            shape1.VerticalAlignment = VerticalAlignment.Center;

            // Xor of two ellipses centred at the origin with radii 10 and 5 leaves a ring;
            // Stretch.Fill then scales it into the 20 by 20 box.
            CombinedGeometry cg = new CombinedGeometry() { GeometryCombineMode = GeometryCombineMode.Xor };
            cg.Geometry1 = new EllipseGeometry() { RadiusX = 10, RadiusY = 10 };
            cg.Geometry2 = new EllipseGeometry() { RadiusX = 5, RadiusY = 5 };
            shape1.Data = cg;

            // All three symbols share one handler, which tells them apart by runtime type.
            shape1.MouseLeftButtonDown += shape_MouseLeftButtonDown;

            Ellipse shape2 = new Ellipse();
            shape2.Width = 20;
            shape2.Height = 20;
            shape2.Stroke = Brushes.Black;
            shape2.Fill = Brushes.Transparent;
            shape2.MouseLeftButtonDown += shape_MouseLeftButtonDown;

            Polygon shape3 = new Polygon();
            Point point1 = new Point(0, 20);
            // Apex at x = 10, half of the 20-wide base; point1 is added again at the end so the
            // outline closes.
            Point point2 = new Point(20 / 2, 0);
            Point point3 = new Point(20, 20);
            PointCollection polygonCollection = new PointCollection();
            polygonCollection.Add(point1);
            polygonCollection.Add(point2);
            polygonCollection.Add(point3);
            polygonCollection.Add(point1);
            shape3.Points = polygonCollection;
            shape3.Stroke = Brushes.Black;
            shape3.Width = 20;
            shape3.Height = 20;
            shape3.HorizontalAlignment = HorizontalAlignment.Right;
            shape3.Fill = Brushes.Transparent;
            shape3.MouseLeftButtonDown += shape_MouseLeftButtonDown;


            innerGrid.Children.Add(shape1);
            innerGrid.Children.Add(shape2);
            innerGrid.Children.Add(shape3);

            containerBoarder.Child = innerGrid;

            // Setting Child drops whatever the cell held before.
            border.Child = containerBoarder;
        }

        private void shape_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 기호 → innerGrid → containerBoarder → 셀 Border
            Border border = (((sender as FrameworkElement)?.Parent as FrameworkElement)?.Parent as FrameworkElement)?.Parent as Border;
            // Stops if any step of the parent chain is missing or the top element is not a Border.
            if (border == null) return;

            // The number replaces the picker and uses the same text brush as the headers.
            TextBlock textBlock = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Foreground = ResourceManager.IndigoSubTitleBrush };
            border.Child = textBlock;
            e.Handled = true; // 셀의 border_MouseLeftButtonDown이 기호를 다시 띄우지 않도록

            // Type names map symbols to values: ring (Path) gives 9, circle (Ellipse) 6, triangle
            // (Polygon) 1; any other type leaves the TextBlock empty.
            string senderType = sender.GetType().Name;
            switch (senderType)
            {
                case "Path":
                    textBlock.Text = 9.ToString();
                    break;

                case "Ellipse":
                    textBlock.Text = 6.ToString();
                    break;

                case "Polygon":
                    textBlock.Text = 1.ToString();
                    break;

                default:
                    break;
            }

        }

        // Header용 스타일 텍스트블럭
        private Border getBottomGridTextBlockItemBorder(string text, double fontSize = 10)
        {
            // Builds a read-only header cell: a thinly bordered, padded, centred, wrapping
            // TextBlock in Arial at the given size.
            Border border = new Border();
            TextBlock textblock = new TextBlock();
            border.Child = textblock;

            border.BorderBrush = ResourceManager.IndigoSubGridBrush;
            border.BorderThickness = new Thickness(0.5);
            border.Padding = new Thickness(2, 0, 2, 0);

            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.Text = text;
            textblock.FontFamily = new FontFamily("Arial");
            textblock.FontSize = fontSize;
            textblock.Foreground = ResourceManager.IndigoSubTitleBrush;
            textblock.TextWrapping = TextWrapping.Wrap;

            ToolTip tooltip = new ToolTip();
            // The tooltip gets the text as it was passed in.
            tooltip.Content = textblock.Text;
            textblock.ToolTip = tooltip;

            return border;
        }

        //데이터용 border+stackpanel
        private Border getBottomGridItemBorder()
        {
            // Builds an empty data cell: a StackPanel holding a hidden TextBlock, so nothing shows
            // until a click replaces the content.
            Border border = new Border();
            TextBlock textblock = new TextBlock();
            StackPanel stackpanel = new StackPanel();
            border.Child = stackpanel;

            border.BorderBrush = ResourceManager.IndigoSubGridBrush;
            border.BorderThickness = new Thickness(0.5);
            border.Padding = new Thickness(2, 0, 2, 0);
            border.Background = Brushes.Transparent; // 배경이 없으면 셀 안쪽 클릭이 닿지 않음

            textblock.HorizontalAlignment = HorizontalAlignment.Center;
            textblock.VerticalAlignment = VerticalAlignment.Center;
            textblock.FontFamily = new FontFamily("Arial");
            textblock.Foreground = ResourceManager.IndigoSubTitleBrush;
            textblock.TextWrapping = TextWrapping.Wrap;
            textblock.Visibility = Visibility.Hidden;

            stackpanel.Children.Add(textblock);

            return border;
        }

        // Header용 스타일 텍스트박스
        private Border getBottomGridTextBoxItemBorder(string text, double fontSize = 10)
        {
            // Same layout as the TextBlock header cell, but with a borderless TextBox so the
            // caption can be edited in place.
            Border border = new Border();
            TextBox textBox = new TextBox();
            border.Child = textBox;

            border.BorderBrush = ResourceManager.IndigoSubGridBrush;
            border.BorderThickness = new Thickness(0.5);
            border.Padding = new Thickness(2, 0, 2, 0);

            textBox.HorizontalAlignment = HorizontalAlignment.Center;
            textBox.VerticalAlignment = VerticalAlignment.Center;
            textBox.BorderThickness = new Thickness(0);
            textBox.Text = text;
            textBox.FontFamily = new FontFamily("Arial");
            textBox.FontSize = fontSize;
            textBox.Foreground = ResourceManager.IndigoSubTitleBrush;
            textBox.TextWrapping = TextWrapping.Wrap;

            ToolTip tooltip = new ToolTip();
            // The tooltip keeps the initial text; later edits in the box do not change it.
            tooltip.Content = textBox.Text;
            textBox.ToolTip = tooltip;

            return border;
        }

        /// <summary>
        /// Reports whether the grid holds a Border at the given row and column by scanning every
        /// child. Other element types are skipped, and a Border with no row or column set reads as
        /// 0, so it matches row 0, column 0.
        /// </summary>
        private bool isExistBorder(System.Windows.Controls.Grid grid, int row, int col)
        {
            foreach (var child in grid.Children)
            {
                Border border = child as Border;
                if (border != null)
                {
                    int borderRow = Grid.GetRow(border);
                    int borderCol = Grid.GetColumn(border);

                    if (borderRow == row && borderCol == col)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {

        }
    }
}
