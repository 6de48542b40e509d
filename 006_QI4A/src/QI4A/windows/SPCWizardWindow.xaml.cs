/*
 * Hosts the SPC wizard. It sets the window chrome, shows the data-type page in its frame, hands
 * itself to SpcManager.init, and calls SpcManager.clear when closing, so the shared wizard state
 * lasts only while this window is open.
 */
using NLog;

namespace QI4A
{
    /// <summary>
    /// Interaction logic for SPCWizardWindow.xaml
    /// </summary>
    public partial class SPCWizardWindow : MahApps.Metro.Controls.MetroWindow
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// async void: the dialog is awaited here, but a caller cannot wait for it to close or
        /// catch its errors.
        /// </summary>
        public async void showMessageAsync(string title, string message)
        {
            await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, title, message);
        }

        public SPCWizardWindow()
        {
            InitializeComponent();

            initUIElement();

            // SpcManager is set up only after the frame already holds the first page.
            SpcManager.init(this);
        }

        private void initUIElement()
        {
            Title = "SPC 마법사";

            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            SaveWindowPosition = true;
            ShowMinButton = false;
            ShowMaxRestoreButton = false;
            ResizeMode = System.Windows.ResizeMode.CanResize;

            partFrame.Navigate(new SpcInputDataTypePage());
        }

        private void MetroWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SpcManager.clear();
        }
    }
}
