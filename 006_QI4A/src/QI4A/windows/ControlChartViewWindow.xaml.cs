/*
 * Opens a chart window: the constructor arguments are packed into one ControlChartParams, the
 * window is set up through ChartManager, and a ControlChartViewUserControl built from those params
 * is placed in the controlChart host.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QI4A
{
    /// <summary>
    /// ControlChartViewWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ControlChartViewWindow : Window
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        private ControlChartViewUserControl controlChartViewUserControl;
        /// <summary>
        /// Runs before the constructor body; Single throws unless exactly one MainWindow is open.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        public ControlChartViewWindow(ControlChartType _type, ControlChartNormalityTestCapabilityAnalysisNormalCallerType callerType, dynamic configElement, dynamic configOptionsElement, ResultControlChartLineSeries _resultA, ResultControlChartLineSeries _resultB = null)
        {
            InitializeComponent();
            var varArgs = new ControlChartParams(_type, callerType, configElement, configOptionsElement, _resultA, _resultB);
            this.DataContext = this;
            // _resultA must not be null here; _resultB may stay null and only travels inside
            // varArgs.
            this.Title = _resultA.title;

            ChartManager.initChartWindow(this);
            ChartManager.initChartWindowSize(this);
            ChartManager.initChartWindowEvent(this);

            controlChartViewUserControl = new ControlChartViewUserControl(varArgs);
            controlChart.Content = controlChartViewUserControl;
            
        }
    }
}
