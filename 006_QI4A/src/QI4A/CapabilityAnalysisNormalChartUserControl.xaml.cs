/*
 * Builds a WPF capability-analysis chart control from one parameter object. The constructor binds
 * the control to itself, records the analysis type and empties its point lists. It then
 * initializes the OxyPlot view and passes the parameter's caller type, results, data list and
 * normality result to a fixed sequence of setup calls.
 */
using OxyPlot;
using OxyPlot.Wpf;
using QIEngineWrapper.Models;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QI4A
{
    public partial class CapabilityAnalysisNormalChartUserControl : UserControl
    {
        private string characteristicItem;

        public System.Collections.Generic.IList<QdaDataPoint> dataLinearBarPoints { get; set; } = new System.Collections.Generic.List<QdaDataPoint>();
        private dynamic configElement { get; set; }
        private dynamic configOptionsElement { get; set; }

        public System.Collections.Generic.IList<DataPoint> lslLinePoints { get; set; } = new System.Collections.Generic.List<DataPoint>();
        public int ppmFactor = 0;

        /// <summary>
        /// Resolved during construction, before the constructor body runs; Single throws if no
        /// MainWindow or more than one is open.
        /// </summary>
        private MainWindow mainWindow = System.Windows.Application.Current.Windows.OfType<MainWindow>().Single();

        public System.Collections.Generic.IList<DataPoint> overallLinePoints { get; set; } = new System.Collections.Generic.List<DataPoint>();
        public CapabilityAnalysisType type;
        public string title;
        public System.Collections.Generic.IList<DataPoint> uslLinePoints { get; set; } = new System.Collections.Generic.List<DataPoint>();
        public System.Collections.Generic.IList<DataPoint> withinLinePoints { get; set; } = new System.Collections.Generic.List<DataPoint>();

        public CapabilityAnalysisNormalChartUserControl(CapabilityAnalysisParams capabilityAnalysisParams)
        {
            InitializeComponent();
            // XAML bindings resolve against this control, so its public point-list properties are
            // what they read.
            DataContext = this;
            type = capabilityAnalysisParams.Type;
            resetContainer();
            // The plot is initialized before any of the setup calls that use the analysis
            // parameters.
            ChartManager.initPlot(processCapabilityNormalPlot, true);
            setConfigElementAndCharacteristicItem(capabilityAnalysisParams.CallerType);
            setPlotDesign(capabilityAnalysisParams.Results, capabilityAnalysisParams.DataList, capabilityAnalysisParams.CallerType);
            setPpmPNum(capabilityAnalysisParams.Results);
            setTextBlockValues(capabilityAnalysisParams.Results, capabilityAnalysisParams.NormalTestResult);
            setUIelement(capabilityAnalysisParams.CallerType);
        }

        /// <summary>
        /// Empties each list in place rather than replacing it, so any holder of these list
        /// instances still sees the same objects.
        /// </summary>
        private void resetContainer()
        {
            lslLinePoints.Clear();
            uslLinePoints.Clear();
            dataLinearBarPoints.Clear();
            withinLinePoints.Clear();
            overallLinePoints.Clear();
        }
    }
}
