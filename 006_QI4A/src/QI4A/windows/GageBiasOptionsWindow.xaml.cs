/*
 * Edits two gage-bias options, the confidence level and the repeatability estimation mode, on the
 * configuration element that the calling GageBiasWindow exposes. The constructor takes that
 * element from the owner, labels the controls from resources and then loads the stored values. The
 * mode lives in a field that the loader and the two radio-button handlers set. OK copies the text
 * box and that field back into the element before closing. Cancel and the X button close without
 * writing anything.
 */
using NLog;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace QI4A
{
    public partial class GageBiasOptionsWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        private GageBiasWindow callerWindow { get; set; }
        /// <summary>
        /// Mode code carried from the radio buttons to OK: 1 for the standard-deviation button, 2
        /// for the range button. It reaches the config only in okButton_Click.
        /// </summary>
        private int estimatingRepeatabilityMode;
        public CommonQILibrary.Models.GageBias configOptionsElement { get; set; }

        public GageBiasOptionsWindow(Window caller)
        {
            InitializeComponent();
            this.Owner = caller;
            // The caller must be a GageBiasWindow; for any other window the cast gives null and
            // the next statement throws NullReferenceException.
            this.callerWindow = caller as GageBiasWindow;

            // Both OK's writes go to this element taken from the caller, and the caller reads
            // ConfidenceLevel and EstimatingRepeatabilityMode from it when it builds its engine
            // request.
            configOptionsElement = this.callerWindow.configOptionsElement;

            InitLangugeResource();
            this.initOptionValues();
        }

        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("textBlockTitle");
            confLevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            estimatingRepeatabilityModeTextBlock.Text = ResourceManager.resources.GetString("textBlockEstimatingRepeatabilityMode");
            stdevRadioButton.Content = ResourceManager.resources.GetString("textBlockEstimateRepeatabilityStdev");
            rangeRadioButton.Content = ResourceManager.resources.GetString("textBlockEstimateRepeatabilityRange");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private bool initOptionValues()
        {
            try
            {
                confiLevelTextBox.Text = this.configOptionsElement.ConfidenceLevel.Value;
                // Convert.ToInt32 turns a null string into 0 and throws FormatException on
                // non-numeric text; the catch below logs that and returns false.
                estimatingRepeatabilityMode = Convert.ToInt32(this.configOptionsElement.EstimatingRepeatabilityMode.Value);
                switch (estimatingRepeatabilityMode)
                {
                    case 1:
                        // Setting IsChecked raises the Checked handler, which stores the same code
                        // in the field again.
                        stdevRadioButton.IsChecked = true;
                        break;
                    case 2:
                        rangeRadioButton.IsChecked = true;
                        break;
                    // Any other stored code leaves both buttons unchecked, and the field keeps the
                    // parsed value, so OK writes it back unchanged.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }

            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.configOptionsElement.ConfidenceLevel.Value = confiLevelTextBox.Text;
            this.configOptionsElement.EstimatingRepeatabilityMode.Value = estimatingRepeatabilityMode.ToString();
            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so other
            // buttons are filtered out first.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void stdevRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            estimatingRepeatabilityMode = 1;
        }

        private void rangeRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            estimatingRepeatabilityMode = 2;
        }

        private void confiLevelTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops the typed characters, so only input that
            // TextboxTool.isDoubleText accepts reaches the confidence-level box.
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }
    }
}
