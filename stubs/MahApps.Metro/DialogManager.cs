// Stand-in for MahApps.Metro.Controls.Dialogs (DialogManager.ShowMessageAsync and its types).
// No Metro dialog is drawn: the message is shown in a plain System.Windows.MessageBox
// owned by the window, and its answer is mapped to a MessageDialogResult.
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Canceled,
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
    }

    public static class DialogManager
    {
        /// <summary>
        /// Blocks until the box is closed, returns an already finished task and ignores settings,
        /// unlike MahApps, which returns while its dialog stays open.
        /// </summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            MessageBoxButton buttons = style == MessageDialogStyle.AffirmativeAndNegative ? MessageBoxButton.OKCancel : MessageBoxButton.OK;

            MessageBoxResult answer = window != null
                ? MessageBox.Show(window, message, title, buttons)
                : MessageBox.Show(message, title, buttons);

            MessageDialogResult result;
            switch (answer)
            {
                case MessageBoxResult.OK:
                case MessageBoxResult.Yes:
                    result = MessageDialogResult.Affirmative;
                    break;
                case MessageBoxResult.No:
                    result = MessageDialogResult.Negative;
                    break;
                default:
                    result = style == MessageDialogStyle.AffirmativeAndNegative ? MessageDialogResult.Negative : MessageDialogResult.Canceled;
                    break;
            }
            return Task.FromResult(result);
        }
    }
}
