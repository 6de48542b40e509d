/*
 * Lists the current sheet's columns in a dialog, lets the user pick graph columns and, optionally,
 * category columns, and on OK builds box-chart results that the main window registers and shows.
 * When the window loads, the sheet's valid cells are reduced to one entry per column, sorted by
 * column index, and shown in itemListBox in the same order, so a list-box row position is also an
 * index into listItemContainer. Double-click or Select copies the chosen entries as labelled chips
 * into the wrap panel that targetControl names, and clicking a chip removes it. OK reads the chip
 * labels back through PanelTool and validates the column data. It then either charts the columns
 * directly or groups graph values by their category value.
 */
using CommonQILibrary.Models;
using MathNet.Numerics.Distributions;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Statistics;
using Microsoft.Expression.Shapes;
using NLog;
using Newtonsoft.Json;
using OxyPlot.Wpf;
using QI4A.Classes;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using unvell.ReoGrid;
using Point = System.Windows.Point;
using ListBox = System.Windows.Controls.ListBox;
using ListBoxItem = System.Windows.Controls.ListBoxItem;

namespace QI4A
{
    /// <summary>
    /// QbtBoxPlotWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class QbtBoxPlotWindow : Window
    {
        /// <summary>
        /// Shared class logger for read failures, invalid combo indexes and status messages.
        /// </summary>
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        public HelpDocumentKeyType HelpDocumentKeyType { get; set; } = HelpDocumentKeyType.BoxPlot;

        /// <summary>
        /// Resolved when the window is constructed; Single throws unless exactly one MainWindow is
        /// open, and every chart result built in okButton_Click is handed to it.
        /// </summary>
        private MainWindow mainWindow = (MainWindow)Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Background the wrap panels return to when Window_MouseMove removes the drop-target
        /// highlight; initValues captures it from multiListItemWrapPanel before any highlight is
        /// applied.
        /// </summary>
        public Brush originBackgroundBrush;

        /// <summary>
        /// Box-plot chart options taken from the project config; the one-screen checkbox is loaded
        /// from it and written back on OK, and it is passed to every chart params object.
        /// </summary>
        public CommonQILibrary.Models.QbtChartOptions configOptionsElement { get; set; }
        /// <summary>
        /// One entry per sheet column that has valid cells, ordered by column index; the list is
        /// rebuilt together with the itemListBox rows so both stay in the same order.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();
        private Queue<System.Windows.Controls.TextBox> targetTextBox = new Queue<System.Windows.Controls.TextBox>();

        /// <summary>
        /// Names the wrap panel that receives columns added from the list box.
        /// </summary>
        private enum TargetType
        {
            MultiListItemWrapPanel,
            CategoryVariablesForGroupingWrapPanel
        }

        /// <summary>
        /// Current destination for added columns; set by clicking a panel, and reset to the graph
        /// panel whenever the grouping mode changes.
        /// </summary>
        private TargetType targetControl { get; set; }

        /// <summary>
        /// Set once in initValues and passed into QbtChartViewParams for single-column charts.
        /// </summary>
        public QbtChartType type { get; private set; }

        /// <summary>
        /// Localized text and textbox error handling are set up first, then config values. The list
        /// box is filled later, at Loaded priority, so the empty-sheet alert and the disabled
        /// Select button take effect once the window's controls are laid out.
        /// </summary>
        public QbtBoxPlotWindow()
        {
            InitializeComponent();

            InitLangugeResource();

            TextboxErrorControl.MakeTextboxErrorControl(this);

            initValues();
            initOptionValues();

            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(delegate
            {
                // Zero covers both a sheet without valid cells and a failure while reading a
                // column header.
                if (inputColumnreadItemListBox() == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    selectButton.IsEnabled = false;
                }
            }));
        }

        private void initValues()
        {
            configOptionsElement = ProjectManager.Config.Qda.QbtChart.BoxPlot;
            type = QbtChartType.BoxPlot;
            targetControl = TargetType.MultiListItemWrapPanel;
            // Captured here, before Window_MouseMove can recolour the panel, so it holds the
            // panel's default background.
            originBackgroundBrush = multiListItemWrapPanel.Background;
            // Applies the layout for the combo's initial index and sets the graph panel as the
            // target.
            setSelectionChangedComboBoxUI(withGroupComboBox.SelectedIndex);
        }

        /// <summary>
        /// Copies the saved one-screen choice into the checkbox; if reading the options throws, it
        /// logs the error and returns false.
        /// </summary>
        private bool initOptionValues()
        {
            try
            {
                displayedOnOneScreenCheckBox.IsChecked = configOptionsElement.DisplayedOnOneScreenChecked.IsChecked;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills every visible label and button from the resource table, so the window follows the
        /// current UI language.
        /// </summary>
        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("menuBoxPlot");
            graphVariablesTextBlock.Text = ResourceManager.resources.GetString("textBlockGraphVariables");
            categoryVariablesForGroupingTextBlock.Text = ResourceManager.resources.GetString("textBlockCategoricalVariable");
            displayedOnOneScreenCheckBox.Content = ResourceManager.resources.GetString("checkBoxDisplayedOnOneScreen");
            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        //Listbox 컨트롤은 기본 데이터 형식은 문자열
        private int inputColumnreadItemListBox()
        {
            // Rebuilds listItemContainer and the list box from scratch and returns the number of
            // columns found. It returns 0 when the sheet has no valid cells, and in that case OK
            // is also disabled.
            listItemContainer.Clear();
            itemListBox.Items.Clear();

            Worksheet sheet = SheetManager.getCurSheet();
            if (!SheetManager.setCurrentAllValidContents(sheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                // 유효한 셀이 없으면 OK 버튼을 비활성화 한다.
                okButton.IsEnabled = false;

                return 0;
            }

            // Every valid cell is visited, but the inner scan keeps one entry per column, so a
            // column with 50 valid cells adds a single entry.
            foreach (Cell cell in SheetManager.sheetAllValidCells)
            {
                int columnIndex = cell.Column;
                bool isExist = false;

                foreach (var _listitem in listItemContainer)
                {
                    if (_listitem.index == columnIndex)
                    {
                        isExist = true;
                    }
                }

                if (!isExist)
                {
                    var _columnData = string.Empty;
                    try
                    {
                        // Row 0 is read as the column's header text; an empty cell leaves the
                        // header as an empty string.
                        if (sheet.Cells[0, columnIndex].Data != null)
                        {
                            _columnData = sheet.Cells[0, columnIndex].Data.ToString();
                        }

                        // The column name comes from sheetColumns; Single throws when there is not
                        // exactly one match, and the catch then ends the whole fill with 0.
                        var _listItem = new SheetManager.ColumnItemForList(
                                columnIndex,
                                SheetManager.sheetColumns.Where(z => z.Item1 == columnIndex).Single().Item2,
                                _columnData);
                        listItemContainer.Add(_listItem);
                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                        return 0;
                    }
                }
            }

            // Sorting by index fixes the row order that addColumnFromListBox relies on when it
            // maps a row position back to an entry.
            listItemContainer = listItemContainer.OrderBy(x => x.index).ToList();
            foreach (var item in listItemContainer)
            {
                var _lbi = new ListBoxItem();
                // PadRight(6) aligns the header after the name: name "A" with header "Weight"
                // shows as "A" plus five spaces then "Weight"; names longer than six characters
                // are not cut.
                _lbi.Content = item.columnName.PadRight(6) + item.columnData.ToString();
                itemListBox.Items.Add(_lbi);
            }

            return listItemContainer.Count;
        }

        /// <summary>
        /// Shows the message or hides and clears it; Hidden keeps the block's layout space, so
        /// surrounding controls do not shift.
        /// </summary>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            if (isVisible)
            {
                alertTextBlock.Visibility = System.Windows.Visibility.Visible;
                alertTextBlock.Text = message;
            }
            else
            {
                alertTextBlock.Visibility = System.Windows.Visibility.Hidden;
                alertTextBlock.Text = string.Empty;
            }
        }

        private void addColumnFromListBox()
        {
            // SelectedIndex is -1 only when nothing is selected; the alert is shown and nothing is
            // added.
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }
            WrapPanel targetWrapPanel;
            if (targetControl == TargetType.MultiListItemWrapPanel)
            {
                targetWrapPanel = multiListItemWrapPanel;
            }
            else
            {
                targetWrapPanel = categoryVariablesForGroupingWrapPanel;
            }
            List<int> _columnIndexList = new List<int>();

            // Each selected row's position is found by comparing against every row. Because rows
            // were added in listItemContainer order, that position is also the entry's index
            // there. Chips are added in SelectedItems order.
            foreach (ListBoxItem _item in itemListBox.SelectedItems)
            {
                for (int i = 0; i < itemListBox.Items.Count; i++)
                {
                    if (itemListBox.Items[i].Equals(_item))
                    {
                        _columnIndexList.Add(i);
                    }
                }
            }

            foreach (var i in _columnIndexList)
            {
                var _listItem = listItemContainer[i];

                bool isExist = false;
                // A column counts as already present if any chip's text equals either its name or
                // its header, so selecting the same column twice adds it once.
                foreach (Border item in MainWindow.FindVisualChildren<Border>(targetWrapPanel))
                {
                    TextBlock _textBlock = item.Child as TextBlock;
                    if (_textBlock != null)
                    {
                        if (_textBlock.Text.Equals(_listItem.columnName) || _textBlock.Text.Equals(_listItem.columnData))
                        {
                            isExist = true;
                            break;
                        }
                    }
                }
                if (!isExist)
                {
                    // The chip shows the header, or the column name when the header is empty; for
                    // example, column "B" with a blank row-0 cell shows "B".
                    string s = string.IsNullOrEmpty(_listItem.columnData) ? _listItem.columnName : _listItem.columnData;
                    targetWrapPanel.Children.Add(makeBorderTextBlock(s));
                }
            }
        }

        /// <summary>
        /// Builds the silver chip used in both wrap panels; its click handler is attached here, so
        /// every chip removes itself when clicked.
        /// </summary>
        private Border makeBorderTextBlock(string text)
        {
            var tb = new TextBlock()
            {
                Text = text,
                Foreground = Brushes.Black,
                Padding = new Thickness(5, 2, 5, 2),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };

            var border = new Border()
            {
                Child = tb,
                Background = Brushes.Silver,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(3)
            };

            border.MouseLeftButtonDown += border_MouseLeftButtonDown;

            return border;
        }

        /// <summary>
        /// Double-clicking a list row adds the selected columns exactly as the Select button does.
        /// </summary>
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var _listBox = sender as System.Windows.Controls.ListBox;
            if (_listBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");

                return;
            }

            addColumnFromListBox();
        }

        /// <summary>
        /// Removes the clicked chip by finding the first chip in its panel with the same text.
        /// Since addColumnFromListBox never adds two chips with the same label, that is the clicked
        /// one.
        /// </summary>
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var border = sender as Border;
            if (border == null)
            {
                return;
            }

            var tb = border.Child as TextBlock;
            if (tb == null)
            {
                return;
            }

            var wp = border.Parent as WrapPanel;
            if (wp == null)
            {
                return;
            }

            foreach (Border item in wp.Children)
            {
                var tbItem = item.Child as TextBlock;
                if (tbItem == null)
                {
                    return;
                }

                if (tbItem.Text.Equals(tb.Text))
                {
                    wp.Children.Remove(item);
                    // Leaving the loop right after Remove is needed, because continuing to
                    // enumerate Children after it changes would throw.
                    break;
                }
            }
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the options dialog modally with this window as its argument; OK stays blocked
            // until it closes.
            new QbtChartOptionsWindow(this).ShowDialog();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Returns silently when the sheet supplied no columns; the other checks below show an
            // alert instead.
            if (!checkValidation())  //값여부 확인
            {
                return;
            }

            // The window's type is always BoxPlot from initValues, so the checkbox state is always
            // written into the options read below.
            if (type == QbtChartType.BoxPlot)
            {
                configOptionsElement.DisplayedOnOneScreenChecked.IsChecked = displayedOnOneScreenCheckBox.IsChecked;
            }

            Worksheet sheet = SheetManager.getCurSheet();
            // Re-reads the sheet's valid contents so the column data below reflect the sheet as it
            // is when OK is pressed.
            SheetManager.setCurrentAllValidContents(sheet);
            
            try
            {
                // Index 0 charts graph columns on their own; index 1 groups them by the category
                // panel.
                if (withGroupComboBox.SelectedIndex == 0)
                {
                    IList<int> _columnIndexList = new List<int>();
                    _columnIndexList = PanelTool.getColumnIndexList(multiListItemWrapPanel, listItemContainer);

                    if (_columnIndexList.Count == 0)
                    {
                        alertTextBlockState(true, "데이터가 입력되지 않았습니다.");
                        return;
                    }

                    // When checked, one window shows every chosen column side by side; otherwise
                    // each column gets its own chart result.
                    if (configOptionsElement.DisplayedOnOneScreenChecked.IsChecked == true)
                    {
                        IList<List<string>> _list = new List<List<string>>();
                        IList<string> _columnNameList = new List<string>();

                        foreach (var i in _columnIndexList)
                        {
                            var _columnDataList = new List<string>();
                            // A fresh list per column, so each series holds only that column's
                            // values.
                            SheetManager.getColValidDataString(i, ref _columnDataList);

                            if (!checkValidation(_columnDataList))
                            {
                                return;
                            }

                            // The series is labelled with the header, falling back to the column
                            // name, matching the chip label.
                            SheetManager.ColumnItemForList _listItem = listItemContainer.Find(y => y.index.Equals(i));
                            _columnNameList.Add(string.IsNullOrEmpty(_listItem.columnData) ?
                                _listItem.columnName : _listItem.columnData);

                            _list.Add(_columnDataList);
                        }

                        // Each result gets a new id and stores its params as the type name plus
                        // JSON, next to the window that shows it.
                        int id = ProjectManager.GetNewId();
                        EngineFunctionType type = EngineFunctionType.MULTI_DATA_BOXCHART;
                        MultiDataBoxChartParams boxChartParams = new MultiDataBoxChartParams(_columnNameList, _list, configOptionsElement);

                        var boxChartWindow = new QI4A.MultiDataBoxChartWindow(boxChartParams);
                        EngineResult result = new EngineResult
                        {
                            Id = id,
                            EngineFunctionType = type,
                            Title = boxChartWindow.defaultTitle,
                            JsonKey = boxChartParams.GetType().Name,
                            JsonString = JsonConvert.SerializeObject(boxChartParams)
                        };

                        mainWindow.EngineResultAdd(result, boxChartWindow);

                    }
                    else {
                        // One list is reused for every column and cleared after each chart, so
                        // each chart receives only its own column's data.
                        List<string> _columnDataList = new List<string>();

                        foreach (var i in _columnIndexList)
                        {
                            SheetManager.getColValidDataString(i, ref _columnDataList);

                            if (!checkValidation(_columnDataList))
                            {
                                return;
                            }

                            //TaskResult 추가
                            int id = ProjectManager.GetNewId();
                            EngineFunctionType type = EngineFunctionType.MULTI_DATA_BOXCHART;
                            // this.type refers to the window's chart type, because the local
                            // variable type declared above hides the property.
                            QbtChartViewParams boxChartParams = new QbtChartViewParams(
                                this.type,
                                configOptionsElement,
                                _columnDataList,
                                listItemContainer.Find(y => y.index.Equals(i)));                                         
                            var boxChartWindow = new QI4A.QbtChartViewWindow(boxChartParams);

                            EngineResult result = new EngineResult
                            {
                                Id = id,
                                EngineFunctionType = type,
                                Title = boxChartWindow.Title,
                                JsonKey = boxChartParams.GetType().Name,
                                JsonString = JsonConvert.SerializeObject(boxChartParams)
                            };

                            mainWindow.EngineResultAdd(result, boxChartWindow);
                            _columnDataList.Clear();
                        }
                    }
                }
                else
                {
                    // Grouped mode: values from the graph panel are split into one series for each
                    // distinct value found in the category panel.
                    IList<int> _xColumnIndexList = new List<int>();
                    IList<int> _yColumnIndexList = new List<int>();

                    List<string> _xColumnDataList = new List<string>();
                    List<string> _yColumnDataList = new List<string>();

                    _xColumnIndexList = PanelTool.getColumnIndexList(multiListItemWrapPanel, listItemContainer);
                    _yColumnIndexList = PanelTool.getColumnIndexList(categoryVariablesForGroupingWrapPanel, listItemContainer);

                    if (_xColumnIndexList.Count == 0 || _yColumnIndexList.Count == 0)
                    {
                        alertTextBlockState(true, "데이터가 입력되지 않았습니다.");
                        return;
                    }

                    // Graph data must all convert to double; category data only needs to be
                    // non-empty, so any text works as a category.
                    foreach (var i in _xColumnIndexList)
                    {
                        SheetManager.getColValidDataString(i, ref _xColumnDataList);

                        if (!checkValidationDoubleData(_xColumnDataList))
                        {
                            return;
                        }
                    }

                    foreach (var i in _yColumnIndexList)
                    {
                        SheetManager.getColValidDataString(i, ref _yColumnDataList);

                        if (!checkValidationCategoryVariables(_yColumnDataList))
                        {
                            return;
                        }
                    }

                    // Values are paired by position, the i-th graph value with the i-th category
                    // value, so the two counts must match.
                    if (_xColumnDataList.Count != _yColumnDataList.Count)
                    {
                        alertTextBlockState(true, "그래프 변수와 범주형 변수의 갯수가 다릅니다.");
                        return;
                    }

                    //Category 변수 그룹화
                    IList<List<string>> _listValues = new List<List<string>>();
                    // Buckets are created in order of first appearance: graph values 1.2, 3.4, 5.6
                    // with categories A, B, A give categories A, B and values [1.2, 5.6] and
                    // [3.4].
                    List<string> _listCategories = new List<string>();

                    for (int i = 0; i < _xColumnDataList.Count(); i++)
                    {
                        if (_listCategories.Contains(_yColumnDataList[i]))
                        {
                            // _listCategories and _listValues grow together, so a category's index
                            // in one is its bucket's index in the other.
                            _listValues[_listCategories.FindIndex(x => x.Equals(_yColumnDataList[i]))].Add(_xColumnDataList[i]);
                        }
                        else
                        {
                            _listValues.Add(new List<string>() { _xColumnDataList[i] });
                            _listCategories.Add(_yColumnDataList[i]);
                        }
                    }

                    int id = ProjectManager.GetNewId();
                    EngineFunctionType type = EngineFunctionType.MULTI_DATA_BOXCHART;
                    // The distinct categories become the series names of the single grouped chart.
                    MultiDataBoxChartParams boxChartParams = new MultiDataBoxChartParams(_listCategories, _listValues, configOptionsElement);

                    var boxChartWindow = new QI4A.MultiDataBoxChartWindow(boxChartParams);

                    // The grouped result is titled with this window's title text, not with the
                    // chart window's default title.
                    EngineResult result = new EngineResult
                    {
                        Id = id,
                        EngineFunctionType = type,
                        Title = titleTextBlock.Text,
                        JsonKey = boxChartParams.GetType().Name,
                        JsonString = JsonConvert.SerializeObject(boxChartParams)
                    };

                    mainWindow.EngineResultAdd(result, boxChartWindow);
                }
            }
            catch (QdaEngineException ex)
            {
                // Only QdaEngineException is caught here; it is shown to the user and the dialog
                // stays open.
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);

                return;
            }

            // Reached only when every result was built; the status bar is updated and the dialog
            // closes.
            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");
            //상태 표시줄 출력
            string s = titleTextBlock.Text + "을 표시합니다.";
            log.Debug(s);
            ResponseManager.SetStateTextAsync(s, StateTextType.NORMAL);

            Close();
        }

        /// <summary>
        /// Checks only that the sheet supplied at least one column; it shows no alert.
        /// </summary>
        private bool checkValidation()
        {
            if (listItemContainer.Count == 0)
            {
                return false;
            }
            return true;
        }

        private bool checkValidationDoubleData(List<string> data)
        {
            if (data.Count == 0)
            {
                alertTextBlockState(true, "입력한 컬럼의 데이터가 없습니다.");
                return false;
            }

            foreach (var d in data)
            {
                try
                {
                    Convert.ToDouble(d);
                }
                catch (System.Exception)
                {
                    alertTextBlockState(true, "입력된 데이터에 올바르지 않은 값이 있습니다.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Accepts any text; it fails only when the category column yields no data at all.
        /// </summary>
        private bool checkValidationCategoryVariables(List<string> data)
        {
            if (data.Count == 0)
            {
                alertTextBlockState(true, "입력한 컬럼의 데이터가 없습니다.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the same empty and numeric rules as checkValidationDoubleData on the ungrouped
        /// path.
        /// </summary>
        private bool checkValidation(List<string> data)
        {
            if (data.Count == 0)
            {
                alertTextBlockState(true, "입력한 컬럼의 데이터가 없습니다.");
                return false;
            }

            foreach (var d in data)
            {
                try
                {
                    Convert.ToDouble(d);
                }
                catch (System.Exception)
                {
                    alertTextBlockState(true, "입력된 데이터에 올바르지 않은 값이 있습니다.");
                    return false;
                }
            }

            return true;
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            var _listBox = itemListBox;
            if (_listBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");

                return;
            }

            // The Select button adds the selected columns to the current target panel, the same as
            // a double-click.
            addColumnFromListBox();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// DragMove needs the left button to be down, so it is called only for left-button presses;
        /// this lets the user move the window by dragging it.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                this.DragMove();

        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {

        }

        private void categoricalVariableTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if(!(sender is TextBox))
            {
                log.Error("Textbox 객체를 취득 할 수 없습니다.");
                return;
            }
        }

        /// <summary>
        /// Highlights the current target panel while the pointer is over any list row, showing
        /// where an added column will go, and restores its saved background otherwise.
        /// </summary>
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            bool isListBoxItemMouseOver = false;
            foreach (ListBoxItem item in itemListBox.Items)
            {
                if(item.IsMouseOver)
                {
                    isListBoxItemMouseOver = true;
                    break;
                }
            }

            WrapPanel targetWrapPanel;
            if (targetControl.Equals(TargetType.MultiListItemWrapPanel))
            {
                targetWrapPanel = multiListItemWrapPanel;
            }
            else
            {
                targetWrapPanel = categoryVariablesForGroupingWrapPanel;
            }

            if (isListBoxItemMouseOver)
            {
                targetWrapPanel.Background = ResourceManager.TargetTextBoxBackGroundBrush;
            }
            else
            {
                targetWrapPanel.Background = originBackgroundBrush;
            }

        }

        private void withGroupComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while the XAML is still loading, before rightUpperGrid and
            // the other named grids are assigned.
            if (rightUpperGrid == null)
            {
                return;
            }

            setSelectionChangedComboBoxUI(withGroupComboBox.SelectedIndex);
        }

        private void multiListItemWrapPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking a panel makes it the destination for the next added columns.
            targetControl = TargetType.MultiListItemWrapPanel;
        }

        private void categoryVariablesForGroupingWrapPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            targetControl = TargetType.CategoryVariablesForGroupingWrapPanel;
        }

        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            // Switching mode always sends new columns back to the graph panel first. Index 0 shows
            // the lower grid and index 1 shows the grouping grid with its category panel.
            targetControl = TargetType.MultiListItemWrapPanel;
            switch (selectedIndex)
            {
                case 0:
                    rightLowerGrid.Visibility = Visibility.Visible;
                    withGroupGrid.Visibility = Visibility.Collapsed;
                    break;
                case 1:
                    rightLowerGrid.Visibility = Visibility.Collapsed;
                    withGroupGrid.Visibility = Visibility.Visible;
                    break;

                default:
                    log.Error("비 정상적인 인덱스입니다.");
                    break;
            }
        }
    }
}
