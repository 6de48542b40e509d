/*
 * Lets the user pick data columns for the control chart window and place them either as chips in
 * listItemWrapPanel or in the text box at the head of the targetTextBox queue. Double-clicking
 * itemListBox or pressing the select button calls addColumnNameToTextBox, which branches on the
 * observation combo box. Index 0 keeps a single subgroup chip, and index 1 allows several chips
 * from a multi-select list. Switching modes collapses the old chips, while clicking a chip removes
 * it. The chip readers getColumnIndexList and saveColumnDatas therefore skip chips that are not
 * visible, and on closing the mode, subgroup size and chip texts are written to configElement.
 */
using NLog;
using QIApiServer.WebClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace QI4A
{
    public partial class ControlChartWindow : Window
    {
        /// <summary>
        /// Holds how a text box looked before it was highlighted as a target, so resetTextBox,
        /// targetTextBoxGoNext and resetSubgroupTextBox can restore it.
        /// </summary>
        private class OrigTextBoxInfo
        {
            public Brush borderBrush;
            public Brush backgroundBrush;
            public Thickness thickness;
        }

        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Linear scan that returns true as soon as one element equals item, and false for an empty
        /// list.
        /// </summary>
        private bool isItemExist(List<int> list, int item)
        {
            foreach (var it in list)
            {
                if (it == item)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Maps the visible chips back to their column numbers. It gathers the text of every chip
        /// not collapsed (Hidden ones still count), then returns Item1 of each listItemContainer
        /// tuple whose Item2 or Item3 equals a chip text. The result follows listItemContainer
        /// order, not chip order; for example, tuples (3,"C1","Temp") and (7,"C2","") with a single
        /// chip "C2" give [7].
        /// </summary>
        private List<int> getColumnIndexList()
        {
            List<string> indexList = new List<string>();
            foreach (var it in MainWindow.FindVisualChildren<Border>(listItemWrapPanel))
            {
                if (it.Visibility != Visibility.Collapsed && it.Child is TextBlock txtBlock)
                {
                    indexList.Add(txtBlock.Text);
                }
            }

            List<int> retList = new List<int>();
            foreach (var item in listItemContainer)
            {
                foreach (var it in indexList)
                {
                    if (it == item.Item2 || it == item.Item3)
                    {
                        retList.Add(item.Item1);
                    }
                }
            }

            return retList;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// DragMove requires the left button to be held down, so other buttons are filtered out
        /// before the borderless window is dragged.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void xbarROptionsButton_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog is modal, so this handler does not return until the option window closes.
            ControlChartOptionWindow optionWindow = new ControlChartOptionWindow(this);
            optionWindow.ShowDialog();
        }
        private void scaleButton_Click(object sender, RoutedEventArgs e)
        {
            ResponseManager.SetStateTextAsync("동작이 구현되지 않았습니다.", StateTextType.NORMAL);
        }
        private void labelsButton_Click(object sender, RoutedEventArgs e)
        {
            ResponseManager.SetStateTextAsync("동작이 구현되지 않았습니다.", StateTextType.NORMAL);
        }
        private void multipleGraphsButton_Click(object sender, RoutedEventArgs e)
        {
            ResponseManager.SetStateTextAsync("동작이 구현되지 않았습니다.", StateTextType.NORMAL);
        }
        private void dataOptionsButton_Click(object sender, RoutedEventArgs e)
        {
            ResponseManager.SetStateTextAsync("동작이 구현되지 않았습니다.", StateTextType.NORMAL);
        }
        /// <summary>
        /// The observationIndex argument is the combo box index: 0 for a single subgroup column and
        /// 1 for observations spread over several columns or rows. When targetControl is not the
        /// wrap panel, the chosen column goes into the head of targetTextBox instead.
        /// </summary>
        private void addColumnNameToTextBox(int observationIndex)
        {
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            if (targetControl == "listItemWrapPanel")
            {
                Tuple<int, string, string> tuple;
                switch (observationIndex)
                {
                    // With no mode selected, nothing is added and no alert is shown.
                    case -1:
                        return;
                    case 0: //1st column subgroup
                        tuple = listItemContainer[itemListBox.SelectedIndex];
                        // Only one subgroup column may be shown, so every earlier chip is
                        // collapsed before the new one is added.
                        collapseAllWrapPanelItem();
                        // Item3 is preferred as the chip text and Item2 is the fallback when Item3
                        // is empty; Item2 is also what the matching checks compare against.
                        if (tuple.Item3 != string.Empty)
                        {
                            listItemWrapPanel.Children.Add(makeBorderTextBlock(tuple.Item3));
                        }
                        else
                        {
                            listItemWrapPanel.Children.Add(makeBorderTextBlock(tuple.Item2));
                        }
                        return;
                    case 1: //Obersevations for a subgroup are in multiple columns/rows
                        if (itemListBox.SelectedItems.Count == 1)
                        {
                            tuple = listItemContainer[itemListBox.SelectedIndex];
                            // A chip whose text matches either string of the tuple counts as
                            // already present, so reselecting a column adds no duplicate.
                            foreach (var it in MainWindow.FindVisualChildren<Border>(listItemWrapPanel))
                            {
                                if (it.Child is TextBlock txtBlock && it.Visibility != Visibility.Collapsed)
                                {
                                    if (txtBlock.Text.Equals(tuple.Item2) || txtBlock.Text.Equals(tuple.Item3))
                                    {
                                        return;
                                    }
                                }
                            }
                            if (tuple.Item3 != string.Empty)
                            {
                                listItemWrapPanel.Children.Add(makeBorderTextBlock(tuple.Item3));
                            }
                            else
                            {
                                listItemWrapPanel.Children.Add(makeBorderTextBlock(tuple.Item2));
                            }
                            alertTextBlockState(false, "");
                        }
                        else if (itemListBox.SelectedItems.Count > 1)
                        {
                            // 선택된 리스트 아이템의 인덱스 취득
                            List<int> selectedIndex = new List<int>();
                            // SelectedItems has no indexes, so each selected item is located by an
                            // Equals scan over Items. That index is also the position in
                            // listItemContainer, which mirrors the list box order.
                            foreach (var listboxItem in itemListBox.SelectedItems)
                            {
                                for (int i = 0; i < itemListBox.Items.Count; i++)
                                {
                                    if (itemListBox.Items[i].Equals(listboxItem))
                                    {
                                        selectedIndex.Add(i);
                                    }
                                }
                            }
                            // 선택된 리스트 아이템을 wrapPanel에 추가
                            foreach (var selIdx in selectedIndex)
                            {
                                tuple = listItemContainer[selIdx];
                                // This local shadows the isItemExist method inside the loop; it is
                                // reset for each selected column.
                                bool isItemExist = false;
                                foreach (var it in MainWindow.FindVisualChildren<Border>(listItemWrapPanel))
                                {
                                    if (it.Child is TextBlock txtBlock && it.Visibility != Visibility.Collapsed) // 이미 존재하는지 확인
                                    {
                                        if (txtBlock.Text.Equals(tuple.Item2) || txtBlock.Text.Equals(tuple.Item3))
                                        {
                                            isItemExist = true;
                                            break; ;
                                        }
                                    }
                                }
                                if (!isItemExist) //선택된 리스트 아이템이 wrapPanel에 없다면 추가
                                {
                                    if (tuple.Item3 != string.Empty)
                                    {
                                        listItemWrapPanel.Children.Add(makeBorderTextBlock(tuple.Item3));
                                    }
                                    else
                                    {
                                        listItemWrapPanel.Children.Add(makeBorderTextBlock(tuple.Item2));
                                    }
                                    alertTextBlockState(false, "");
                                }
                            }
                        }
                        return;
                    default:
                        return;
                }
            }
            if (itemListBox.SelectedIndex == -1)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }
            else
            {
                // This branch needs targetTextBox to hold at least one text box, because Peek is
                // called on it. subgroupSizeTextBox_PreviewMouseDown enqueues one for the XbarR,
                // XbarS, Xrm and Xbar chart types.
                Tuple<int, string, string> tuple = listItemContainer[itemListBox.SelectedIndex];
                TextBox tb = targetTextBox.Peek();
                // Unlike chips, the text box always receives Item2.
                tb.Text = tuple.Item2; //기본 컬럼 번호로
                // 동작이 끝나면 대상 텍스트리스트의 색깔 원상 복귀
                TextboxTool.resetTextBox(tb, origTextBoxInfo.borderBrush, origTextBoxInfo.thickness);
                // 다음 텍스트박스로 이동
                targetTextBoxGoNext();
            }
        }
        /// <summary>
        /// Rotates the queue one step by moving the head to the tail. It restores the old head's
        /// background and highlights the new head, then returns the old head. With a single box,
        /// the same box is reset and then highlighted again.
        /// </summary>
        private TextBox targetTextBoxGoNext()
        {
            TextBox cur = targetTextBox.Dequeue();
            targetTextBox.Enqueue(cur);
            cur.Background = origTextBoxInfo.backgroundBrush;
            targetTextBox.Peek().Background = (Brush)ResourceManager.TargetTextBoxBackGroundBrush;
            return cur;
        }

        /// <summary>
        /// Rotates until the focused box is at the head, at most Count times. For example, with
        /// queue [A,B,C] and focus on C, two rotations give [C,A,B]. A box that is not queued
        /// causes a full cycle, which leaves the order unchanged.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox tBox)
            {
                for (int i = 0; i < targetTextBox.Count(); i++)
                {
                    if (tBox.Equals(targetTextBox.Peek()))
                    {
                        break;
                    }
                    targetTextBoxGoNext();
                }
            }
        }
        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBox listBox)
            {
                addColumnNameToTextBox(observationColumnRowComboBox.SelectedIndex);
            }
            else
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
            }
        }
        /// <summary>
        /// Builds a silver rounded chip around a TextBlock; clicking the chip removes it through
        /// border_MouseLeftButtonDown.
        /// </summary>
        private Border makeBorderTextBlock(string text)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Foreground = Brushes.Black;
            textBlock.Padding = new Thickness(5, 2, 5, 2);

            Border border = new Border()
            {
                Child = textBlock,
                Background = Brushes.Silver,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(3)
            };

            border.MouseLeftButtonDown += border_MouseLeftButtonDown; ;

            return border;
        }
        /// <summary>
        /// Only a Border that holds a TextBlock and sits in a WrapPanel is handled; anything else
        /// is ignored.
        /// </summary>
        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is Border border) || !(border.Child is TextBlock textBlock)
                || !(border.Parent is WrapPanel wrapPanel))
            {
                return;
            }

            // The foreach casts every child to Border, and the scan stops at the first child
            // without a TextBlock. Returning right after Remove keeps the modified collection from
            // being enumerated further.
            foreach (Border tmpBorder in wrapPanel.Children)
            {
                if (!(tmpBorder.Child is TextBlock tmpTextBlock))
                {
                    return;
                }
                if (tmpBorder == border && tmpTextBlock.Text.Equals(textBlock.Text))
                {
                    wrapPanel.Children.Remove(tmpBorder);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns early on no selection or while subgroupStackPanel is still null. Mode 0 shows
        /// the subgroup panel and allows one list selection. Mode 1 hides that panel, keeping its
        /// layout space, and allows extended multi-selection.
        /// </summary>
        private void observationColumnRowComboBox_SelectionChangedEvent()
        {
            int idx = observationColumnRowComboBox.SelectedIndex;
            if (idx == -1 || subgroupStackPanel == null)
            {
                return;
            }

            switch (idx)
            {
                case 0:
                    subgroupStackPanel.Visibility = Visibility.Visible;
                    itemListBox.SelectionMode = SelectionMode.Single;
                    break;
                case 1: //열/행
                    subgroupStackPanel.Visibility = Visibility.Hidden;
                    itemListBox.SelectionMode = SelectionMode.Extended;
                    break;
                default:
                    break;
            }

            // Chips from the previous mode are collapsed so that they neither show nor get saved
            // under the new mode.
            collapseAllWrapPanelItem();
        }
        private void observationColumnRowComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            observationColumnRowComboBox_SelectionChangedEvent();
        }
        /// <summary>
        /// Collapses chips instead of removing them; visibility checks elsewhere are what exclude
        /// them.
        /// </summary>
        private void collapseAllWrapPanelItem()
        {
            foreach (var it in MainWindow.FindVisualChildren<Border>(listItemWrapPanel))
            {
                it.Visibility = Visibility.Collapsed;
            }
        }
        private void subgroupSizeTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }
        /// <summary>
        /// Shows or clears the alert depending on checkColumnValidation of the text box content.
        /// </summary>
        private void subgroupSizeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                log.Error("Textbox 객체를 취득 할 수 없습니다.");
                return;
            }
            if (!checkColumnValidation(textBox.Text))
            {
                alertTextBlockState(true, "Subgroup sizes 값이 올바르지 않습니다.");
            }
            else
            {
                alertTextBlockState(false, "");
            }
        }

        private bool checkColumnValidation(string str)
        {
            return true;
        }

        private void resetSubgroupTextBox()
        {
            subgroupSizeTextBox.BorderBrush = origTextBoxInfo.borderBrush;
            subgroupSizeTextBox.BorderThickness = origTextBoxInfo.thickness;
        }
        private void subgroupSizeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (!(sender is TextBox textBox))
                {
                    log.Error("sender 객체를 취득 할 수 없습니다.");
                    return;
                }

                // Raising LostFocusEvent on the box runs its LostFocus handlers, so Enter gives
                // the same check as leaving the field without moving focus.
                textBox.RaiseEvent(new RoutedEventArgs(LostFocusEvent));
            }
        }
        /// <summary>
        /// Saves three settings as strings: the combo box index (-1 when nothing is selected), the
        /// raw subgroup size text and the chip texts.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // 설정 저장 : 1. comboBox 선택, 2. subgroup size, 3. 컬럼 데이터
            configElement.InputTypeIndex.Value = observationColumnRowComboBox.SelectedIndex.ToString();
            configElement.SubGroupSize.Value = subgroupSizeTextBox.Text;
            saveColumnDatas();
        }

        /// <summary>
        /// Joins the text of every visible chip with "|"; for example, visible chips "C1" and
        /// "Temp" give "C1|Temp", and no visible chips give an empty string. The separator is added
        /// only once the builder holds text. The capacity of 100 is just a starting size.
        /// </summary>
        private void saveColumnDatas()
        {
            StringBuilder sb = new StringBuilder(string.Empty, 100);
            foreach (var item in listItemWrapPanel.Children)
            {
                if (item is Border border)
                {
                    if (border.Visibility == Visibility.Visible)
                    {
                        if (border.Child is TextBlock textBlock)
                        {
                            if (!sb.ToString().Equals(string.Empty))
                            {
                                sb.Append("|");
                            }
                            sb.Append(textBlock.Text);
                        }
                    }
                }
            }

            configElement.ColumnDatas.Value = sb.ToString();
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            addColumnNameToTextBox(observationColumnRowComboBox.SelectedIndex);
        }
        /// <summary>
        /// Clicking the wrap panel makes it the drop target and empties the queue, so later picks
        /// become chips instead of text box entries.
        /// </summary>
        private void listItemWrapPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            targetControl = "listItemWrapPanel";
            targetTextBox.Clear();
        }

        /// <summary>
        /// Queues the subgroup size box as the target only for the four X-bar style chart types.
        /// Each click enqueues it again.
        /// </summary>
        private void subgroupSizeTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            switch (type)
            {
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                case ControlChartType.Xrm:
                case ControlChartType.Xbar:
                    targetControl = "subgroupSizeTextBox";
                    targetTextBox.Enqueue(subgroupSizeTextBox);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// For the same chart types, the head text box is highlighted while the pointer is over any
        /// list entry and restored otherwise. Every entry in itemListBox.Items is cast to
        /// ListBoxItem, so the list must hold ListBoxItem objects.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            switch (type)
            {
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                case ControlChartType.Xrm:
                case ControlChartType.Xbar:
                    bool isMouseOverObservationList = false;
                    foreach (var item in itemListBox.Items)
                    {
                        ListBoxItem listBoxItem = (ListBoxItem)item;
                        if (listBoxItem.IsMouseOver)
                        {
                            isMouseOverObservationList = true;
                            break;
                        }
                    }

                    // An empty queue, as after clicking the wrap panel, means there is no text box
                    // to highlight.
                    if (targetTextBox.Count != 0)
                    {
                        TextBox tBox = targetTextBox.Peek();
                        if (isMouseOverObservationList)
                        {
                            tBox.Background = (Brush)ResourceManager.TargetTextBoxBackGroundBrush;
                        }
                        else
                        {
                            tBox.Background = origTextBoxInfo.backgroundBrush;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
