/*
 * Opens a window that shows a result report in a CefSharp browser. The constructor sizes the
 * window from WindowsSizeType before InitializeComponent and keeps the control info. The Loaded
 * handler then sets the browser address. The Closing handler clears MsaManager when IsMetroWindow
 * is set.
 */
using CefSharp;
using NLog;
using QI4A.Models;
using System.ComponentModel;
using System.Windows;

namespace QI4A
{
    /// <summary>
    /// ResultReportWebBrowser.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ResultReportWebBrowser : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, so every open instance reads the info passed to the most recently constructed
        /// window.
        /// </summary>
        private static WebBrowserControlInfo _browserControlInfo;

        public ResultReportWebBrowser(WebBrowserControlInfo browserControlInfo)
        {
            _browserControlInfo = browserControlInfo;

            switch (browserControlInfo.WindowsSizeType)
            {
             case WindowsSizeType.Normal:
                    Width = 1000;
                    Height = 600;
                    break;
             case WindowsSizeType.Large:
                    Width = 1300;
                    Height = 800;
                    break;
             default:
                    // Any other size type is only logged, and this constructor then sets no Width
                    // or Height.
                    log.Error("WindowsSizeType is invaid : {0}", browserControlInfo.WindowsSizeType);
                    break;
            }
            InitializeComponent();
        }

        private void MetroWindow_Closing(object sender, CancelEventArgs e)
        {
            if (_browserControlInfo.IsMetroWindow)
            {
                MsaManager.clear();
            }
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e) // 창이 최초 Open
        {
            if (_browserControlInfo.IsAbsolutePath)
            {
                WebBrowser.Address = _browserControlInfo.Url;
            }
            else
            {
                // Relative URLs are resolved through HTMLManager.MakeTargetReportPath, while
                // absolute ones are used as given.
                WebBrowser.Address = HTMLManager.MakeTargetReportPath(_browserControlInfo.Url);
            }

            log.Debug("CefSharp Call Address : {0}", WebBrowser.Address);
        }
    }
}
