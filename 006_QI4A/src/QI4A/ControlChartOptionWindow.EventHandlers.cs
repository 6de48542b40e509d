/*
 * Handles the option window's UI events: closing, dragging, keyboard shortcuts, input filtering
 * and switching the test-selection mode. testSelectionComboBox_SelectionChanged drives the main
 * state changes by calling SetEnableCheckBoxAll and SetVisibleTestControlAll together with
 * allTestRectangle and setCheckImage, so the eight option checkboxes, their grids and kTextBlock
 * change together. Each kIndex text box filters typed characters through TextboxTool before they
 * reach the box. The cancel button, the close button and Ctrl+W all simply call Close, and the
 * default button delegates to optionValueInit.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using CommonLibrary;
using System.Linq.Expressions;
using System.Windows.Controls.Primitives;
using NLog;

namespace QI4A
{
    public partial class ControlChartOptionWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }


        private void testSelectionComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler returns without changes while optionIndex01CheckBox is still null, so a
            // selection event raised before the named controls are assigned does not reach the
            // helpers below.
            if (optionIndex01CheckBox == null) return;

            switch (testSelectionComboBox.SelectedIndex)
            {
                // Index 0 shows every option grid but disables the checkboxes, shows
                // allTestRectangle and makes the check images visible.
                case 0:
                    SetEnableCheckBoxAll(false);
                    SetVisibleTestControlAll(Visibility.Visible);
                    allTestRectangle.Visibility = Visibility.Visible;
                    setCheckImage(Visibility.Visible);
                    break;
                // Index 1 shows the same grids but enables the checkboxes so options can be picked
                // one by one, and hides allTestRectangle and the check images.
                case 1:
                    SetEnableCheckBoxAll(true);
                    SetVisibleTestControlAll(Visibility.Visible);
                    allTestRectangle.Visibility = Visibility.Hidden;
                    setCheckImage(Visibility.Collapsed);
                    break;

                // Index 2 collapses the grids and kTextBlock but leaves the checkboxes' IsEnabled
                // as the previous index set it.
                case 2:
                    SetVisibleTestControlAll(Visibility.Collapsed);
                    allTestRectangle.Visibility = Visibility.Hidden;
                    setCheckImage(Visibility.Collapsed);
                    break;

                // Any other index, such as -1 when nothing is selected, is only logged and leaves
                // the controls unchanged.
                default:
                    log.Error("비 정상적인 인덱스입니다.");
                    break;
            }
        }

        private void SetEnableCheckBoxAll(bool isEnabled)
        {
            optionIndex01CheckBox.IsEnabled = isEnabled;
            optionIndex02CheckBox.IsEnabled = isEnabled;
            optionIndex03CheckBox.IsEnabled = isEnabled;
            optionIndex04CheckBox.IsEnabled = isEnabled;
            optionIndex05CheckBox.IsEnabled = isEnabled;
            optionIndex06CheckBox.IsEnabled = isEnabled;
            optionIndex07CheckBox.IsEnabled = isEnabled;
            optionIndex08CheckBox.IsEnabled = isEnabled;
        }



        /// <summary>
        /// Collapsed, unlike Hidden, also frees the grids' layout space; kTextBlock follows the
        /// same visibility as the grids.
        /// </summary>
        private void SetVisibleTestControlAll(Visibility visibility)
        {
            optionGrid01.Visibility = visibility;
            optionGrid02.Visibility = visibility;
            optionGrid03.Visibility = visibility;
            optionGrid04.Visibility = visibility;
            optionGrid05.Visibility = visibility;
            optionGrid06.Visibility = visibility;
            optionGrid07.Visibility = visibility;
            optionGrid08.Visibility = visibility;
            kTextBlock.Visibility = visibility;
        }


        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Setting Handled to true drops the typed text. This first box accepts text that
        /// TextboxTool.isDoubleText allows, while boxes 02 to 08 use isIntegerText.
        /// </summary>
        private void kIndex01TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }

        private void kIndex02TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        private void kIndex03TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        private void kIndex04TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        private void kIndex05TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        private void kIndex06TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        private void kIndex07TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        private void kIndex08TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isIntegerText(e.Text);
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is pressed, so other buttons are
            // ignored.
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                DragMove();
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.W)
            {
                // Ctrl+W closes the window; W without either Ctrl key, or Ctrl with any other key,
                // does nothing.
                if (System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    Close();
                }
            }
        }

        private void defaultButton_Click(object sender, RoutedEventArgs e)
        {
            optionValueInit();
        }
    }
}
