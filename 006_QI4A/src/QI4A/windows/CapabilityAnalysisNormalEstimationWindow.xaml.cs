/*
 * Shows a modal dialog for choosing how standard deviation is estimated in a normal capability
 * analysis, and writes the choices back into the options object it shares with the calling window.
 * The constructor takes that options object from the caller and fills the radio buttons, text box
 * and check boxes from its coded values. OK converts the controls back into the same codes and
 * string flags before closing. Cancel and the close button exit without writing anything, so the
 * shared options keep their earlier values.
 */
using System;
using System.Linq;
using NLog;
using System.Text;

using CommonQILibrary.Models;
using System.Windows;


namespace QI4A
{
    /// <summary>
    /// Interaction logic for CapabilityAnalysisNormalEstimationWindow.xaml
    /// </summary>
    public partial class CapabilityAnalysisNormalEstimationWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        private CapabilityAnalysisNormalWindow callerWindow { get; set; }
        private NormalOptions configOptionsElement { get; set; }
        /// <summary>
        /// Single() is evaluated when the window is constructed and throws if no MainWindow is open
        /// or if more than one is.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        public CapabilityAnalysisNormalEstimationWindow(Window caller)
        {
            InitializeComponent();

            Owner = caller;
            // If the caller is not a CapabilityAnalysisNormalWindow, the `as` cast yields null and
            // the next line throws a NullReferenceException.
            callerWindow = caller as CapabilityAnalysisNormalWindow;
            // The options object is read from the caller rather than from global configuration, so
            // okButton_Click writes its values into that object.
            configOptionsElement = callerWindow.configOptionsElement;

            // Localized captions are set before the option values are loaded; the two steps touch
            // different control properties.
            InitLangugeResource();
            initOptionValues();

        }

        #region function

        private void InitLangugeResource()
        {
            methodsOfEstimatingTextBlock.Text = ResourceManager.resources.GetString("textBlockMethodsOfEstimating");
            pooledRadioButton.Content = ResourceManager.resources.GetString("radioButtonPooled");
            useUnbiasingConstantsCheckBox.Content = ResourceManager.resources.GetString("checkBoxUseUnbiasingConstants");
            useUnbiasingConstantsToCalculateCheckBox.Content = ResourceManager.resources.GetString("checkBoxUseUnbiasingConstantsToCalculate");

            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// Initialize Option Values by ConfigOptionsElement.
        /// </summary>
        private bool initOptionValues()
        {
            try
            {
                // Codes 3, 2 and 1 select pooled, R-bar and S-bar. Any other code, including the 0
                // that okButton_Click stores when nothing is checked, sets none of the three
                // buttons.
                switch (configOptionsElement.OverOneStandardDeviationMode.Value)
                {
                    case 3:
                        pooledRadioButton.IsChecked = true;
                        break;
                    case 2:
                        rBarRadioButton.IsChecked = true;
                        break;
                    case 1:
                        sBarRadioButton.IsChecked = true;
                        break;
                }

                // This group uses codes 4 to 6, so the two modes never share a numeric value.
                switch (configOptionsElement.EqualToOneStandardDeviationMode.Value)
                {
                    case 4:
                        averageMovingRangeRadioButton.IsChecked = true;
                        break;
                    case 5:
                        medianMovingRangeRadioButton.IsChecked = true;
                        break;
                    case 6:
                        squareRootOfMSSDRadioButton.IsChecked = true;
                        break;
                }

                useMovingRangeOfLengthTextBox.Text = configOptionsElement.UseMovingRangeOfLength.Value;

                // Convert.ToBoolean on a string accepts "True" or "False" in any case. Any other
                // non-null text throws, and the catch below ends the load early while keeping the
                // controls already set.
                if (Convert.ToBoolean(configOptionsElement.UbcForWithin.Value))
                {
                    useUnbiasingConstantsCheckBox.IsChecked = true;
                }
                if (Convert.ToBoolean(configOptionsElement.UbcForOverall.Value))
                {
                    useUnbiasingConstantsToCalculateCheckBox.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged. The false result tells the caller that some controls
                // may still hold their XAML defaults.
                log.Error(ex);
                return false;
            }
            return true;
        }

        #endregion

        #region event

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Stays 0 when no button in the group is checked, and initOptionValues leaves every
            // button unchecked for that code.
            var overOneStandardDeviationMode = 0;
            if (pooledRadioButton.IsChecked == true)
            {
                overOneStandardDeviationMode = 3;
            }
            else if (rBarRadioButton.IsChecked == true)
            {
                overOneStandardDeviationMode = 2;

            }
            else if (sBarRadioButton.IsChecked == true)
            {
                overOneStandardDeviationMode = 1;

            }
            var equalToOneStandardDeviationMode = 0;
            if (averageMovingRangeRadioButton.IsChecked == true)
            {
                equalToOneStandardDeviationMode = 4;

            }
            else if (medianMovingRangeRadioButton.IsChecked == true)
            {
                equalToOneStandardDeviationMode = 5;

            }
            else if (squareRootOfMSSDRadioButton.IsChecked == true)
            {
                equalToOneStandardDeviationMode = 6;

            }

            // IsChecked is a nullable bool, and Convert.ToBoolean turns a null (indeterminate)
            // value into false.
            bool ubcForWithin = Convert.ToBoolean(useUnbiasingConstantsCheckBox.IsChecked);
            bool ubcForOverall = Convert.ToBoolean(useUnbiasingConstantsToCalculateCheckBox.IsChecked);

            configOptionsElement.OverOneStandardDeviationMode.Value = overOneStandardDeviationMode;
            configOptionsElement.EqualToOneStandardDeviationMode.Value = equalToOneStandardDeviationMode;
            // The moving-range length is stored exactly as typed, with no numeric check at this
            // point.
            configOptionsElement.UseMovingRangeOfLength.Value = useMovingRangeOfLengthTextBox.Text;
            // bool.ToString gives "True" or "False", which initOptionValues parses back the next
            // time the dialog opens.
            configOptionsElement.UbcForWithin.Value = ubcForWithin.ToString();
            configOptionsElement.UbcForOverall.Value = ubcForOverall.ToString();
            Close();
        }

        /// <summary>
        /// Closes without touching configOptionsElement, so every change made in the dialog is
        /// discarded.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only the left button starts a drag, because DragMove requires the left mouse button
            // to be pressed.
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                DragMove();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion
    }
}
