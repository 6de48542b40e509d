/*
 * Holds one QbtChartOptions per chart kind (histogram, box plot, scatter, bar and pie), each with
 * title and axis texts and a nullable displayed-on-one-screen flag.
 */
namespace CommonQILibrary.Models
{
    public class QbtChart
    {
        public QbtChartOptions Histogram { get; set; }
        public QbtChartOptions BoxPlot { get; set; }
        public QbtChartOptions ScatterPlot { get; set; }
        public QbtChartOptions BarChart { get; set; }
        public QbtChartOptions PieChart { get; set; }
    }
    public class QbtChartOptions
    {
        public Option TitleText { get; set; }
        public Option HorizontalAxisTitleText { get; set; }
        public Option VerticalAxisTitleText { get; set; }
        public IsCheckedOption DisplayedOnOneScreenChecked { get; set; }
    }
}
