/*
 * Options dialog for a Gage R&R study that opens over a caller window. The constructor first reads
 * the study type and the options object from the caller when it is a GageRnRStudyWindow. It then
 * sets the title text and ANOVA grid visibility for that type, disables most option controls, and
 * fills the study variation and title boxes from the options. OK checks the study variation text
 * and writes both boxes back into that options object. Cancel and the X button close the dialog
 * without writing anything.
 */
using CommonQILibrary.Models;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace QI4A
{
    public partial class GageRnRStudyOptionWindow : Window
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Stays null when the caller is not a GageRnRStudyWindow; type and configOptionsElement
        /// then keep their defaults.
        /// </summary>
        private GageRnRStudyWindow callerWindow { get; set; }
        public GageRnRStudyOption configOptionsElement { get; set; }
        private GageStudyType type { get; set; }

        #region Private  멤버
        /// <summary>
        /// Single() throws if there is not exactly one MainWindow open when this dialog is
        /// constructed.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        string enumStudyVariation = string.Empty;
        string enumTitle = string.Empty;
        #endregion
        public GageRnRStudyOptionWindow(Window caller)
        {
            InitializeComponent();

            // Must run before initUIElement and initConfigValues, because both read type and
            // configOptionsElement set here.
            initValues(caller);
            initUIElement();

            // A failure is only logged and the dialog still shows, with the boxes left as they are
            // in the XAML.
            if (!initConfigValues())
            {
                log.Debug($"옵션값 초기화에 실패했습니다.");
            }

            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
            }));
        }

        private void initValues(Window caller)
        {
            Owner = caller;
            callerWindow = caller as GageRnRStudyWindow;
            if (callerWindow == null)
            {
                return;
            }

            type = callerWindow.type;
            configOptionsElement = callerWindow.configOptionsElement;
        }

        private void initUIElement()
        {
            // Only nonDestructiveANOVA keeps the ANOVA grid visible. A type not listed here keeps
            // the title text from the XAML.
            switch (type)
            {
                case GageStudyType.nonDestructiveANOVA:
                    titleTextBlock.Text = "측정시스템 재현성 및 반복성 (비파괴 분산분석)";
                    break;
                case GageStudyType.nonDestructiveXbarAndR:
                    titleTextBlock.Text = "측정시스템 재현성 및 반복성 (비파괴 평균 범위법)";
                    anovaContentsGrid.Visibility = Visibility.Hidden;
                    break;
                case GageStudyType.destructiveANOVA:
                    titleTextBlock.Text = "측정시스템 재현성 및 반복성 (파괴 분산분석)";
                    anovaContentsGrid.Visibility = Visibility.Hidden; // 파괴 분산분석에서는 anova table 항목을 넣지 않는다.
                    break;
            }
            // These controls are disabled for every study type, so only the study variation and
            // title boxes can be edited.
            twotBoxSpectRadioButton.IsEnabled = false;
            lowerSpecTextBox.IsEnabled = false;
            upperSpecTextBox.IsEnabled = false;
            oneBoxSpectRadioButton.IsEnabled = false;
            upperAndLowerSpecTextBox.IsEnabled = false;
            historicalStandardDeviationTextBox.IsEnabled = false;
            alphaInteractionTermTextBox.IsEnabled = false;
            displayProbabilitiesCheckBox.IsEnabled = false;
            doNotDisplayContributionCheckBox.IsEnabled = false;
            doNotDisplayStudyVariationCheckBox.IsEnabled = false;
            drawGraphsCheckBox.IsEnabled = false;

            // Only the study variation box gets this handler, matching the single box that
            // inputValidation checks.
            studyVariationTextBox.PreviewTextInput += TextBox_PreviewTextInput;
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textbox = sender as TextBox;
            if (textbox == null)
            {
                return;
            }

            // On each typed character, the box's border is reset to the brush and thickness stored
            // in the caller window.
            TextboxTool.resetTextBox(textbox, callerWindow.inpuTextBoxOrigBorderBrush, callerWindow.inpuTextBoxOrigBorderThickness);
        }

        private bool initConfigValues()
        {
            try
            {
                // If configOptionsElement or either of these members is null, the exception is
                // caught below and false is returned.
                studyVariationTextBox.Text = configOptionsElement.StudyVariation.Value;
                titleTextBox.Text = configOptionsElement.Title.Value;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }
            return true;
        }

        #region Window Event
        private void Window_Closing(object sender, CancelEventArgs e)
        {

        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
        #endregion

        #region XButton & CancelButton
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region OkButton
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // On failed validation nothing is saved and the dialog stays open, so the user can
            // correct the entry.
            if (!inputValidation())
            {
                return;
            }

            configOptionsElement.StudyVariation.Value = studyVariationTextBox.Text;
            // The title is written back as typed, without any check.
            configOptionsElement.Title.Value= titleTextBox.Text;
            Close();
        }

        private bool inputValidation()
        {
            // The result from TextboxTool alone decides whether OK saves and closes.
            return TextboxTool.checkDoubleAndAddTooltip(studyVariationTextBox);
        }
        #endregion OkButton
    }
}
