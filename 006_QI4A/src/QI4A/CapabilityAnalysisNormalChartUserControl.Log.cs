/*
 * Gives the partial chart user control one static NLog logger, named after the class and shared by
 * every instance.
 */
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using OxyPlot;
using QIApiServer.WebClient;
using QIEngineWrapper.Models;
using System.Windows.Controls;


namespace QI4A
{
    /// <summary>
    /// Interaction logic for CapabilityAnalysisNormalChartUserControl.xaml
    /// </summary>
    public partial class CapabilityAnalysisNormalChartUserControl : UserControl
    {
        /// <summary>
        /// GetCurrentClassLogger takes its name from the declaring class, so log rules can filter
        /// by it.
        /// </summary>
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
    }
}
