/*
 * Lets the user edit the title and characteristic item of the calling GraphSummaryWindow's
 * options. The constructor takes the caller's configOptionsElement, sets the translated labels and
 * copies the two values into the text boxes. OK writes the boxes back into that object and closes.
 * Cancel, the X button and any other close leave it untouched, since only okButton_Click writes.
 */
using System;
using System.Windows;
using System.Windows.Input;

using NLog;

using CommonQILibrary.Models;

namespace QI4A
{
    /// <summary>
    /// GraphSummaryOptionsWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GraphSummaryOptionsWindow : Window
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 그래프 요약 옵션 (호출 윈도우의 옵션)
        /// </summary>
        public GraphSummary configOptionsElement { get; set; } = null;

        public GraphSummaryOptionsWindow(GraphSummaryWindow caller)
        {
            InitializeComponent();
            // As an owned window this dialog stays above the caller window.
            Owner = caller;
            configOptionsElement = caller.configOptionsElement;

            InitLangugeResource();
            initOptionValues();
        }

        /// <summary>
        /// The constructor ignores the returned flag; a missing config entry is only logged and the
        /// boxes keep whatever the XAML gave them.
        /// </summary>
        private bool initOptionValues()
        {
            try
            {
                titleTextBox.Text = configOptionsElement.TitleText.Value;
                characteristicItemTextBox.Text = configOptionsElement.CharacteristicItem.Value;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }

            return true;
        }

        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("textBlockTitle");
            characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");

            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Values are stored as typed, with no trimming or check.
            configOptionsElement.TitleText.Value = titleTextBox.Text;
            configOptionsElement.CharacteristicItem.Value = characteristicItemTextBox.Text;

            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
