/*
 * Builds the capability histogram with fitted curves, converting the raw strings to numbers and
 * obtaining a histogram bin size. It then fills the within and overall curve point lists, fetches
 * the bar points, and derives one x/y range covering all three. That range drives the bar styling,
 * and the title and the LSL/USL marker lines are set last. Each step writes into fields shared
 * with the rest of the partial class, and any early return leaves every later step, including the
 * title and limits, undone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OxyPlot.Wpf;
using OxyPlot.Axes;
using OxyPlot;
using CommonQILibrary;

namespace QI4A
{
    /// <summary>
    /// CapabilityAnalysisNormalChartUserControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CapabilityAnalysisNormalChartUserControl : UserControl
    {
        /// <summary>
        /// Results is dynamic: for non-normal analysis it must expose Points directly, otherwise
        /// Points.ShortTerm and Points.LongTerm, each item having X and Y.
        /// </summary>
        private void setPlotDesign(dynamic results, IList<string> dataList, ControlChartNormalityTestCapabilityAnalysisNormalCallerType callerType)
        {
            List<double> newHistoDataArray = new List<double>();
            foreach (string data in dataList)
            {
                try
                {
                    // A single unconvertible entry logs the error and abandons the whole chart
                    // before any point is added.
                    newHistoDataArray.Add(Convert.ToDouble(data));
                }
                catch (Exception exc)
                {
                    log.Error(exc);
                    return;
                }
            }

            HistoBin histoBin = QdaFormulas.getHistoBinSize(newHistoDataArray);
            // A bin size of zero or less would flatten the curves to zero height, so the chart is
            // not drawn.
            if (histoBin.binSize <= 0)
            {
                return;
            }

            //======================================================================

            if (this.type != CapabilityAnalysisType.NonNormal)
            {
                foreach (var point in results.Points.ShortTerm)
                {
                    // Multiplying the curve's Y by the bin width turns it into the same units as
                    // the bars; for example, Y 0.2 with bin width 0.5 plots at 0.1.
                    withinLinePoints.Add(new DataPoint(Convert.ToDouble(point.X), Convert.ToDouble(point.Y) * histoBin.binSize));
                }
                foreach (var point in results.Points.LongTerm)
                {
                    overallLinePoints.Add(new DataPoint(Convert.ToDouble(point.X), Convert.ToDouble(point.Y) * histoBin.binSize));
                }
            }
            else
            {
                // Non-normal results carry one point set, so the within and overall lines are
                // filled from the same points.
                foreach (var point in results.Points)
                {
                    withinLinePoints.Add(new DataPoint(Convert.ToDouble(point.X), Convert.ToDouble(point.Y) * histoBin.binSize));
                }
                foreach (var point in results.Points)
                {
                    overallLinePoints.Add(new DataPoint(Convert.ToDouble(point.X), Convert.ToDouble(point.Y) * histoBin.binSize));
                }
            }


            //======================================================================

            dataLinearBarPoints = ChartManager.GetDataLinearBarPoints(dataList);
            // Without bar points the range and styling below have nothing to cover, so the method
            // stops after logging.
            if (dataLinearBarPoints.Count == 0)
            {
                log.Error("바 데이터를 가져오지 못했습니다.");
                return;
            }

            // x축 좌표 범위
            double xMin = Math.Min(
                                Math.Min(
                                    withinLinePoints.Select(x => x.X).Min(),
                                    overallLinePoints.Select(x => x.X).Min()),
                                dataLinearBarPoints.Select(x => x.X).Min());

            // The x range spans both curves and the bars, so no series is clipped by the axis.
            double xMax = Math.Max(
                                Math.Max(
                                    withinLinePoints.Select(x => x.X).Max(),
                                    overallLinePoints.Select(x => x.X).Max()),
                                dataLinearBarPoints.Select(x => x.X).Max());


            // y축 좌표 범위
            double yMin = Math.Min(
                                Math.Min(
                                    withinLinePoints.Select(x => x.Y).Min(),
                                    overallLinePoints.Select(x => x.Y).Min()),
                                dataLinearBarPoints.Select(x => x.Y).Min());

            double yMax = Math.Max(
                                Math.Max(
                                    withinLinePoints.Select(x => x.Y).Max(),
                                    overallLinePoints.Select(x => x.Y).Max()),
                                dataLinearBarPoints.Select(x => x.Y).Max());


            // This combined range is used both for the axis styling and for the height of the
            // spec-limit lines.
            ChartXY chartXYDataRange = new ChartXY(xMin, xMax, yMin, yMax);

            ChartManager.setIndigoLinearBarStyle(
                processCapabilityNormalPlot,
                dataLinearBarSeries,
                lslLineSeries,
                uslLineSeries,
                withinLineSeries,
                overallLineSeries,
                leftLinearAxis,
                bottomLinearAxis,
                chartXYDataRange,
                @"COLUMN CHART");


            // Title

            if (configOptionsElement.Title.Value.Equals(string.Empty) || (callerType != ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu))
            {
                this.title = characteristicItem + @" 공정 능력 분석";
            }
            else
            {
                this.title = configOptionsElement.Title.Value;
            }
            processCapabilityNormalPlot.Title = title;
            processCapabilityNormalPlot.Subtitle = string.Empty;

            withinLineSeries.Title = @"Within";
            overallLineSeries.Title = @"Overall";

            // LSL, USL

            double lslValue = 0;
            double uslValue = 0;

            // Limit lines rise a tenth of the range's height above the tallest point; with yMax 20
            // and height 20 they end at 22.
            double limitYValue = chartXYDataRange.yMax + (chartXYDataRange.height / 10);

            // A spec value that does not parse, such as empty text, adds no LSL line and leaves
            // its tracker text unchanged.
            if (double.TryParse(configElement.LowerSpec.Value, out lslValue))
            {
                lslValue = Convert.ToDouble(configElement.LowerSpec.Value);
                // Two points at the same x draw a vertical line from zero to just above the data.
                lslLinePoints.Add(new DataPoint(lslValue, 0));
                lslLinePoints.Add(new DataPoint(lslValue, limitYValue));

                // The tracker shows the configured text as entered rather than the parsed number.
                lslLineSeries.TrackerFormatString = @"LSL: " + configElement.LowerSpec.Value;
            }

            // The upper limit is handled independently, so a chart may show either line, both, or
            // neither.
            if (double.TryParse(configElement.UpperSpec.Value, out uslValue))
            {
                uslValue = Convert.ToDouble(configElement.UpperSpec.Value);
                uslLinePoints.Add(new DataPoint(uslValue, 0));
                uslLinePoints.Add(new DataPoint(uslValue, limitYValue));

                uslLineSeries.TrackerFormatString = @"USL: " + configElement.UpperSpec.Value;
            }
        }
    }
}
