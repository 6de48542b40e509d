/*
 * Window that shows a report HTML file named by its creator, resolving the full location through
 * HTMLManager when the window loads.
 */
using System.ComponentModel;
using System.Windows;
using NLog;

namespace QI4A
{
    /// <summary>
    /// ResultWebBrowser.xaml の相互作用ロジック
    /// </summary>
    public partial class ResultWebBrowser : Window
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        private string outputHtmlFileName = string.Empty;
        public ResultWebBrowser(string _outputHtmlFileName)
        {
            InitializeComponent();
            // Kept only as a name; it is turned into a full path when the window loads.
            outputHtmlFileName = _outputHtmlFileName;
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the browser Address on Loaded rather than in the constructor.
            WebBrowser.Address = HTMLManager.MakeTargetReportPath(outputHtmlFileName);
        }

        private void MetroWindow_Closing(object sender, CancelEventArgs e)
        {
        }
    }
}
