/*
 * Startup window that logs the version and environment, then runs the update check before anything
 * else is set up. Only when no update is starting does it bind the recent-project list and create
 * a hidden MainWindow. Opening a file, starting a new project or clicking a recent entry each
 * hands the project to that MainWindow, brings it to the foreground and hides this window. Closing
 * this window closes every other open application window.
 */
using System;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using NLog;
using QI4A.Updater;
using MainWindow = QI4A.MainWindow;


namespace QI4A
{
    /// <summary>
    /// ProjectManagementWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ProjectManagementWindow
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        public MainWindow MainWindow { get; set; }
        public Updater.MainWindow updateWin { get; set; }

        private static string ApplicationVersion
        {
            get
            {
                var applicationVersion = Assembly.GetExecutingAssembly().GetName().Version;
                return $"{applicationVersion.Major}.{applicationVersion.Minor}.{applicationVersion.Build}.{applicationVersion.Revision}";
            }
        }

        public ProjectManagementWindow()
        {
            // Runs before InitializeComponent, so the startup information is logged before any UI
            // is built.
            PrintLogApplicationVersion();
            InitializeComponent();
            InitUIElements();

            // When the updater has started, the list is left unbound and MainWindow stays null.
            // The click handlers below use MainWindow, so they depend on this branch having run.
            if (UpdaterLoad())
            {
                ListViewProjectInfo.ItemsSource = RecentlyProjectManager.RecentlyProjectInfoList;

                // Created hidden, with no project and IsForeground false; each open path later
                // loads a project into this same instance and shows it.
                MainWindow = new MainWindow(null) {IsForeground = false};
            }
        }

        private bool UpdaterLoad()
        {
            // The updater window gets the current thread's culture.
            updateWin = new Updater.MainWindow(Thread.CurrentThread.CurrentCulture);
            updateWin.UpdateCheckRun();

            // The result is inverted: true means no update is starting and normal startup may
            // continue.
            return !updateWin.IsStartUpdater;
        }

        public void PrintLogApplicationVersion()
        {
            log.Info($"Application Startup");
            log.Info($"Application version: {ApplicationVersion}");
            var os = Environment.OSVersion;
            var currentCultureInfo = System.Globalization.CultureInfo.InstalledUICulture;
            // Runs a WMI query for the OS caption. FirstOrDefault gives null when the query
            // returns no rows, which the next line logs as "Unknown".
            var windowVersion = (from x in new System.Management.ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem").Get().Cast<ManagementObject>()
                let currentOs = x.GetPropertyValue("Caption")
                select currentOs).FirstOrDefault();
            var stringWindowVersion = windowVersion != null ? windowVersion.ToString() : "Unknown";
            log.Info($"OS Environment: {stringWindowVersion} | {Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE")} | {currentCultureInfo.EnglishName} | {os.Platform} | {os.Version}");
            log.Info($".net version: {Environment.Version}");
            // Reads the commit id from LastCommit.txt in the application base directory and logs
            // the whole file text.
            var gitID = (System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LastCommit.txt")));
            log.Info("Last git commit id : " + gitID);
        }

        private void InitUIElements()
        {
            var cultureEnUs = new System.Globalization.CultureInfo("ko-KR");
        }

        private void BtnProjectOpen_OnClick(object sender, RoutedEventArgs e)
        {
            // Open document 
            OpenFileDialog dlg = new OpenFileDialog {DefaultExt = ".qi4a", Filter = "QI4A|*.qi4a"};
            // ShowDialog returns a nullable bool, so only an explicit true (the user confirmed a
            // file) opens the project.
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                // Open document
                MainWindow.ProjectOpen(dlg.FileName);
                MainWindow.Show();
                MainWindow.IsForeground = true;
                // Hides rather than closes this window, so the closing handler that would close
                // every other window does not run.
                Hide();
            }
        }

        private void BtnProjectNew_OnClick(object sender, RoutedEventArgs e)
        {
            MainWindow.ProjectNew();
            MainWindow.Show();
            MainWindow.IsForeground = true;
            Hide();
        }

        private void ProjectManagementWindow_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Exceptions from closing other windows are logged and not rethrown, so this
                // window still finishes closing.
                CloseAllWindows();
            }
            catch (Exception exception)
            {
                log.Error(exception);
            }
        }

        private void CloseAllWindows()
        {
            log.Info($"CloseAllWindows call");
            foreach (Window window in Application.Current.Windows)
            {
                // Skips this window because it is already in the middle of closing.
                if (!ReferenceEquals(window, this)) window.Close();
            }
        }

        private void ListViewProjectInfo_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var lv = sender as System.Windows.Controls.ListView;
            // Does nothing when the list is empty or nothing is selected, for example when the
            // click lands on blank space.
            if (lv.Items.Count < 1 || lv.SelectedItems.Count < 1) return;
            // The item is dynamic, so the Path member is resolved at run time on whatever type the
            // recent-project list holds.
            dynamic item = lv.SelectedItems[0];
            if (item != null)
            {
                MainWindow.ProjectOpen(item.Path);
                MainWindow.Show();
                MainWindow.IsForeground = true;
                Hide();
            }
        }
    }
}
