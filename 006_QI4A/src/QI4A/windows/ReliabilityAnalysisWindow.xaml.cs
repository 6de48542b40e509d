/*
 * Lets the user pick one worksheet column of measurements and reliability settings, runs a
 * complete, Type 1 or Type 2 reliability analysis on the engine, and opens the result as a chart
 * tab in the main window. When the window loads, the distinct columns of the current sheet's valid
 * cells fill the list box. A double click or the select button turns the chosen column into a
 * removable chip. OK validates the inputs, gathers the chip column's values and writes the options
 * into configElement before calling the engine, because the engine call reads its mode and times
 * back from configElement. Closing by any route writes the same options back.
 */
using CommonQILibrary.Models;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using NLog;
using Newtonsoft.Json;
using QI4A.Classes;
using QIEngineWrapper;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using unvell.ReoGrid;
using unvell.ReoGrid.Interaction;


namespace QI4A
{
    /// <summary>
    /// Interaction logic for ReliabilityAnalysisWindow.xaml
    /// </summary>
    public partial class ReliabilityAnalysisWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Single() throws unless exactly one MainWindow is open, so this window can only be built
        /// while the main window exists.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } = new List<SheetManager.ColumnItemForList>();
        /// <summary>
        /// Starts as the project's reliability settings object; the constructor fills the controls
        /// from it and OK and Closing write the controls back into it.
        /// </summary>
        public ReliabilityAnalysis configElement { get; set; } = ProjectManager.Config.Qda.Reliability.ReliabilityAnalysis;

        public ReliabilityAnalysisWindow() 
        {
            InitializeComponent();
            InitLangugeResource();
            optionValueInit();
            TextboxErrorControl.MakeTextboxErrorControl(this);

            // Deferred to Loaded priority so the list is filled once the window's layout is ready,
            // not inside the constructor; a zero count, meaning no valid cells or a read error,
            // shows an alert and disables the select button.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if (inputColumnreadItemListBox() == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    selectButton.IsEnabled = false;
                }
            }));
        }

        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("menuReliabilityAnalysis");
            completeComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemComplete");
            type1ComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemType1");
            type2ComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemType2");
            measurementDataTextBlock.Text = ResourceManager.resources.GetString("textBlockMeasurementData");
            estimateTimeTextBlock.Text = ResourceManager.resources.GetString("textBlockEstimateTime");
            bearingLifeTimeTextBlock.Text = ResourceManager.resources.GetString("textBlockBearingLifeTime");
            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private bool optionValueInit()
        {
            try
            {
                // Setting SelectedIndex raises SelectionChanged, so the censored-data row is shown
                // or hidden to match the saved test type.
                testTypeSelectionComboBox.SelectedIndex = configElement.ComboBoxSelectedIndex.Value;
                estimateTimeTextBox.Text = configElement.Time.Value;
                bearingLifeTimeTextBox.Text = configElement.BearingLifeTime.Value;
            }
            catch (Exception e)
            {
                log.Error(e);
                // The constructor ignores this result, so after an exception the window still
                // opens with whatever controls were set before the throw.
                return false;
            }

            return true;
        }

        private int inputColumnreadItemListBox()
        {
            // Both the backing list and the list box are cleared first, so a repeat call rebuilds
            // them instead of appending duplicates.
            listItemContainer.Clear();
            itemListBox.Items.Clear();
            
            var worksheet = SheetManager.getCurSheet();
            // Besides testing, this call fills SheetManager.sheetAllValidCells, which the loop
            // below reads.
            if (!SheetManager.setCurrentAllValidContents(worksheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                okButton.IsEnabled = false;
                return 0;
            }
            
            // Builds one entry per distinct column among the valid cells; for cells in columns 2,
            // 0, 2 only columns 2 and 0 are added, then sorted to 0, 2.
            foreach (Cell readItem in SheetManager.sheetAllValidCells)
            {
                var curColumnIndex = readItem.Column;
                bool isExistColumn = false;
                string readItemData;

                //새로운 컬럼을 추가하는지 확인한다.
                foreach (var listItem in listItemContainer)
                {
                    if (listItem.index == curColumnIndex)
                    {
                        isExistColumn = true;
                    }
                }

                //새로운 컬럼이라면 리스트에 추가한다.
                if (isExistColumn == false)
                {
                    readItemData = String.Empty;
                    try
                    {
                        // Row 0 is used as the column's header text, left empty when that cell has
                        // no data.
                        if (worksheet.Cells[0, curColumnIndex].Data != null)
                        {
                            readItemData = worksheet.Cells[0, curColumnIndex].Data.ToString();
                        }

                        // Single() throws when sheetColumns holds zero or several names for the
                        // column; the catch then returns 0 and the list stays partly built.
                        var columnItem = new SheetManager.ColumnItemForList(curColumnIndex, SheetManager.sheetColumns.Where(z => z.Item1 == curColumnIndex).Single().Item2, readItemData);
                        listItemContainer.Add(columnItem);
                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                        return 0;
                    }
                }
            }

            // The sort matters because addColumnFromListBox reads listItemContainer by the list
            // box's selected index, so both must keep the same order.
            listItemContainer = listItemContainer.OrderBy(x => x.index).ToList();

            foreach (SheetManager.ColumnItemForList listItem in listItemContainer)
            {
                var listBoxItem = new ListBoxItem();
                // PadRight(6) aligns the header after the column name, so name "A" and header
                // "Weight" display as "A     Weight"; names of six or more characters get no
                // padding.
                listBoxItem.Content = listItem.columnName.PadRight(6) + listItem.columnData;
                itemListBox.Items.Add(listBoxItem);
            }

            // The count is the number of distinct columns, and the constructor treats zero as
            // "nothing to read".
            return listItemContainer.Count;
        }
        
        /// <summary>
        /// 텍스트 블락을 보여주거나 사라지게 한다.
        /// </summary>
        /// <param name="isVisible">가시성</param>
        /// <param name="message">메세지</param>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            if (isVisible)
            {
                alertTextBlock.Visibility = Visibility.Visible;
                alertTextBlock.Text = message;
            }
            else
            {
                alertTextBlock.Visibility = Visibility.Hidden;
                alertTextBlock.Text = string.Empty;
            }
        }

        private void addColumnFromListBox()
        {
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            // Valid because the list box items were added in the same order as listItemContainer.
            var selectedItem = listItemContainer[itemListBox.SelectedIndex];
            var wrapPanel = singleListItemWrapPanel;

            // If a chip already shows this column's name or header, nothing changes and any alert
            // stays visible.
            foreach (Border childBorder in MainWindow.FindVisualChildren<Border>(wrapPanel)) 
            {
                TextBlock childTextBlock = childBorder.Child as TextBlock;

                if(childTextBlock is not null)
                {
                    if (childTextBlock.Text.Equals(selectedItem.columnName) || childTextBlock.Text.Equals(selectedItem.columnData))
                    {
                        return;
                    }
                }
            }

            // The panel is cleared first, so it holds at most one chip and picking another column
            // replaces the previous one.
            wrapPanel.Children.Clear();

            // The chip shows the header text when row 0 had one and falls back to the column name
            // otherwise, the same text the duplicate check above compares against.
            if(selectedItem.columnData != string.Empty)
            {
                wrapPanel.Children.Add(makeBorderTextBlock(selectedItem.columnData));
            }
            else
            {
                wrapPanel.Children.Add(makeBorderTextBlock(selectedItem.columnName));
            }

            alertTextBlockState(false, "");
        }

        private Border makeBorderTextBlock(string text)
        {
            var childTextBlock = new TextBlock();
            childTextBlock.Text = text;
            childTextBlock.Foreground = Brushes.Black;
            childTextBlock.Padding = new Thickness(5, 2, 5, 2);
            childTextBlock.HorizontalAlignment = HorizontalAlignment.Center;
            childTextBlock.VerticalAlignment = VerticalAlignment.Center;

            var childBorder = new Border
            {
                Child = childTextBlock,
                Background = Brushes.Silver,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(3)
            };
            // Each chip removes itself on a left click, which is the only way to deselect a column
            // besides replacing it.
            childBorder.MouseLeftButtonDown += border_MouseLeftButtonDown;
            
            return childBorder;
        }

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(sender is not ListBox)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            addColumnFromListBox();
        }

        /// <summary>
        /// 마우스 왼쪽 버튼으로 클릭했을 때 컬럼을 삭제한다.
        /// </summary>
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Border senderBorder = sender as Border;
            if(senderBorder is null)
            {
                return;
            }

            TextBlock senderTextBlock = senderBorder.Child as TextBlock;
            if (senderTextBlock is null)
            {
                return;
            }

            WrapPanel senderWrapPanel = senderBorder.Parent as WrapPanel;
            if(senderWrapPanel is null)
            {
                return;
            }

            // Removes the first chip whose text matches the clicked one; returning right after
            // Remove stops the loop from going on over the changed Children collection.
            foreach (Border childBorder in senderWrapPanel.Children)
            {
                TextBlock childTextBlock = childBorder.Child as TextBlock;

                if (childTextBlock is null)
                {
                    // A child without a TextBlock stops the search, so chips after it are not
                    // examined.
                    return;
                }

                if (childTextBlock.Text.Equals(senderTextBlock.Text))
                {
                    senderWrapPanel.Children.Remove(childBorder);
                    return;
                }
            }
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog blocks until the options window closes; it receives this window as its
            // argument.
            new ReliabilityAnalysisOptionsWindow(this).ShowDialog();
        }

        private void inputTypeSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            setSelectionChangedComboBoxUI(testTypeSelectionComboBox.SelectedIndex);
        }

        /// <summary>
        /// 콤보박스 선택된 값에 따라 클래스UI를 병경한다.
        /// </summary>
        /// <param name="selectedIndex">콤보박스 인덱스</param>
        private void setSelectionChangedComboBoxUI(int selectedIndex)
        {
            // The SelectionChanged handler can run before the named controls are assigned, so it
            // exits while the grid field is still null.
            if (censoredDataGrid is null) //UI 초기화 전에는 전부 널이다. 
            {
                return;
            }

            // Index 0 hides the censored input; 1 and 2 show it with a time or a count label. Each
            // switch reloads the text box from configElement, so unsaved text typed there is
            // replaced.
            switch (selectedIndex)
            {
                case 0: //complete
                    censoredDataGrid.Visibility = Visibility.Collapsed;

                    return;
                case 1: //Type 1
                    censoredDataGrid.Visibility = Visibility.Visible;
                    censoredDataTextBlock.Text = ResourceManager.resources.GetString("textBlockType1CensoredTime");
                    censoredDataTextBox.Text = configElement.Type1CensoredTime.Value;

                    return;

                case 2: //Type 2
                    censoredDataGrid.Visibility = Visibility.Visible;
                    censoredDataTextBlock.Text = ResourceManager.resources.GetString("textBlockType2CensoredCount");
                    censoredDataTextBox.Text = configElement.Type2CensoredCount.Value;

                    return;

                default:
                    log.Error("비 정상적인 인덱스입니다.");
                    return;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> articleList = new List<string>();
            List<int> closedColumnIndexList = new List<int>();
            bool isChartOptionsSet = false;

            // Checks run before any sheet read; a failed check leaves the window open.
            if (!checkValidation())
            {
                return;
            }

            // Re-reads the sheet's valid cells so the values gathered below reflect the sheet as
            // it is now, not as it was when the list was built.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            // Maps the chips in the panel back to sheet column indexes using listItemContainer,
            // then appends each column's valid values as strings to articleList.
            closedColumnIndexList = PanelTool.getColumnIndexList(singleListItemWrapPanel, listItemContainer);
            foreach (int columnIndex in closedColumnIndexList)
            {
                SheetManager.getColValidDataString(columnIndex, ref articleList);
            }

            // Must come before getReliabilityAnalysisResults, which chooses the mode and reads
            // Time and BearingLifeTime from configElement, not from the controls.
            configElement.ComboBoxSelectedIndex.Value = testTypeSelectionComboBox.SelectedIndex;
            configElement.Time.Value = estimateTimeTextBox.Text;
            configElement.BearingLifeTime.Value = bearingLifeTimeTextBox.Text;
            // Only the censored value for the selected type is saved, so the other type's stored
            // value is kept.
            if (testTypeSelectionComboBox.SelectedIndex == 1)
            {
                configElement.Type1CensoredTime.Value = censoredDataTextBox.Text;
            }
            if (testTypeSelectionComboBox.SelectedIndex == 2)
            {
                configElement.Type2CensoredCount.Value = censoredDataTextBox.Text;
            }

            if (isChartOptionsSet)
            {
                ResponseManager.SetStateTextAsync("옵션을 설정하였습니다.", StateTextType.NORMAL);
            }
            else
            {
                log.Debug("옵션을 설정하는 도중 오류가 발생하였습니다.");
            }

            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");
            string resultNotice = "Reliability Analysis" + "를 표시합니다.";
            log.Debug(resultNotice);
            ResponseManager.SetStateTextAsync(resultNotice, StateTextType.NORMAL);

            // Typed dynamic because the three output types differ; each has a Code and Contents
            // read below. On failure the callee has already shown an alert, and returning keeps
            // the window open.
            dynamic result = getReliabilityAnalysisResults(articleList);
            if (result.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS)
            {
                return;
            }
            // The title uses the first selected column, or the sample name when one is set.
            var describe = setCharacteristicItemName(closedColumnIndexList.First());

            // The same new id identifies the engine result and its tab.
            int newTabId = ProjectManager.GetNewId();
            var qdaEngineFunction = EngineFunctionType.ReliabilityAnalysis;
            var ReliabilityAnalysisChartParams = new ReliabilityAnalysisChartParams(result.Contents, configElement, describe);
            var newChartWindow = new ReliabilityAnalysisChartWindow(ReliabilityAnalysisChartParams);

            // The chart parameters are stored both as the live object passed to the chart window
            // and as JSON keyed by their type name.
            EngineResult engineResult = new EngineResult()
            {
                Id = newTabId,
                EngineFunctionType = qdaEngineFunction,
                Title = describe + "에 대한 신뢰성 분석",
                JsonKey = ReliabilityAnalysisChartParams.GetType().Name,
                JsonString = JsonConvert.SerializeObject(ReliabilityAnalysisChartParams)
            };

            //탭으로 띄운다.
            mainWindow.EngineResultAdd(engineResult, newChartWindow);

            // Closing raises Window_Closing, which writes the same option values into
            // configElement again.
            this.Close();
        }

        private object getReliabilityAnalysisResults(IList<string> dataList)
        {
            try
            {
                // The mode comes from the value saved just before this call, converted with
                // Convert.ToInt32, and not from the combo box itself.
                switch (Convert.ToInt32(configElement.ComboBoxSelectedIndex.Value))
                {
                    case 0://complete

                        // Complete data: the measures plus confidence level, estimation method,
                        // time and bearing life time, all read from configElement.
                        ReliabilityTotalInput reliabilityTotalInput = new ReliabilityTotalInput()
                        {
                            ReliabilityMode = (int)QI_RELIABILITY_MODE.QI_RELIABILITY_TOTAL,
                            Measures = dataList,
                            ConfidenceLevel = configElement.ConfidenceLevel.Value,
                            EstimatedMode = configElement.EstimatedMethod.Value,
                            TimeForReliability = configElement.Time.Value,
                            BearingLifeTime = configElement.BearingLifeTime.Value
                        };

                        // Result blocks the UI thread until the engine call finishes.
                        ReliabilityTotalOutput reliabilityTotalOutput = mainWindow.WebClient.ReliabilityTotalAsync(reliabilityTotalInput).Result;

                        // A failed output is still returned after its message is logged and shown,
                        // so the caller decides by its Code.
                        if (reliabilityTotalOutput.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS)
                        {
                            log.Error(reliabilityTotalOutput.Message);
                            alertTextBlockState(true, reliabilityTotalOutput.Message);
                            return reliabilityTotalOutput;
                        }
                        else
                        {
                            return reliabilityTotalOutput;
                        }

                    case 1://Type1

                        // Type 1 sends the same fields as the complete mode plus the stored Type 1
                        // censored time.
                        ReliabilityType1Input reliabilityType1Input = new ReliabilityType1Input()
                        {
                            ReliabilityMode = (int)QI_RELIABILITY_MODE.QI_RELIABILITY_TYPE1,
                            Measures = dataList,
                            ConfidenceLevel = configElement.ConfidenceLevel.Value,
                            EstimatedMode = configElement.EstimatedMethod.Value,
                            TimeForReliability = configElement.Time.Value,
                            BearingLifeTime = configElement.BearingLifeTime.Value,
                            Type1CensoredTime = configElement.Type1CensoredTime.Value
                        };

                        ReliabilityType1Output reliabilityType1Output = mainWindow.WebClient.ReliabilityType1Async(reliabilityType1Input).Result;

                        if (reliabilityType1Output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS)
                        {
                            log.Error(reliabilityType1Output.Message);
                            alertTextBlockState(true, reliabilityType1Output.Message);
                            return reliabilityType1Output;
                        }
                        else
                        {
                            return reliabilityType1Output;
                        }

                    case 2://Type2

                        // Type 2 sends the same fields plus the stored Type 2 censored count
                        // instead of a time.
                        ReliabilityType2Input reliabilityType2Input = new ReliabilityType2Input()
                        {
                            ReliabilityMode = (int)QI_RELIABILITY_MODE.QI_RELIABILITY_TYPE2,
                            Measures = dataList,
                            ConfidenceLevel = configElement.ConfidenceLevel.Value,
                            EstimatedMode = configElement.EstimatedMethod.Value,
                            TimeForReliability = configElement.Time.Value,
                            BearingLifeTime = configElement.BearingLifeTime.Value,
                            Type2CensoredCount = configElement.Type2CensoredCount.Value
                        };

                        ReliabilityType2Output reliabilityType2Output = mainWindow.WebClient.ReliabilityType2Async(reliabilityType2Input).Result;

                        if (reliabilityType2Output.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS)
                        {
                            log.Error(reliabilityType2Output.Message);
                            alertTextBlockState(true, reliabilityType2Output.Message);
                            return reliabilityType2Output;
                        }
                        else
                        {
                            return reliabilityType2Output;
                        }

                    // An index outside 0 to 2 returns an empty total output whose Code the caller
                    // tests like any other.
                    default:
                        alertTextBlockState(true, "엔진결과를 정상적으로 가져오지 못했습니다.");
                        return new ReliabilityTotalOutput(); //에러라는 것을 알려주기 위해서 데이터가 없는 값을 보낸다.
                }
            }
            catch (QdaEngineException e)
            {
                log.Error(e);
                alertTextBlockState(true, "엔진결과를 정상적으로 가져오지 못했습니다.");
                return new ReliabilityTotalOutput(); //에러라는 것을 알려주기 위해서 데이터가 없는 값을 보낸다.
            }
        }

        private bool checkValidation()
        {
            // Returns false without an alert, because the constructor already showed one when no
            // columns were read.
            if (listItemContainer.Count == 0)
            {
                return false;
            }

            // Only an empty string fails; whitespace passes, and the censored-data box is not
            // checked here.
            if (estimateTimeTextBox.Text == "")
            {
                alertTextBlockState(true, "실행하기 전에 데이터가 입력되어야 합니다.");
                return false;
            }

            if (bearingLifeTimeTextBox.Text == "")
            {
                alertTextBlockState(true, "실행하기 전에 데이터가 입력되어야 합니다.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// characterristic이란 이름, index가 있다면 index를 사용한다.
        /// </summary>
        /// <param name="columnIndex">index 값 기본은 0이다. </param>
        /// <returns></returns>
        private string setCharacteristicItemName(int columnIndex = 0)
        {
            string columnName = null;

            // Column indexes in listItemContainer are distinct, so at most one entry matches; its
            // header is preferred over its column name.
            foreach (SheetManager.ColumnItemForList readItem in listItemContainer)
            {
                if (columnIndex == readItem.index)
                {
                    columnName = (string.IsNullOrEmpty(readItem.columnData) ? readItem.columnName : readItem.columnData);
                }
            }

            //시료명이 있다면 columnName보다 우선시 적용한다.
            if (!string.IsNullOrEmpty(configElement.SampleName.Value))
            {
                return configElement.SampleName.Value;
            }
            else
            {
                return columnName ?? "";
            }
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            // Guards against a click before the list box field is assigned.
            if (itemListBox is null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }

            addColumnFromListBox();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Left-button drags move the window.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, including cancel and the X button, so edits to these fields
            // persist even when no analysis is run.
            configElement.ComboBoxSelectedIndex.Value = testTypeSelectionComboBox.SelectedIndex;
            configElement.Time.Value = estimateTimeTextBox.Text;
            configElement.BearingLifeTime.Value = bearingLifeTimeTextBox.Text;
            if (testTypeSelectionComboBox.SelectedIndex == 1)
            {
                configElement.Type1CensoredTime.Value = censoredDataTextBox.Text;
            }
            if (testTypeSelectionComboBox.SelectedIndex == 2)
            {
                configElement.Type2CensoredCount.Value = censoredDataTextBox.Text;
            }
        }
    }
}
