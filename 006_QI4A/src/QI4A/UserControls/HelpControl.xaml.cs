/*
 * Opens help for the window hosting this control: it takes a key from that window's
 * HelpDocumentKeyType property if it has one, or else from its type name, and shows the help page
 * in an in-app browser or, for admins, the editor page in Chrome.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using CommonLibrary.Utils;
using QI4A.Models;

namespace QI4A.UserControls
{
    /// <summary>
    /// Interaction logic for HelpControl.xaml
    /// </summary>
    public partial class HelpControl
    {
        private static readonly string propertyName = nameof(HelpDocumentKeyType);
        public HelpControl()
        {
            InitializeComponent();

            // The editor button is shown only when _QI4A_ADMIN_ is set and non-empty, and this is
            // checked once, at construction.
            if (String.IsNullOrEmpty(Environment.GetEnvironmentVariable("_QI4A_ADMIN_")))
            {
                BtnOpenHelpEditor.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Determine help key based on current window or parent window.
        /// </summary>
        private void BtnOpenHelp_OnClick(object sender, RoutedEventArgs e)
        {
            var tempHelpKey = string.Empty;
            var parentWindow = Window.GetWindow(this);
            // A window can choose its key by declaring the property; otherwise every "Window" in
            // the type name becomes "Win", so MainWindow gives MainWin.
            if (parentWindow?.GetType().GetProperty(propertyName) != null)
                tempHelpKey = HTMLManager.MakeHelpDocsPath(ReflectionUtils.GetPropValue<HelpDocumentKeyType>(parentWindow, propertyName).ToString());
            else
            {
                tempHelpKey = HTMLManager.MakeHelpDocsPath(parentWindow?.GetType().Name.Replace("Window", "Win"));
            }
            var switchPageInfo = new WebBrowserControlInfo
            {
                Url = tempHelpKey,
                IsAbsolutePath = true
            };

            new ResultReportWebBrowser(switchPageInfo).Show();
        }

        private void BtnOpenHelpEditor_OnClick(object sender, RoutedEventArgs e)
        {
            var tempHelpKey = string.Empty;
            var parentWindow = Window.GetWindow(this);
            // The key is resolved as in the help handler but mapped to the editor path.
            if (parentWindow?.GetType().GetProperty(propertyName) != null)
                tempHelpKey = HTMLManager.MakeHelpDocsEditorPath(ReflectionUtils.GetPropValue<HelpDocumentKeyType>(parentWindow, propertyName).ToString());
            else
            {
                tempHelpKey = HTMLManager.MakeHelpDocsEditorPath(parentWindow?.GetType().Name.Replace("Window", "Win"));
            }
            // The editor opens in an external Chrome process, not in the in-app browser.
            Process.Start("chrome.exe", tempHelpKey);
        }
    }
}
