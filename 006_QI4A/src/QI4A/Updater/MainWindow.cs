/*
 * Checks for a newer program version and, if one exists, shows itself as a notice whose closing
 * shuts the application down. UpdateCheckRun downloads the version XML synchronously, reads its
 * version and storage elements, and compares that version with the entry assembly's. Only when the
 * server's version is greater does it set IsStartUpdater and build and show the window content in
 * code. An unreachable server or unparsable XML returns with IsStartUpdater false, so callers
 * check that flag after the call.
 */
using System;
using System.Globalization;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using NLog;
using OBVETRA.UpdateConfig;

namespace QI4A.Updater
{
    /// <summary>
    /// 업데이트 확인: 서버의 version.xml(OBVETRA.Version이 만든 것)의 버전이 프로그램보다 새로우면
    /// IsStartUpdater를 켜고 이 창을 띄워 알립니다. 서버에 닿지 않으면 업데이트는 없는 것으로 봅니다.
    /// </summary>
    public class MainWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        private readonly bool isKorean;

        public bool IsStartUpdater { get; private set; } = false;
        public Version ServerVersion { get; private set; }
        public string UpdateFileUrl { get; private set; }

        /// <summary>
        /// The entry assembly can be null when managed code is started from an unmanaged host, so
        /// this falls back to the assembly holding this class.
        /// </summary>
        public static Version ApplicationVersion => (Assembly.GetEntryAssembly() ?? typeof(MainWindow).Assembly).GetName().Version;

        public MainWindow(CultureInfo cultureInfo)
        {
            // A null culture is treated as Korean; any other language gets the English texts.
            isKorean = cultureInfo == null || cultureInfo.TwoLetterISOLanguageName == "ko";
            Title = "QI4A Update";
            Width = 420;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        public void UpdateCheckRun()
        {
            // Reset first so a repeated call does not keep an earlier true.
            IsStartUpdater = false;

            string versionXml;
            try
            {
                versionXml = download(IpSetting.serverVersionFileUrl);
            }
            catch (Exception ex)
            {
                log.Info("Update server is not reachable: " + ex.GetBaseException().Message);
                return;
            }

            try
            {
                XElement item = XDocument.Parse(versionXml).Root;
                ServerVersion = Version.Parse(item.Element("version").Value.Trim());
                // storage is optional; when it is missing the URL is null and the message shows
                // nothing in its place.
                UpdateFileUrl = item.Element("storage")?.Value.Trim();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return;
            }

            log.Info($"Server version: {ServerVersion}, application version: {ApplicationVersion}");
            if (ServerVersion > ApplicationVersion)
            {
                IsStartUpdater = true;
                showUpdateMessage();
            }
        }

        private static string download(string url)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
            {
                // Task.Run starts the request on a thread-pool thread with no UI synchronization
                // context, and GetResult blocks the caller until the text arrives. A 5-second
                // timeout or an HTTP error is rethrown as the original exception rather than as an
                // AggregateException.
                return Task.Run(() => client.GetStringAsync(url)).GetAwaiter().GetResult();
            }
        }

        private void showUpdateMessage()
        {
            var panel = new StackPanel { Margin = new Thickness(15) };
            panel.Children.Add(new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = isKorean
                    ? $"새 버전 {ServerVersion}이(가) 있습니다. (현재 버전 {ApplicationVersion})\n새 버전을 설치한 뒤 다시 실행하세요.\n{UpdateFileUrl}"
                    : $"A new version {ServerVersion} is available (current version {ApplicationVersion}).\nInstall it and start the program again.\n{UpdateFileUrl}"
            });
            var okButton = new Button { Content = isKorean ? "확인" : "OK", Width = 90, Margin = new Thickness(0, 15, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            okButton.Click += (s, e) => Close();
            panel.Children.Add(okButton);
            Content = panel;

            // 업데이트가 있으면 프로그램은 시작하지 않습니다.
            Closed += (s, e) => Application.Current?.Shutdown();
            // Show is not modal: UpdateCheckRun returns with IsStartUpdater true while this window
            // is still open.
            Show();
        }
    }
}
