/*
 * Lets the user edit the chart's title and its two axis titles, working on the options object held
 * by the box-plot window that opens it. The constructor takes that window's options, sets the
 * localized label and button text, then loads the current titles into the text boxes. OK writes
 * the three boxes back into the shared options and closes. Cancel and the X button close without
 * writing anything. Pressing the left mouse button on the window lets the user drag it.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using NLog;
using OxyPlot;

using CommonQILibrary.Models;

namespace QI4A
{
    /// <summary>
    /// QbtChartOptionsWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class QbtChartOptionsWindow : Window
    {
        private static Logger log = LogManager.GetCurrentClassLogger();
        private dynamic callerWindow { get; set; } = null;

        /// <summary>
        /// QbtChartOptionsWindow 뷰모델
        /// </summary>
        public QbtChartOptions configOptionsElement { get; set; } = null;

        public QbtChartOptionsWindow(Window caller)
        {
            InitializeComponent();
            Owner = caller;
            // The caller must be a QbtBoxPlotWindow. Otherwise callerWindow stays null and reading
            // its options on the next step fails at run time.
            callerWindow = caller as QbtBoxPlotWindow;
            if (null == callerWindow)
            {
                callerWindow = caller as QbtBoxPlotWindow;
            }

            // This window and the caller share one options object, so the values OK assigns are
            // seen by the caller with no copy back.
            configOptionsElement = callerWindow.configOptionsElement;

            InitLangugeResource();
            initOptionValues();
        }

        /// <summary>
        /// Catches and logs any error while reading the option values. The boxes then stay unfilled
        /// instead of the constructor failing.
        /// </summary>
        private bool initOptionValues()
        {
            try
            {
                titleTextBox.Text = configOptionsElement.TitleText.Value;
                horizontalAxisTitleTextBox.Text = configOptionsElement.HorizontalAxisTitleText.Value;
                verticalAxisTitleTextBox.Text = configOptionsElement.VerticalAxisTitleText.Value;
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
            horizontalAxisTitleTextBlock.Text = ResourceManager.resources.GetString("textBlockHorizontalAxisTitle");
            verticalAxisTitleTextBlock.Text = ResourceManager.resources.GetString("textBlockVerticalAxisTitle");

            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Only OK writes back. Edits are lost when the window is closed any other way.
            configOptionsElement.TitleText.Value = titleTextBox.Text;
            configOptionsElement.HorizontalAxisTitleText.Value = horizontalAxisTitleTextBox.Text;
            configOptionsElement.VerticalAxisTitleText.Value = verticalAxisTitleTextBox.Text;

            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, so other buttons are ignored.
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
