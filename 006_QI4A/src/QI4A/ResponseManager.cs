/*
 * Shows user-facing messages: modal warning boxes, and a status line in MainWindow that resets
 * itself after ten seconds. The shared state and lastTaskID make sure only the most recent status
 * call restores the default text.
 */
using NLog;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace QI4A
{
    public sealed class ResponseManager
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        private static readonly ResponseManager instance = new ResponseManager();

        /// <summary>
        /// Seeded from the current tick count and used only to give each status call its own id.
        /// </summary>
        private static Random random
        {
            get;
        } = new Random(DateTime.Now.Ticks.GetHashCode());
        private static MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        /// <summary>
        /// Tracks the status line: WAITING when idle, START after the first message, and
        /// INTERRUPTED once a newer message replaces one still pending.
        /// </summary>
        private static AsyncState state { get; set; } = AsyncState.WAITING;
        private static int lastTaskID { get; set; } = 0;

        private ResponseManager() { }
        public static ResponseManager instatnce { get { return instance; } }

        public static void init()
        {
        }

        public static void popUpErrorUserMessageBox(string message)
        {
            MessageBox.Show(message, "동작 확인", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// The exception message is appended in parentheses. For example, "Load failed" with "File
        /// not found" shows "Load failed(File not found)", and a null exception gives "()".
        /// </summary>
        public static void popUpErrorUserMessageBox(string message, Exception ex)
        {
            MessageBox.Show(message + $"({ex?.Message})", "동작 확인", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Sets the status text and its colour, then waits ten seconds. Each call takes a fresh id
        /// into lastTaskID, so only the last call still matches after its delay and resets the
        /// text. For example, with a call at 0 s and another at 4 s, the first finds a newer id at
        /// 10 s and does nothing, and the second restores the default at 14 s. The method must be
        /// called on the UI thread, since it sets control properties directly.
        /// </summary>
        public static async void SetStateTextAsync(string str, StateTextType stateType = StateTextType.NORMAL)
        {
            if (log.IsDebugEnabled)
            {
                var trace = new System.Diagnostics.StackTrace(true);
                // Logs the text, the type and frame 1 of the current stack trace, and does so only
                // when debug logging is enabled.
                log.Debug($"{str} | {stateType.ToString()} | Caller : {trace.GetFrame(1).GetFileName()} {trace.GetFrame(1).GetMethod().Name}");
            }
            int taskID = 0;
            switch (state)
            {
                case AsyncState.WAITING:
                    state = AsyncState.START;
                    lastTaskID = random.Next();
                    taskID = lastTaskID;
                    break;
                case AsyncState.START:
                case AsyncState.INTERRUPTED:
                    state = AsyncState.INTERRUPTED;
                    lastTaskID = random.Next();
                    taskID = lastTaskID;
                    break;
            }

            mainWindow.responseTextBlock.Text = str;
            switch (stateType)
            {
                case StateTextType.NORMAL:
                    mainWindow.responseTextBlock.Foreground = Brushes.Aqua;
                    break;
                case StateTextType.ERROR:
                    mainWindow.responseTextBlock.Foreground = Brushes.Yellow;
                    break;
            }

            await Task.Delay(10000);

            if (lastTaskID == taskID)
            {
                // The default text comes from the window's resources, so the key must exist there,
                // otherwise FindResource throws at this point.
                mainWindow.responseTextBlock.Text = mainWindow.FindResource("responseTextBlockDefaultText").ToString();
                mainWindow.responseTextBlock.Foreground = Brushes.White;
                state = AsyncState.WAITING;
            }


        }

        /// <summary>
        /// Builds a 16-point bold text run for use in rich text content.
        /// </summary>
        public static  Run getLargeAndBoldRun(string text)
        {
            return new Run { Text = text, FontSize = 16, FontWeight = FontWeights.Bold };
        }
    }
}
