/*
 * Edits three settings of the configuration element owned by the calling testing window:
 * confidence level, characteristic item and probability estimation method. The constructor takes
 * that element from the caller, then loads localized labels, then fills the controls from it.
 * While the dialog is open, the radio buttons' Checked handlers keep a numeric method code in step
 * with the user's choice. OK writes both text boxes and that code back into the element; Cancel
 * and the close button leave it untouched.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NLog;
using CommonQILibrary.Models;

namespace QI4A
{
    /// <summary>
    /// Interaction logic for ProbabilityDistributionTestingOptionsWindow.xaml
    /// </summary>
    public partial class ProbabilityDistributionTestingOptionsWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        public ProbabilityDistributionTesting configOptionsElement { get; set; }
        /// <summary>
        /// Method code: 1 is median rank, 2 mean rank, 3 Kaplan-Meier; stored in the element as its
        /// decimal string.
        /// </summary>
        private int probabilityEstimatedMethod = 0;
        private ProbabilityDistributionTestingWindow callerWindow { get; set; }

        /// <summary>
        /// The caller must be a ProbabilityDistributionTestingWindow, because its configElement is
        /// read right away.
        /// </summary>
        public ProbabilityDistributionTestingOptionsWindow(Window caller)
        {
            InitializeComponent();
            Owner = caller;
            callerWindow = caller as ProbabilityDistributionTestingWindow;

            configOptionsElement = callerWindow.configElement;
            InitLangugeResource();
            this.initOptionValues();
        }

        private bool initOptionValues()
        {
            try
            {
                this.confiLevelTextBox.Text = (configOptionsElement.ConfidenceLevel.Value);
                this.characteristicItemTextBox.Text = (configOptionsElement.CharacteristicItem.Value);

                // For example, a stored "2" checks the mean rank button, whose Checked handler
                // sets the code to 2 again. An unknown number returns false with no button
                // checked, and the field keeps that number. A non-numeric string throws, is
                // logged, and leaves the field at 0, while the text boxes are already filled.
                probabilityEstimatedMethod = Convert.ToInt32(this.configOptionsElement.ProbabilityEstimatedMethod.Value);
                switch (probabilityEstimatedMethod)
                {
                    case 1:
                        medianRankRadioButton.IsChecked = true;
                        break;
                    case 2:
                        this.meanRankRadioButton.IsChecked = true;
                        break;
                    case 3:
                        kaplanMeierRadioButton.IsChecked = true;
                        break;
                    default:
                        return false;
                }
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
            confLevelTextBlock.Text = ResourceManager.resources.GetString("textBlockConfidenceLevel");
            probabilityEstimatedMethodTextBlock.Text = ResourceManager.resources.GetString("textBlockProbabilityEstimatedMethod");
            characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");

            medianRankRadioButton.Content = ResourceManager.resources.GetString("radioButtonMedianRank");
            meanRankRadioButton.Content = ResourceManager.resources.GetString("radioButtonMeanRank");
            kaplanMeierRadioButton.Content = ResourceManager.resources.GetString("radioButtonKaplanMeier");

            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Text is stored exactly as typed, without parsing or range checks.
            configOptionsElement.ConfidenceLevel.Value = confiLevelTextBox.Text;
            configOptionsElement.CharacteristicItem.Value = characteristicItemTextBox.Text;
            configOptionsElement.ProbabilityEstimatedMethod.Value = probabilityEstimatedMethod.ToString();

            this.Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing without writing discards all edits.
            this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is held down, hence the check.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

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
