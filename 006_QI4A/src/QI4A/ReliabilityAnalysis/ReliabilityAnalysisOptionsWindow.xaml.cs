/*
 * A dialog for editing reliability-analysis options: confidence level, time unit, sample name and
 * a probability-estimation method code. The constructor takes the owner's configElement, fills in
 * localized labels, then loads the current values into the controls. Each radio button's Checked
 * handler stores its method code (1, 2 or 3) in a field. OK copies the text boxes and that code
 * back into configOptionsElement and closes; Cancel and the X button close without writing
 * anything.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CommonQILibrary;
using CommonQILibrary.Models;

namespace QI4A
{
    /// <summary>
    /// RelabilityAnalysisOptionsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ReliabilityAnalysisOptionsWindow : Window
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Taken from the owner's configElement; the OK handler writes the edited values into it.
        /// </summary>
        public CommonQILibrary.Models.ReliabilityAnalysis configOptionsElement { get; set; }

        /// <summary>
        /// Holds the method code of the last checked radio button, and is written back on OK; until
        /// a button is checked it keeps the default 0.
        /// </summary>
        private int probabilityEstimatedMethod;

        private ReliabilityAnalysisWindow callerWindow { get; set; }

        public ReliabilityAnalysisOptionsWindow(Window caller)
        {
            InitializeComponent();

            this.Owner = caller;
            // The caller must be a ReliabilityAnalysisWindow; otherwise the `as` cast yields null
            // and reading configElement on the next line throws.
            callerWindow = (ReliabilityAnalysisWindow)(caller as ReliabilityAnalysisWindow);
            configOptionsElement = callerWindow.configElement;

            InitLangugeResource();
            initOptionValues();
        }

        private bool initOptionValues()
        {
            try
            {
                this.confiLevelTextBox.Text = configOptionsElement.ConfidenceLevel.Value;
                this.timeUnitTextBox.Text = configOptionsElement.TimeUnit.Value;
                this.productNameTextBox.Text = configOptionsElement.SampleName.Value;

                // Setting IsChecked raises that button's Checked handler, so
                // probabilityEstimatedMethod picks up the loaded code here. For a value outside 1
                // to 3, no button is checked, the field stays 0, and OK writes 0 back.
                switch (configOptionsElement.EstimatedMethod.Value)
                {
                    case 1:
                        this.medianRankRadioButton.IsChecked = true;
                        break;
                    case 2:
                        this.meanRankRadioButton.IsChecked = true;
                        break;
                    case 3:
                        this.kaplanMeierRadioButton.IsChecked = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as false; fields assigned before the failure keep
                // their new text.
                log.Error(ex);
                return false;
            }

            return true;
        }

        private void InitLangugeResource()
        {
            confLevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            this.probabilityEstimatedMethodTextBlock.Text = ResourceManager.resources.GetString("textBlockProbabilityEstimatedMethod");
            this.medianRankRadioButton.Content = ResourceManager.resources.GetString("radioButtonMedianRank");
            this.meanRankRadioButton.Content = ResourceManager.resources.GetString("radioButtonMeanRank");
            this.kaplanMeierRadioButton.Content = ResourceManager.resources.GetString("radioButtonKaplanMeier");
            this.timeUnitTextBlock.Text = ResourceManager.resources.GetString("textBlockTimeUnit");
            this.productNameTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");
            this.okButton.Content = ResourceManager.resources.GetString("buttonOk");
            this.cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            configOptionsElement.ConfidenceLevel.Value = this.confiLevelTextBox.Text;
            configOptionsElement.TimeUnit.Value = this.timeUnitTextBox.Text;
            configOptionsElement.SampleName.Value = this.productNameTextBox.Text;
            // Saves the method code tracked by the radio handlers, not a value read from the
            // buttons at this point.
            configOptionsElement.EstimatedMethod.Value = probabilityEstimatedMethod;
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
            // DragMove may only be called while the left mouse button is down, so other buttons
            // are ignored.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The codes 1, 2 and 3 must match the cases used in initOptionValues.
        /// </summary>
        private void medianRankRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            probabilityEstimatedMethod = 1;
        }

        private void meanRankRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            probabilityEstimatedMethod = 2;
        }

        private void kaplanMeierRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            probabilityEstimatedMethod = 3;
        }
    }
}
