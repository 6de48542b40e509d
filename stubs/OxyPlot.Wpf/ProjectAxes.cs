// The project's own axis classes that its XAML and code expect inside the OxyPlot.Wpf
// assembly (its customised OxyPlot.Wpf build; the classes are in no published OxyPlot).
// Here they are the plain linear/logarithmic axes they derive from: they hold the settings
// the code gives them (position, range, ticks, grid, title) and draw nothing.
namespace OxyPlot.Wpf
{
    // The value (left) axis of the histogram and column charts (ChartManager, GraphSummaryChartWindow.xaml).
    public class HistogramLeftLinearAxis : LinearAxis
    {
    }

    // The count (left) axis of the Pareto chart (ChartManager.setIndigoParetoStyle, ParetoChartPlotUserControl).
    public class ParetoLeftLinearAxis : LinearAxis
    {
    }

    // The probability (left) axis of the normal / lognormal probability plot (ProbabilityDistributionTestingChartWindow).
    public class DistributionTestingNormalLeftLinearAxis : LinearAxis
    {
    }

    // The probability (left) axis of the Weibull probability plot (ProbabilityDistributionTestingChartWindow).
    public class DistributionTestingWeibullLeftLinearAxis : LinearAxis
    {
    }

    // The probability (left) axis of the exponential probability plot (ProbabilityDistributionTestingChartWindow).
    public class DistributionTestingExponentialLeftLogarithmicAxis : LogarithmicAxis
    {
    }
}
