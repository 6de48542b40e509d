/*
 * Shows a two-variable linear regression result as a WPF user control: an OxyPlot chart of the
 * sample points with the fitted center line, confidence bounds and prediction bounds, plus a side
 * panel with the standard error and R-squared values. The constructor stores the two sample names,
 * prepares the plot through ChartManager, fills the side panel, then builds the chart. The names
 * must be stored before setChartDesign runs, because it uses them for the equation subtitle, axis
 * titles and title. All data comes from the LinearRegressionChartParams passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using CommonQILibrary;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using OxyPlot;
using QIEngineWrapper.Models;
using OxyPlot.Wpf;
using OxyPlot.Series;
using System.Windows.Media;
using OxyPlot.Axes;
using System.Xml.Serialization;
using Microsoft.Expression.Media;
using LineSeries = OxyPlot.Wpf.LineSeries;
using ScatterSeries = OxyPlot.Wpf.ScatterSeries;
using LinearAxis = OxyPlot.Wpf.LinearAxis;

namespace QI4A
{
    /// <summary>
    /// LinearRegressionChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LinearRegressionChartWindow : UserControl
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set once in the constructor and read only by setChartDesign; either may be null.
        /// </summary>
        private string sample1Name, sample2Name;

        public LinearRegressionChartWindow(LinearRegressionChartParams linearRegressionChartParams)
        {
            this.InitializeComponent();
            // Bindings in the XAML that have no explicit source resolve against this control's own
            // members.
            this.DataContext = this;

            sample1Name = linearRegressionChartParams.Sample1Name;
            sample2Name = linearRegressionChartParams.Sample2Name;

            // The plot is initialised here before setChartDesign adds any series or axes to it.
            ChartManager.initPlot(regressionPlot, true);

            initUIElements(linearRegressionChartParams.Results);
            setChartDesign(linearRegressionChartParams.Results, linearRegressionChartParams.PointsRegression, ref regressionPlot);
        }

        private void initUIElements(TwoGroupsAnalysisLinearRegressionOutputContents results)
        {
            rightGrid.Background = ResourceManager.IndigoBackGroundBrush;
            lengedGridBorder.BorderBrush = ResourceManager.IndigoBorderBrush;
            // Only TextBlocks exactly one level inside a Grid child of legendGrid are recoloured;
            // TextBlocks placed directly in legendGrid or nested deeper keep their XAML colour.
            foreach (var child in legendGrid.Children)
            {
                if (child is Grid)
                {

                    foreach (var textBlock in ((Grid)child).Children)
                    {
                        if (textBlock is TextBlock)
                        {
                            ((TextBlock)textBlock).Foreground = ResourceManager.IndigoSubTitleBrush;
                        }
                    }
                }
            }
            // Values are shown as received, with no rounding; the two R-squared values only get
            // "%" appended, so a value of 85.3 displays as 85.3%.
            sValueTextBlock.Text = results.LinearRegression.StandardError;
            pSqValueTextBlock.Text = results.LinearRegression.RSquare + "%";
            pSqAdjValueTextBlock.Text = results.LinearRegression.RSquareAdj + "%";
        }

        /// <summary>
        /// Turns the regression points into one scatter series and the guide-line rows into five
        /// line series, computes one range covering all of them, styles them and adds them to the
        /// plot. The ref parameter hides the XAML field of the same name, so plot and
        /// regressionPlot below are the same object.
        /// </summary>
        private void setChartDesign(TwoGroupsAnalysisLinearRegressionOutputContents results, IList<Tuple<double, double>> pointsRegression, ref Plot regressionPlot)
        {
            List<ScatterPoint> scatterPoints = new List<ScatterPoint>();
            List<DataPoint> lineSeries = new List<DataPoint>();
            List<DataPoint> confidenceLowerLineSeries = new List<DataPoint>();
            List<DataPoint> confidenceUpperLineSeries = new List<DataPoint>();
            List<DataPoint> predictionLowerLineSeries = new List<DataPoint>();
            List<DataPoint> predictionUpperLineSeries = new List<DataPoint>();

            foreach (Tuple<double, double> point in pointsRegression)
            {
                scatterPoints.Add(new ScatterPoint(point.Item1, point.Item2));
            }

            foreach (TwoGroupsAnalysisLinearRegressionOutputGuideLine guideLine in results.GuideLine)
            {
                lineSeries.Add(new DataPoint(Convert.ToDouble(guideLine.X), Convert.ToDouble(guideLine.Y)));
            }

            foreach (TwoGroupsAnalysisLinearRegressionOutputGuideLine guideLine in results.GuideLine)
            {
                confidenceLowerLineSeries.Add(new DataPoint(Convert.ToDouble(guideLine.X), Convert.ToDouble(guideLine.CILower)));
            }

            foreach (TwoGroupsAnalysisLinearRegressionOutputGuideLine guideLine in results.GuideLine)
            {
                confidenceUpperLineSeries.Add(new DataPoint(Convert.ToDouble(guideLine.X), Convert.ToDouble(guideLine.CIUpper)));
            }

            foreach (TwoGroupsAnalysisLinearRegressionOutputGuideLine guideLine in results.GuideLine)
            {
                predictionLowerLineSeries.Add(new DataPoint(Convert.ToDouble(guideLine.X), Convert.ToDouble(guideLine.PILower)));
            }

            foreach (TwoGroupsAnalysisLinearRegressionOutputGuideLine guideLine in results.GuideLine)
            {
                predictionUpperLineSeries.Add(new DataPoint(Convert.ToDouble(guideLine.X), Convert.ToDouble(guideLine.PIUpper)));
            }

            Plot plot = regressionPlot;
            ScatterSeries scatterSeries = new ScatterSeries() { ItemsSource = scatterPoints };
            LineSeries lineSer = new LineSeries() { ItemsSource = lineSeries };
            LineSeries cLSer = new LineSeries() { ItemsSource = confidenceLowerLineSeries };
            LineSeries cUSer = new LineSeries() { ItemsSource = confidenceUpperLineSeries };
            LineSeries pLSer = new LineSeries() { ItemsSource = predictionLowerLineSeries };
            LineSeries pUSer = new LineSeries() { ItemsSource = predictionUpperLineSeries };
            List<LineSeries> lineSeriesList = new List<LineSeries>() { lineSer, cLSer, cUSer, pLSer, pUSer };
            List<IList<DataPoint>> lineSeriesList2 = new List<IList<DataPoint>>() { lineSeries, confidenceLowerLineSeries, confidenceUpperLineSeries, predictionLowerLineSeries, predictionUpperLineSeries };
            LinearAxis xAxis = new LinearAxis(), yAxis = new LinearAxis();
            // Each bound is taken over the scatter points and every line series. For example,
            // scatter X from 2 to 9 and guide lines from 1 to 10 give xMin 1 and xMax 10. An empty
            // point list or empty GuideLine makes Min or Max throw InvalidOperationException.
            var xMin = Math.Min(scatterPoints.Select(x => x.X).Min(), lineSeriesList2.Select(x => x.Select(z => z.X).Min()).Min());
            var xMax = Math.Max(scatterPoints.Select(x => x.X).Max(), lineSeriesList2.Select(x => x.Select(z => z.X).Max()).Max());
            var yMin = Math.Min(scatterPoints.Select(x => x.Y).Min(), lineSeriesList2.Select(x => x.Select(z => z.Y).Min()).Min());
            var yMax = Math.Max(scatterPoints.Select(x => x.Y).Max(), lineSeriesList2.Select(x => x.Select(z => z.Y).Max()).Max());
            ChartXY chartXY = new ChartXY(xMin, xMax, yMin, yMax);

            // This call comes before the assignments below, so any of the same properties it sets
            // on these series are overwritten by them.
            ChartManager.setIndigoScatterAndLineStyle(plot, scatterSeries, lineSeriesList, xAxis, yAxis, chartXY, false, "SCATTER CHART");

            scatterSeries.MarkerFill = ResourceManager.IndigoDataColor;
            // In OxyPlot's scatter tracker, {1} and {3} are the axis titles and {2} and {4} the X
            // and Y values. Y is shown with up to four decimals, so 3.14159265 appears as 3.1416.
            scatterSeries.TrackerFormatString = "{1} : {2}" + Environment.NewLine + "{3} : {4:0.####}";
            foreach (LineSeries lineS in lineSeriesList)
            {
                lineS.MarkerType = MarkerType.None;
            }

            // These tracker strings have no placeholders, so hovering a line shows only its label
            // and no coordinates.
            lineSer.TrackerFormatString = "Center Line";
            cLSer.TrackerFormatString = "Confidence Interval";
            cUSer.TrackerFormatString = "Confidence Interval";
            pLSer.TrackerFormatString = "Prediction Interval";
            pUSer.TrackerFormatString = "Prediction Interval";

            // Both interval pairs share the dash style and thickness 1, and differ only in colour.
            cLSer.LineStyle = LineStyle.Dash;
            cUSer.LineStyle = cLSer.LineStyle;
            pLSer.LineStyle = cLSer.LineStyle;
            pUSer.LineStyle = cLSer.LineStyle;

            cLSer.StrokeThickness = 1;
            cUSer.StrokeThickness = 1;
            pLSer.StrokeThickness = 1;
            pUSer.StrokeThickness = 1;

            cLSer.Color = ResourceManager.ParetoPlotDataColor2;
            cUSer.Color = ResourceManager.ParetoPlotDataColor2;
            pLSer.Color = ResourceManager.ParetoPlotDataColor3;
            pUSer.Color = ResourceManager.ParetoPlotDataColor3;

            // Builds the regression equation from the coefficients as given. With names A and B,
            // Beta0 2.1 and Beta1 0.5, it reads "A = 2.1 + 0.5 B".
            plot.Subtitle = sample1Name + " = " + results.LinearRegression.Beta0 + " + " + results.LinearRegression.Beta1 + " " + sample2Name;

            plot.IsLegendVisible = true;
            // A null name gives an empty axis title.
            xAxis.Title = sample1Name != null ? sample1Name : "";
            xAxis.TickStyle = TickStyle.Inside;
            xAxis.MajorGridlineColor = ResourceManager.IndigoMainGridColor;
            yAxis.Title = sample2Name != null ? sample2Name : "";
            yAxis.TickStyle = TickStyle.Inside;
            yAxis.MajorGridlineColor = ResourceManager.IndigoMainGridColor;

            // Line series are added before the scatter series, so the points are drawn on top of
            // the lines.
            foreach (LineSeries lineS in lineSeriesList)
            {
                plot.Series.Add(lineS);
            }
            plot.Series.Add(scatterSeries);
            plot.Axes.Add(xAxis);
            plot.Axes.Add(yAxis);

            // String concatenation treats a null name as empty text; the names are followed by a
            // fixed Korean label.
            regressionPlot.Title = sample1Name + ", " + sample2Name + "에 대한 회귀직선 및 신뢰구간";
        }
    }
}
