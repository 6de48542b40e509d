/*
 * Compares two Pareto analyses side by side. The constructor builds two ParetoChartPlotUserControl
 * instances from the two result sets and places them in the window. It then calls setMainDefect,
 * which adds annotations to those already-built plots and returns the summary sentence shown in
 * resultsTextBlock. The summary compares the two samples' totals and names the leading horizontal
 * item of each sample. Because setMainDefect adds to the plots held in the two fields, those
 * fields must be assigned before it runs.
 */
using QIEngineWrapper.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    public partial class ParetoTwoChartWindow : UserControl
    {
        /// <summary>
        /// Kept as fields so setMainDefect can add annotations to the first plot after
        /// construction.
        /// </summary>
        public ParetoChartPlotUserControl paretoChartPlotUserControl;
        /// <summary>
        /// The second sample's plot; setMainDefect adds the dotted level line, the vertical
        /// connector and the rate label to it.
        /// </summary>
        public ParetoChartPlotUserControl paretoChartPlotUserControl2;

        public ParetoTwoChartWindow(ParetoTwoChartParams paretoTwoChartParams)
        { 
            this.InitializeComponent();
            // Makes the control itself the binding source for its XAML.
            this.DataContext = this;

            // Both plots receive the same ChartXy value from the parameters, with different
            // Results data and index arguments.
            this.paretoChartPlotUserControl = new ParetoChartPlotUserControl(paretoTwoChartParams.Results, 1, paretoTwoChartParams.ChartXy);
            this.paretoChartPlotUserControl2 = new ParetoChartPlotUserControl(paretoTwoChartParams.Results2, 2, paretoTwoChartParams.ChartXy);
            this.paretoChart.Content = paretoChartPlotUserControl;
            this.paretoChart2.Content = paretoChartPlotUserControl2;
            // Must follow the two assignments above, because setMainDefect dereferences both plot
            // fields to add annotations.
            this.resultsTextBlock.Text = setMainDefect(paretoTwoChartParams.Results, paretoTwoChartParams.Results2);
        }

        /// <summary>
        /// Builds the comparison sentence and, as a side effect, draws the level lines and the
        /// change label on the two plots. The first sentence part compares the two samples' totals
        /// and the second names each sample's first horizontal item. Example: totals 200 and 150
        /// give a decrease of (200 − 150) / 200 × 100 = 25%.
        /// </summary>
        private string setMainDefect(ResultPareto results, ResultPareto results2)
        {
            string result = null;
            IList<Tuple<string, double>> leftItems = results.pointsPareto;
            IList<Tuple<string, double>> leftItems2 = results2.pointsPareto;

            IList<ResultPareto.HorizonItemList> rightItems = results.pointsVertical;
            IList<ResultPareto.HorizonItemList> rightItems2 = results2.pointsVertical;

            List<Tuple<string, double>> leftTop2 = new List<Tuple<string, double>>();
            List<Tuple<string, double>> rightTop2 = new List<Tuple<string, double>>();

            List<Tuple<string, double>> leftTop2_2 = new List<Tuple<string, double>>();
            List<Tuple<string, double>> rightTop2_2 = new List<Tuple<string, double>>();


            // Grand total of the first sample's Pareto values; it is the base for every percentage
            // below.
            double leftOriginResultsSum = leftItems.Select(x => { return x.Item2; }).Sum();
            double leftOriginResults2Sum = leftItems2.Select(x => { return x.Item2; }).Sum();

            // Grand total over every value of every vertical group, used as the denominator for
            // the right-hand shares.
            double rightOriginResultsSum = rightItems.Select(x => { return x.items.Select(z => z.value).Sum(); }).Sum();

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(256);
            int i = 0;
            // Takes only the first two items in list order. The counter passes 1 and 2 and breaks
            // at 3. Example: with values 60 and 40 and a total of 200, the shares are 30 and 20.
            foreach (var item in leftItems) // left chart top 2 
            {
                i += 1;
                if (i > 2)
                {
                    break;
                }
                double tmp = item.Item2 / leftOriginResultsSum * 100;
                leftTop2.Add(new Tuple<string, double>(item.Item1, tmp));
            }


            i = 0;
            // Each vertical group's share is the sum of its own values over the grand total across
            // all groups.
            foreach (var item in rightItems) // right chart top 2 
            {
                i += 1;
                if (i > 2)
                {
                    break;
                }
                double tmp = item.items.Select(z => z.value).Sum() / rightOriginResultsSum * 100;
                rightTop2.Add(new Tuple<string, double>(item.verticalName, tmp));
            }


            i = 0;
            foreach (var item in leftItems2) // left chart top 2 
            {
                i += 1;
                if (i > 2)
                {
                    break;
                }
                double tmp = item.Item2 / leftOriginResultsSum * 100;
                leftTop2_2.Add(new Tuple<string, double>(item.Item1, tmp));
            }


            i = 0;
            foreach (var item in rightItems2) // right chart top 2 
            {
                i += 1;
                if (i > 2)
                {
                    break;
                }
                double tmp = item.items.Select(z => z.value).Sum() / rightOriginResultsSum * 100;
                rightTop2_2.Add(new Tuple<string, double>(item.verticalName, tmp));
            }


            // An empty title falls back to a default sample label; sample 2 is named first, then
            // sample 1 as the reference.
            stringBuilder.Append(
                (string.IsNullOrEmpty(results2.userInput.title) ? "표본 2" : results2.userInput.title) + "의 " + results2.userInput.attribute + "은(는) " +
                (string.IsNullOrEmpty(results.userInput.title) ? "표본 1" : results.userInput.title) + "의 " + results.userInput.attribute);
            // Stays null when the totals are equal, so the point annotation further down then
            // shows no text.
            string tTestRateLabel = null;
            // The percentage change is always taken relative to the first sample's total. When the
            // two totals are equal, only the shared value is reported.
            if (leftOriginResultsSum > leftOriginResults2Sum)
            {
                stringBuilder.Append(string.Format("보다 {0}에서 {1}로 {2}% 감소하였고, ", leftOriginResultsSum, leftOriginResults2Sum, Math.Round((leftOriginResultsSum - leftOriginResults2Sum) / leftOriginResultsSum * 100, 2)));
                tTestRateLabel = string.Format("{0}% 감소", Math.Round((leftOriginResultsSum - leftOriginResults2Sum) / leftOriginResultsSum * 100, 2));
            }
            else if (leftOriginResultsSum < leftOriginResults2Sum)
            {
                stringBuilder.Append(string.Format("보다 {0}에서 {1}로 {2}% 증가하였고, ", leftOriginResultsSum, leftOriginResults2Sum, Math.Round((leftOriginResults2Sum - leftOriginResultsSum) / leftOriginResultsSum * 100, 2)));
                tTestRateLabel = string.Format("{0}% 증가", Math.Round((leftOriginResults2Sum - leftOriginResultsSum) / leftOriginResultsSum * 100, 2));
            }
            else
            {
                stringBuilder.Append(string.Format("과 {0}로 동일하고, ", leftOriginResultsSum));
            }

            //오른쪽 그래프 annotation을 왼쪽 그래프의 결과값 초과한 값으로 설정
            double yAxisStart = Math.Min(leftOriginResultsSum, leftOriginResults2Sum);
            // The lower total marks the dashed and dotted reference lines, and the higher total is
            // the top end of the vertical connector. Example: 200 and 150 give 150 and 200.
            double yAxisEnd = Math.Max(leftOriginResultsSum, leftOriginResults2Sum);

            #region chart 1 (annotation)
            #region 
            // Horizontal dashed line at the lower total on the first plot.
            paretoChartPlotUserControl.paretoPlot.Annotations.Add(new OxyPlot.Wpf.LineAnnotation
            {
                Color = ResourceManager.ParetoPlotDataColor3,
                StrokeThickness = 1,
                LineStyle = OxyPlot.LineStyle.Dash,
                Type = OxyPlot.Annotations.LineAnnotationType.Horizontal,
                Y = yAxisStart,
            });
            #endregion

            #region
            // The same level is drawn as a dotted line on the second plot, so the two charts can
            // be compared at one height.
            paretoChartPlotUserControl2.paretoPlot.Annotations.Add(new OxyPlot.Wpf.LineAnnotation
            {
                Color = ResourceManager.ParetoPlotDataColor3,
                StrokeThickness = 1,
                LineStyle = OxyPlot.LineStyle.Dot,
                Type = OxyPlot.Annotations.LineAnnotationType.Horizontal,
                Y = yAxisStart,
            });
            #endregion

            #region
            // Vertical dotted segment spanning the gap between the two totals, placed at the
            // rounded midpoint of the second axis's range.
            paretoChartPlotUserControl2.paretoPlot.Annotations.Add(new OxyPlot.Wpf.LineAnnotation()
            {
                Color = ResourceManager.ParetoPlotDataColor3,
                StrokeThickness = 1,
                LineStyle = OxyPlot.LineStyle.Dot,
                Type = OxyPlot.Annotations.LineAnnotationType.Vertical,
                X = Math.Round((paretoChartPlotUserControl2.paretoPlot.Axes[1].Minimum + paretoChartPlotUserControl2.paretoPlot.Axes[1].Maximum) / 2),
                MinimumY = yAxisStart,
                MaximumY = yAxisEnd,
            });
            #endregion

            #region
            // Invisible point (size 0, transparent fill) used only to place the rate text. It sits
            // at the rounded midpoint of the gap, for example round((150 + 200) / 2) = 175, with
            // the text right-aligned to the connector.
            paretoChartPlotUserControl2.paretoPlot.Annotations.Add(new OxyPlot.Wpf.PointAnnotation()
            {
                Text = tTestRateLabel,
                X = Math.Round((paretoChartPlotUserControl2.paretoPlot.Axes[1].Minimum + paretoChartPlotUserControl2.paretoPlot.Axes[1].Maximum) / 2),
                Y = Math.Round((yAxisStart + yAxisEnd) / 2),
                Fill = Colors.Transparent,
                Size = 0,
                TextHorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                TextColor = ResourceManager.ParetoPlotDataColor3,
            });
            #endregion
            #endregion 

            // leftTop2[0] requires the first sample to have at least one Pareto item.
            stringBuilder.Append((string.IsNullOrEmpty(results.userInput.title) ? "표본 1" : results.userInput.title) + "에서 " + results.userInput.attribute
                + "이(가) 가장 높은 " + results.userInput.horizontal + "은(는) " + leftTop2[0].Item1 + "이고, ");
            // Names the second sample's first Pareto item the same way, so results2 also needs at
            // least one item.
            stringBuilder.Append((string.IsNullOrEmpty(results2.userInput.title) ? "표본 2" : results2.userInput.title) + "에서 " + results2.userInput.attribute
                + "이(가) 가장 높은 " + results2.userInput.horizontal + "은(는) " + leftTop2_2[0].Item1 + "이다.");

            // Appending to a null string in C# yields just the builder's text.
            result += stringBuilder.ToString();

            return result;
        }
    }
}
