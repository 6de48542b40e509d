/*
 * Window that shows a fixed wizard HTML page from the report folder and clears MsaManager state
 * when it closes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using NLog;

namespace QI4A
{
    /// <summary>
    /// MeasurementRepeatWebBrowser.xaml の相互作用ロジック
    /// </summary>
    public partial class MeasurementRepeatWebBrowser : MetroWindow
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, but every constructor assigns the same name, so all instances point at one page.
        /// </summary>
        private static string outputHtmlFileName = string.Empty;
        public MeasurementRepeatWebBrowser()
        {
            InitializeComponent();
            outputHtmlFileName = "msa_wizard.html";
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Joins the file name to HTMLManager.TargetReportPath and navigates only after the
            // window has loaded.
            webBrowser.Navigate(new Uri(Path.Combine(HTMLManager.TargetReportPath, outputHtmlFileName)));
        }

        private void MetroWindow_Closing(object sender, CancelEventArgs e)
        {
            // Clears MsaManager when this window closes.
            MsaManager.clear();
        }
    }
}
