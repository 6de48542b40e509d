/*
 * Builds a six-panel Gage R&R report control, each panel an OxyPlot chart filled by its own
 * method. The constructor picks a results object by study type, prepares every plot through
 * ChartManager, sets the title, and then calls the panel methods in a fixed order. For the
 * destructive ANOVA type it swaps the upper-right method for a nested variant and leaves the
 * lower-right panel without series. Measurements arrive as a list of groups; each group is treated
 * as one operator, named by its first entry, and holds OperatorInfo entries with op, partNumber
 * and measurements. Apart from options, the panel methods share no state: each builds its own
 * series and axes for one plot.
 */
using CommonQILibrary;
using CommonQILibrary.Models;
using OxyPlot;
using OxyPlot.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BoxPlotItem = OxyPlot.Series.BoxPlotItem;
using ColumnItem = OxyPlot.Series.ColumnItem;
using ScatterPoint = OxyPlot.Series.ScatterPoint;

namespace QI4A {
    /// <summary>
    /// GageRnRStudyChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GageRnRStudyChartWindow : UserControl {
        /// <summary>
        /// Copied from the parameters. It decides which results object is charted and which
        /// upper-right and lower-right methods run.
        /// </summary>
        private GageStudyType GageStudyType;
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Resolved when the control is constructed, before the constructor body runs. Single
        /// throws InvalidOperationException unless exactly one MainWindow is open.
        /// </summary>
        private MainWindow mainWindow =
            Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Report options from the parameters. Only Title is read here; a null or empty title value
        /// makes InitUiElements build one instead.
        /// </summary>
        public GageRnRStudyOption options { get; set; }

        /// <summary>
        /// InitializeComponent has to run first, because every later step touches the plots and
        /// text blocks named in the XAML. After that the order is: prepare the six plots, set the
        /// title, then fill the panels. The upper-left panel uses only the results object; the
        /// other panels use the raw inputs and the column names.
        /// </summary>
        public GageRnRStudyChartWindow(GageRnRStudyChartParams gageRnRStudyChartParams) {
            InitializeComponent();

            // The binding context is the control itself, so XAML bindings can reach properties
            // such as options.
            DataContext = this;

            GageStudyType = gageRnRStudyChartParams.gageStudyType;
            options = gageRnRStudyChartParams.options;

            // dynamic lets the three unrelated result types pass through one variable.
            // setUpperLeftPlotDesign only needs the chosen object to expose GageRNR with
            // TotalVariation, TotalGageRNR, Repeatability, Reproducibility and PartToPart members,
            // and that is checked at run time.
            dynamic results;

            switch (gageRnRStudyChartParams.gageStudyType) {
                case GageStudyType.nonDestructiveANOVA:
                    results = gageRnRStudyChartParams.gageRnrAnovaCrossedResults;
                    break;

                case GageStudyType.nonDestructiveXbarAndR:
                    results = gageRnRStudyChartParams.gageRnrXbarRResults;
                    break;

                case GageStudyType.destructiveANOVA:
                    results = gageRnRStudyChartParams.gageRnrAnovaNestedResults;
                    break;

                // An unknown study type still charts the crossed ANOVA results after logging, so
                // the control is built instead of stopping here.
                default:
                    results = gageRnRStudyChartParams.gageRnrAnovaCrossedResults;
                    log.Fatal("invalid enum type : GageStudyType");
                    break;
            }

            // Each plot gets its base setup before the panel methods below add series and axes to
            // it.
            ChartManager.initPlot(upperLeftPlot);
            ChartManager.initPlot(upperRightPlot);
            ChartManager.initPlot(leftPlot);
            ChartManager.initPlot(rightPlot);
            ChartManager.initPlot(lowerLeftPlot);
            ChartManager.initPlot(lowerRightPlot);

            InitUiElements(GageStudyType, gageRnRStudyChartParams.userInputColumn);

            setUpperLeftPlotDesign(results);

            // Destructive studies use the nested layout, where each entry gets its own x position
            // instead of sharing part positions across operators.
            if (GageStudyType != GageStudyType.destructiveANOVA) {
                setUpperRightPlotDesign(gageRnRStudyChartParams.userInputColumn,
                gageRnRStudyChartParams.inputs);
            } else {
                setUpperRightNestedANOVAPlotDesign(gageRnRStudyChartParams.userInputColumn,
                gageRnRStudyChartParams.inputs);
            }

            setLeftPlotDesign(gageRnRStudyChartParams.userInputColumn,
                gageRnRStudyChartParams.inputs);

            setRightPlotDesign(gageRnRStudyChartParams.userInputColumn,
                gageRnRStudyChartParams.inputs);

            setLowerLeftPlotDesign(gageRnRStudyChartParams.userInputColumn,
                gageRnRStudyChartParams.inputs);

            // Only non-destructive studies get the part-by-operator interaction panel. For
            // destructive ANOVA, lowerRightPlot keeps just the setup from initPlot.
            if (GageStudyType != GageStudyType.destructiveANOVA) {
                setLowerRightPlotDesign(gageRnRStudyChartParams.userInputColumn,
                gageRnRStudyChartParams.inputs);
            }
        }

        /// <summary>
        /// Sets the title text and its colors. With no user title, the text is the study type's
        /// report title, then " for ", then the measurement column name, e.g. "... for Thickness".
        /// </summary>
        private void InitUiElements(GageStudyType type,
            UserInputColumn userInputColumn) {
            titleTextBlock.Foreground = ResourceManager.IndigoTitleBrush;

            if (string.IsNullOrEmpty(options.Title.Value)) {
                var gageRnrReportTitle = GageRnRReportHelper.GetReportTitle(type);
                titleTextBlock.Text = gageRnrReportTitle + " for " +
                    userInputColumn.measurementData;
            } else {
                titleTextBlock.Text = options.Title.Value;
            }

            topGrid.Background = ResourceManager.IndigoBackGroundBrush;
        }

        /// <summary>
        /// Draws the components-of-variation bar chart with two bars per component. Percent
        /// contribution comes from variances and percent study variation from standard deviations,
        /// both relative to total variation. If any member is missing or can't be converted, the
        /// error is logged and the method returns before touching the plot, leaving it empty.
        /// </summary>
        private void setUpperLeftPlotDesign(dynamic results) {
            var plot = upperLeftPlot;

            double totalVariation;
            double totalGageRnR;
            double repeatability;
            double reproducibility;
            double partToPart;

            try {
                totalVariation = Convert.ToDouble(results.GageRNR.TotalVariation.Variance);
                totalGageRnR = Convert.ToDouble(results.GageRNR.TotalGageRNR.Variance);
                repeatability = Convert.ToDouble(results.GageRNR.Repeatability.Variance);
                reproducibility = Convert.ToDouble(results.GageRNR.Reproducibility.Variance);
                partToPart = Convert.ToDouble(results.GageRNR.PartToPart.Variance);
            } catch (Exception e) {
                log.Error(e);
                return;
            }

            // Contribution uses variances: with total variance 4 and Gage R&R variance 1, the bar
            // is 1 / 4 * 100 = 25. A zero total gives Infinity or NaN rather than an exception,
            // since this is double division.
            List<double> percentContributions = new List<double>();

            percentContributions.Add(totalGageRnR / totalVariation * 100);
            percentContributions.Add(repeatability / totalVariation * 100);
            percentContributions.Add(reproducibility / totalVariation * 100);
            percentContributions.Add(partToPart / totalVariation * 100);

            // The same locals are reused for standard deviations, so the contribution list must be
            // filled before this block overwrites them.
            try {
                totalVariation = Convert.ToDouble(results.GageRNR.TotalVariation.StandardDeviation);
                totalGageRnR = Convert.ToDouble(results.GageRNR.TotalGageRNR.StandardDeviation);
                repeatability = Convert.ToDouble(results.GageRNR.Repeatability.StandardDeviation);
                reproducibility = Convert.ToDouble(results.GageRNR.Reproducibility.StandardDeviation);
                partToPart = Convert.ToDouble(results.GageRNR.PartToPart.StandardDeviation);
            } catch (Exception e) {
                log.Error(e);
                return;
            }

            // Study variation uses standard deviations: with total standard deviation 2 and Gage
            // R&R standard deviation 1, the bar is 1 / 2 * 100 = 50.
            List<double> percentStudyVariations = new List<double>();

            percentStudyVariations.Add(totalGageRnR / totalVariation * 100);
            percentStudyVariations.Add(repeatability / totalVariation * 100);
            percentStudyVariations.Add(reproducibility / totalVariation * 100);
            percentStudyVariations.Add(partToPart / totalVariation * 100);

            // Each column item takes its list index as its category index. The value order must
            // therefore stay Gage R&R, repeatability, reproducibility, part-to-part to match the
            // labels below.
            var percentContribution = new List<ColumnItem>();
            for (int i = 0; i < percentContributions.Count; i++) {
                percentContribution.Add(new ColumnItem(percentContributions[i], i));
            }

            var percentVariationItems = new List<ColumnItem>();
            for (int i = 0; i < percentStudyVariations.Count; i++) {
                percentVariationItems.Add(new ColumnItem(percentStudyVariations[i], i));
            }

            var percentContributionSeries = new ColumnSeries();
            percentContributionSeries.ItemsSource = percentContribution;
            percentContributionSeries.Title = "% 기여율";
            var percentVariationSeries = new ColumnSeries();
            percentVariationSeries.ItemsSource = percentVariationItems;
            percentVariationSeries.Title = "% 연구변동";

            var series = new List<ColumnSeries>();
            series.Add(percentContributionSeries);
            series.Add(percentVariationSeries);

            var valueAxis = new LinearAxis();
            var categoryAxis = new CategoryAxis();

            // The labels follow the same order as the values; the last three are Korean for
            // repeatability, reproducibility and part-to-part.
            var categories = new List<string>();
            categories.Add("Gage R&R");
            categories.Add("반복성");
            categories.Add("재현성");
            categories.Add("부품 대 부품");

            categoryAxis.ItemsSource = categories;

            // The subtitle, font size, value-axis title and fill colors are set after this call,
            // so these are the values left in place whatever the style call assigns.
            ChartManager.setIndigoColumnStyle(plot,
                series,
                valueAxis,
                categoryAxis,
                chartTitle: "Components of Variation");

            plot.Subtitle = String.Empty;
            plot.DefaultFontSize = 12;

            valueAxis.Title = "Percent";
            percentContributionSeries.FillColor = ResourceManager.ParetoPlotDataColor1;
            percentVariationSeries.FillColor = ResourceManager.ParetoPlotDataColor2;

            // Series and axes are attached only after styling, so every object the style call
            // configured ends up on the plot.
            foreach (var item in series) {
                plot.Series.Add(item);
            }
            plot.Axes.Add(valueAxis);
            plot.Axes.Add(categoryAxis);
        }

        /// <summary>
        /// Scatter of every measurement by part, with a line through the part means, for studies
        /// where operators measure the same parts. A measurement's x is its part's 1-based position
        /// among entries with the same op name. The same part number therefore lines up across
        /// operators when each operator lists its parts in the same order.
        /// </summary>
        private void setUpperRightPlotDesign(UserInputColumn userInputColumn, IList<IList<OperatorInfo>> inputs) {
            var userInputs = inputs;

            var scatterPoints = new List<ScatterPoint>();
            var dataPoints = new List<DataPoint>();

            foreach (var op in userInputs) {
                foreach (var item in op) {
                    foreach (var data in item.measurements) {
                        // FindIndex returns the first match, so repeated part numbers within one
                        // operator collapse onto one x. Example: operator A's entries P1 and P2
                        // get x 1 and 2, and operator B's P1 and P2 also land on 1 and 2.
                        scatterPoints.Add(
                            new ScatterPoint(
                                (op.Where(z => z.op.Equals(item.op)).ToList().FindIndex(z => z.partNumber.Equals(item.partNumber)) + 1)
                                , data, double.NaN, double.NaN
                                // optional, will be mapped to color if scatter series ColorAxis is used
                                )
                            );
                    }
                }
            }

            // Means are built only for the parts in the first group; a part missing from that
            // group gets scatter points but no mean point. Each mean pools every operator's
            // measurements at that x. For example, {10, 12} from one operator and {11, 13} from
            // another give 46 / 4 = 11.5.
            foreach (var item in userInputs.First()) {
                var ys = scatterPoints
                  .Where(item2 => (item2.X == (userInputs.First().Where(z => z.op.Equals(item.op)).ToList().FindIndex(z => z.partNumber.Equals(item.partNumber)) + 1))).Select(item2 => item2.Y).ToArray();

                dataPoints.Add(
                  new DataPoint(
                        (userInputs.First().Where(z => z.op.Equals(item.op)).ToList().FindIndex(z => z.partNumber.Equals(item.partNumber)) + 1)
                        , ys.Sum() / ys.Count()
                      )
                  );
            }


            var plot = upperRightPlot;

            var scatterSeries = new ScatterSeries();
            var lineSeries = new LineSeries();

            scatterSeries.ItemsSource = scatterPoints;
            lineSeries.ItemsSource = dataPoints;

            var series = new List<LineSeries>();
            series.Add(lineSeries);

            // With no measurements at all, scatterPoints is empty and Min throws
            // InvalidOperationException.
            var minX = scatterPoints.Select(x => x.X).Min();
            var maxX = scatterPoints.Select(x => x.X).Max();

            var minY = scatterPoints.Select(x => x.Y).Min();
            var maxY = scatterPoints.Select(x => x.Y).Max();

            // The data extents are passed to the style call together with both axes.
            var xy = new ChartXY(minX, maxX, minY, maxY);

            var valueAxis = new LinearAxis();
            var categoryAxis = new LinearAxis();

            // The chart title reads "<measurement column> by <part column>", using the user's
            // column names.
            ChartManager.setIndigoScatterAndLineStyle(plot,
                scatterSeries,
                series,
                valueAxis,
                categoryAxis,
                xy,
                chartTitle: userInputColumn.measurementData + " by " + userInputColumn.partNumbers);
            plot.IsLegendVisible = true;

            plot.TitleFontSize = 18;
            plot.Subtitle = String.Empty;
            plot.DefaultFontSize = 12;

            categoryAxis.Title = userInputColumn.partNumbers;
            // {4} is the point's y value in the tracker text; the mean tooltip rounds it to at
            // most four decimals.
            scatterSeries.TrackerFormatString = userInputColumn.measurementData + " : {4}";
            lineSeries.TrackerFormatString = "Mean : {4:0.####}";

            // The scatter series is added before the line, so the mean line is drawn over the
            // points.
            plot.Series.Add(scatterSeries);
            plot.Series.Add(lineSeries);
            plot.Axes.Add(valueAxis);
            plot.Axes.Add(categoryAxis);
        }

        /// <summary>
        /// Nested-ANOVA version of the scatter-by-part panel: every entry in every group gets its
        /// own x, since nested parts belong to a single operator. x starts at 0 and runs across
        /// groups. Three entries for the first operator take 0, 1 and 2, and the next operator's
        /// entries continue at 3, 4 and 5.
        /// </summary>
        private void setUpperRightNestedANOVAPlotDesign(
            UserInputColumn userInputColumn,
            IList<IList<OperatorInfo>> inputs) {
            var userInputs = inputs;

            var scatterPoints = new List<ScatterPoint>();
            var dataPoints = new List<DataPoint>();

            int count = 0;

            foreach (var item in userInputs) {
                foreach (var item2 in item) {
                    foreach (var data in item2.measurements) {
                        scatterPoints.Add(
                            new ScatterPoint(
                                count
                                , data, double.NaN, double.NaN
                                // optional, will be mapped to color if scatter series ColorAxis is used
                                )
                            );
                    }

                    // The counter advances once per entry, not per measurement, so all
                    // measurements of one entry share an x.
                    count++;
                }
            }

            // The second pass must walk the groups in the same order as the first, so that count
            // reproduces the same x for each entry. Each mean averages that entry's measurements
            // only; an entry with no measurements gives 0 / 0 = NaN.
            count = 0;
            foreach (var item in userInputs) {
                foreach (var item2 in item) {
                    var ys = scatterPoints
                      .Where(item3 => item3.X == count).Select(item3 => item3.Y).ToArray();

                    dataPoints.Add(
                      new DataPoint(
                            count, ys.Sum() / ys.Count()
                          )
                      );

                    count++;
                }
            }


            var plot = upperRightPlot;

            var scatterSeries = new ScatterSeries();
            var lineSeries = new LineSeries();

            scatterSeries.ItemsSource = scatterPoints;
            lineSeries.ItemsSource = dataPoints;

            var series = new List<LineSeries>();
            series.Add(lineSeries);

            var minX = scatterPoints.Select(x => x.X).Min();
            var maxX = scatterPoints.Select(x => x.X).Max();

            var minY = scatterPoints.Select(x => x.Y).Min();
            var maxY = scatterPoints.Select(x => x.Y).Max();

            var xy = new ChartXY(minX, maxX, minY, maxY);

            var valueAxis = new LinearAxis();
            var categoryAxis = new LinearAxis();

            ChartManager.setIndigoScatterAndLineStyle(plot,
                scatterSeries,
                series,
                valueAxis,
                categoryAxis,
                xy,
                chartTitle: userInputColumn.measurementData + " by " + userInputColumn.partNumbers);
            plot.IsLegendVisible = true;

            plot.TitleFontSize = 18;
            plot.Subtitle = String.Empty;
            plot.DefaultFontSize = 12;

            categoryAxis.Title = userInputColumn.partNumbers;

            // The running indexes carry no part meaning, so the tick labels take the background
            // color resource and the axis title sits right against the axis.
            categoryAxis.TextColor = ResourceManager.IndigoBackGroundColor;
            categoryAxis.AxisTitleDistance = 0;

            scatterSeries.TrackerFormatString = userInputColumn.measurementData + " : {4}";
            lineSeries.TrackerFormatString = "Mean : {4:0.####}";

            plot.Series.Add(scatterSeries);
            plot.Series.Add(lineSeries);
            plot.Axes.Add(valueAxis);
            plot.Axes.Add(categoryAxis);
        }

        /// <summary>
        /// R chart: one line per operator of each part's range (largest minus smallest
        /// measurement). The operators' lines run end to end along x, with dashed separators
        /// between them and dashed lines for UCL, average range and LCL.
        /// </summary>
        private void setLeftPlotDesign(UserInputColumn userInputColumn, IList<IList<OperatorInfo>> inputs) {
            var plot = leftPlot;
            var userInputs = inputs;

            var dataPoints = new List<IList<DataPoint>>();
            var series = new List<LineSeries>();

            var valueAxis = new LinearAxis();
            var categoryAxis = new LinearAxis();

            // offset carries the last x of the previous operator, so each operator's parts
            // continue after it.
            var offset = 0;

            foreach (var op in userInputs) {
                var opUnitDataPoints = new List<DataPoint>();

                for (int i = 0; i < op.Count(); i++) {
                    var unit = op[i];

                    // The position is the part's first index in this group, plus 1, plus offset.
                    // With three parts per operator, the first operator gets 1, 2, 3 and the
                    // second 4, 5, 6. An entry with no measurements makes Max throw.
                    var x = (op.ToList().FindIndex(z => z.partNumber.Equals(unit.partNumber))) + 1 + offset;

                    opUnitDataPoints.Add(
                        new DataPoint(
                            x
                            , unit.measurements.Max() - unit.measurements.Min()
                        )
                    );

                    // Only the last entry's x becomes the offset for the next operator.
                    var count = op.Count() - 1;

                    if (i == count) {
                        offset = x;
                    }
                }

                dataPoints.Add(opUnitDataPoints);
            }

            // The average range pools every point of every operator: ranges 1, 2, 3 and 2, 2, 2
            // give 12 / 6 = 2.
            var averageRange = dataPoints
                .Select(x => x.Sum(z => z.Y)).Sum()
                / dataPoints.Sum(x => x.Count());

            foreach (var lineData in dataPoints) {
                var lineSeries = new LineSeries();
                lineSeries.ItemsSource = lineData;
                series.Add(lineSeries);
            }

            var xbarCLs = new List<double>();
            var xbarLCLs = new List<double>();

            // One limit pair is computed per operator, with that operator's first-entry
            // measurement count and the shared average range. The pairs are then averaged over
            // operators, so when every operator has the same count the average equals each pair.
            foreach (var units in userInputs.Select(x => x.First().measurements.Count()).ToList()) {
                xbarCLs.Add(
                    QdaFormulas.getXbarRRangeUcl(averageRange, units, 3)
                );
                xbarLCLs.Add(
                    QdaFormulas.getXbarRRangeLcl(averageRange, units, 3)
                );
            }


            var overallXbarUcl = xbarCLs.Sum() / xbarCLs.Count();
            var overallXbarLcl = xbarLCLs.Sum() / xbarLCLs.Count();
            // A negative lower limit is clamped to zero.
            overallXbarLcl = overallXbarLcl < 0 ? 0 : overallXbarLcl;

            // The y range is widened so both limit lines fall inside it. For example, points
            // between 1 and 3 with a UCL of 5.1 give a range up to 5.1.
            var minX = dataPoints.Select(x => x.Select(z => z.X).Min()).Min();
            var maxX = dataPoints.Select(x => x.Select(z => z.X).Max()).Max();
            var minY = dataPoints.Select(x => x.Select(z => z.Y).Min()).Min();
            var maxY = dataPoints.Select(x => x.Select(z => z.Y).Max()).Max();
            minY = Math.Min(minY, overallXbarLcl);
            maxY = Math.Max(maxY, overallXbarUcl);

            var chartXY = new ChartXY(minX, maxX, minY, maxY);

            // The separators and limit lines below read the axes' Minimum and Maximum, so they
            // must be built after this call.
            ChartManager.setIndigoLineStyle(plot, series, valueAxis, categoryAxis, chartXY, chartTitle: "LINE CHART");

            var lineSeriesListHorizontalLine = new List<LineSeries>();

            for (int i = 0; i < dataPoints.Count(); i++) {
                if (i != 0) {
                    // Each separator sits midway between the previous operator's last x and this
                    // operator's first x: 3 and 4 give 3.5. There is one fewer separator than
                    // there are operators.
                    var x = ((dataPoints[i].First().X) + (dataPoints[i - 1].Last().X)) / 2.0f;

                    var dataPoint = new List<DataPoint>();
                    dataPoint.Add(new DataPoint(x, ((LinearAxis)valueAxis).Minimum));
                    dataPoint.Add(new DataPoint(x, ((LinearAxis)valueAxis).Maximum));

                    var lineSeries = new LineSeries();
                    lineSeries.ItemsSource = dataPoint;

                    lineSeries.Color = ResourceManager.textBoxBorderColor;
                    lineSeries.StrokeThickness = 1;
                    lineSeries.MarkerType = OxyPlot.MarkerType.None;
                    lineSeries.LineStyle = OxyPlot.LineStyle.Dash;
                    lineSeries.TrackerFormatString = "{4:0.####}";
                    lineSeriesListHorizontalLine.Add(lineSeries);
                }
            }

            var seriesForUcl = new List<LineSeries>();

            // Index 0 is the UCL, 1 the center line and 2 the LCL; only the center line uses the
            // mean color. Each is a two-point line at its value, running from the x-axis Minimum
            // to its Maximum.
            for (int i = 0; i < 3; i++) {
                double value = 0;
                System.Windows.Media.Color color = ResourceManager.IndigoUclLclColor;

                string title = string.Empty;
                string trackerFormatString = string.Empty;

                switch (i) {
                    default: {
                            return;
                        }

                    case 0: {
                            value = overallXbarUcl;
                            title = "UCL " + overallXbarUcl.ToString("0.####");
                            trackerFormatString = "UCL {4:0.####}";
                            break;
                        }

                    case 1: {
                            value = averageRange;
                            color = ResourceManager.IndigoMeanColor;
                            title = "R " + averageRange.ToString("0.###");
                            trackerFormatString = "R {4:0.####}";
                            break;
                        }

                    case 2: {
                            value = overallXbarLcl;
                            title = "LCL " + overallXbarLcl.ToString("0.####");
                            trackerFormatString = "LCL {4:0.####}";
                            break;
                        }
                }

                var dataPoint = new List<DataPoint>();
                dataPoint.Add(new DataPoint(((LinearAxis)categoryAxis).Minimum, value));
                dataPoint.Add(new DataPoint(((LinearAxis)categoryAxis).Maximum, value));

                var lineSeries = new LineSeries();
                lineSeries.Title = title;
                lineSeries.ItemsSource = dataPoint;
                lineSeries.Color = color;
                lineSeries.StrokeThickness = 1;
                lineSeries.MarkerType = OxyPlot.MarkerType.None;
                lineSeries.LineStyle = OxyPlot.LineStyle.Dash;
                lineSeries.TrackerFormatString = trackerFormatString;
                seriesForUcl.Add(lineSeries);
            }

            // The title is the operator column name followed by Korean for "R chart". Only the
            // limit lines carry titles, so they are what the legend settings below lay out.
            plot.Title = userInputColumn.operators + "의 R 그래프";
            plot.TitleFontSize = 18;
            plot.Subtitle = String.Empty;
            plot.DefaultFontSize = 12;
            plot.LegendSymbolLength = 16;
            plot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            plot.LegendOrientation = LegendOrientation.Horizontal;
            plot.LegendBorderThickness = 0;
            plot.LegendMargin = 0;

            valueAxis.Title = "R";
            categoryAxis.Title = userInputColumn.partNumbers.Trim();
            categoryAxis.TextColor = ResourceManager.IndigoBackGroundColor;
            categoryAxis.AxisTitleDistance = 0;

            // Each operator's line takes the next color. Dequeue throws InvalidOperationException
            // if the queue holds fewer colors than there are operators. In the tracker, {3} is the
            // y-axis title, here "R".
            var runTimedataColorQueue = ResourceManager.getRuntimeDataColorQueue();

            foreach (var lineSeries in series) {
                var color = runTimedataColorQueue.Dequeue();

                lineSeries.MarkerStroke = color;
                lineSeries.Color = color;
                lineSeries.TrackerFormatString = "{3} : {4:0.####}";
            }

            // The add order sets the drawing layers: separators first, then limit lines, then the
            // data lines on top.
            foreach (var lineSeries in lineSeriesListHorizontalLine) {
                plot.Series.Add(lineSeries);
            }

            foreach (var lineSeries in seriesForUcl) {
                plot.Series.Add(lineSeries);
            }

            foreach (var lineSeries in series) {
                plot.Series.Add(lineSeries);
            }

            plot.Axes.Add(valueAxis);
            plot.Axes.Add(categoryAxis);
        }

        /// <summary>
        /// Box plot per operator of that operator's measurements pooled across parts, with outlier
        /// points and a line through one value per box. The box at x i is labelled with group i's
        /// first op name, which keeps category index and label aligned.
        /// </summary>
        private void setRightPlotDesign(
            UserInputColumn userInputColumn,
            IList<IList<OperatorInfo>> inputs) {
            var plot = rightPlot;
            var userInputs = inputs;

            var boxSeries = new BoxPlotSeries();
            // Add the scatter series containing outliers

            var lineSeries = new LineSeries();
            IList<ScatterPoint> scatterPoints = new List<ScatterPoint>();
            var scatterSeries = new ScatterSeries();

            var dataPoints = new List<DataPoint>();
            var boxPlotItems = new List<BoxPlotItem>();

            var valueAxis = new LinearAxis();
            var categoryAxis = new CategoryAxis();
            // The labels are rebuilt from scratch so that index i maps to group i.
            categoryAxis.Labels.Clear();

            for (int i = 0; i < userInputs.Count(); i++) {
                var op = userInputs[i];

                var dataCollection = new List<double>();

                foreach (var item in op) {
                    item.measurements.ToList().ForEach(z => { dataCollection.Add(z); });
                }

                // The helper gets scatterPoints by ref, and that one list is shared by all
                // operators; it later feeds the scatter series and the range calculation. Elements
                // 0 through 4 fill the whisker and box fields in order, and element 5 gives the y
                // of the connecting line.
                var fiveNumber = ChartManager.FiveNumberAndPointForBoxPlot(dataCollection, ref scatterPoints, 0);

                // Too few values are logged and the method returns. The plot is then left without
                // series or axes, including boxes already built for earlier operators.
                if (fiveNumber.Count() < 5) {
                    log.Error("FiveNumber의 아이템수가 충분하지 않습니다.");
                    return;
                }

                var boxPlotItem = new BoxPlotItem(
                    x: i,
                    lowerWhisker: fiveNumber.ElementAt(0),
                    boxBottom: fiveNumber.ElementAt(1),
                    median: fiveNumber.ElementAt(2),
                    boxTop: fiveNumber.ElementAt(3),
                    upperWhisker: fiveNumber.ElementAt(4)
                );

                boxPlotItems.Add(boxPlotItem);

                var lineDataPoint =
                    new DataPoint(
                        i,
                        fiveNumber.ElementAt(5)
                    );

                dataPoints.Add(lineDataPoint);

                categoryAxis.Labels.Add(op.First().op);
            }

            lineSeries.ItemsSource = dataPoints;

            boxPlotItems.ForEach(x => boxSeries.Items.Add(x));
            scatterSeries.ItemsSource = scatterPoints;

            // Set X - Y by maximum and minimum value
            var chartXY = ChartManager.ChartXYForBoxPlot(boxPlotItems, scatterPoints);

            // Unlike the other panels, this method adds no series or axes to plot itself; the
            // style call is handed all of them. Only the title font size, default font size and
            // category title are changed after it.
            ChartManager.setIndigoBoxChartAndLineStyle(
                plot,
                boxSeries,
                lineSeries,
                scatterSeries,
                valueAxis,
                categoryAxis,
                chartXY,
                chartTitle: userInputColumn.measurementData + " By " + userInputColumn.operators);

            plot.TitleFontSize = 18;
            plot.DefaultFontSize = 12;

            categoryAxis.Title = userInputColumn.operators;
        }

        /// <summary>
        /// Xbar chart: one line per operator of each part's mean measurement. It uses the same
        /// end-to-end x layout, separators and dashed limits as the R chart, with the mean of the
        /// operator means as the center line.
        /// </summary>
        private void setLowerLeftPlotDesign(
            UserInputColumn userInputColumn,
            IList<IList<OperatorInfo>> inputs) {
            var plot = lowerLeftPlot;
            var userInputs = inputs;

            var dataPoints = new List<IList<DataPoint>>();
            var series = new List<LineSeries>();

            var valueAxis = new LinearAxis();
            var categoryAxis = new LinearAxis();

            var offset = 0;

            foreach (var op in userInputs) {
                var opUnitDataPoints = new List<DataPoint>();

                for (int i = 0; i < op.Count(); i++) {
                    var unit = op[i];

                    // calculate plot X-axis value
                    var x = (op.ToList().FindIndex(z => z.partNumber.Equals(unit.partNumber))) + 1 + offset;

                    // The y value is the mean of the entry's measurements; an empty list gives 0 /
                    // 0 = NaN.
                    opUnitDataPoints.Add(
                        new DataPoint(
                            x,
                            unit.measurements.Sum() / (unit.measurements.Count)));

                    var count = op.Count() - 1;

                    if (i == count) {
                        offset = x;
                    }
                }

                dataPoints.Add(opUnitDataPoints);
            }

            foreach (var op in dataPoints) {
                var lineSeries = new LineSeries();
                lineSeries.ItemsSource = op;
                series.Add(lineSeries);
            }

            // Operator means weight each operator equally. Part means 10 and 12 for one operator
            // and 14 for another give 11 and 14, so the center line is 12.5, not the point average
            // of 12.
            var averageAveragePerOps = dataPoints
                .Select(x => x.Sum(z => z.Y) / x.Count())
                .ToList();

            var overallAverage = averageAveragePerOps.Sum() / averageAveragePerOps.Count();

            var rangesPerOp = new List<IList<double>>();

            foreach (var op in userInputs) {
                var rangeData = new List<double>();
                op.ToList().ForEach(x => rangeData.Add(x.measurements.Max() - x.measurements.Min()));
                rangesPerOp.Add(rangeData);
            }

            // The average range is pooled over every entry of every operator, as in the R chart,
            // and shared by all operators' limits.
            var averageRanges = rangesPerOp.Select(x => x.Select(z => z).Sum()).Sum()
                / rangesPerOp.Select(x => x.Count()).Sum();

            var xbarCLs = new List<double>();
            var xbarLCLs = new List<double>();

            // Each operator's subgroup size comes from its first entry's measurement count. The
            // indexes line up with averageAveragePerOps because both follow the order of
            // userInputs.
            var unitCounts = userInputs.Select(x => x.First().measurements.Count()).ToList();

            // Each operator's limits are centered on that operator's own mean, using the pooled
            // range. The plotted limits are the averages of these, and the LCL is then floored at
            // 0.
            for (int i = 0; i < averageAveragePerOps.Count(); i++) {
                var xbar = averageAveragePerOps[i];
                var unitCount = unitCounts[i];

                xbarCLs.Add(
                    QdaFormulas.getXbarRUcl(xbar, averageRanges, unitCount, 3)
                );
                xbarLCLs.Add(
                    QdaFormulas.getXbarRLcl(xbar, averageRanges, unitCount, 3)
                );
            }

            var overallXbarUcl = xbarCLs.Sum() / xbarCLs.Count();
            var overallXbarLcl = xbarLCLs.Sum() / xbarLCLs.Count();
            overallXbarLcl = overallXbarLcl < 0 ? 0 : overallXbarLcl;

            var minX = dataPoints.Select(x => x.Select(z => z.X).Min()).Min();
            var maxX = dataPoints.Select(x => x.Select(z => z.X).Max()).Max();
            var minY = dataPoints.Select(x => x.Select(z => z.Y).Min()).Min();
            var maxY = dataPoints.Select(x => x.Select(z => z.Y).Max()).Max();
            minY = Math.Min(minY, overallXbarLcl);
            maxY = Math.Max(maxY, overallXbarUcl);

            var chartXY = new ChartXY(minX, maxX, minY, maxY);

            ChartManager.setIndigoLineStyle(plot, series, valueAxis, categoryAxis, chartXY, chartTitle: "LINE CHART");

            var lineSeriesListHorizontalLine = new List<LineSeries>();

            // The separators sit between operators exactly as in the R chart, spanning the value
            // axis range left by the style call.
            for (int i = 0; i < dataPoints.Count(); i++) {
                if (i != 0) {
                    var x = ((dataPoints[i].First().X) + (dataPoints[i - 1].Last().X)) / 2.0f;

                    var dataPoint = new List<DataPoint>();
                    dataPoint.Add(new DataPoint(x, ((LinearAxis)valueAxis).Minimum));
                    dataPoint.Add(new DataPoint(x, ((LinearAxis)valueAxis).Maximum));

                    var lineSeries = new LineSeries();
                    lineSeries.ItemsSource = dataPoint;

                    lineSeries.Color = ResourceManager.textBoxBorderColor;
                    lineSeries.StrokeThickness = 1;
                    lineSeries.MarkerType = OxyPlot.MarkerType.None;
                    lineSeries.LineStyle = OxyPlot.LineStyle.Dash;
                    lineSeries.TrackerFormatString = "{4:0.####}";
                    lineSeriesListHorizontalLine.Add(lineSeries);
                }
            }

            // add series for ucl and lcl
            var seriesForUcl = new List<LineSeries>();

            // The same three dashed lines as the R chart, except the center line is overallAverage
            // rather than the average range.
            for (int i = 0; i < 3; i++) {
                double value = 0;
                System.Windows.Media.Color color = ResourceManager.IndigoUclLclColor;

                string title = string.Empty;
                string trackerFormatString = string.Empty;

                switch (i) {
                    default: {
                            return;
                        }

                    case 0: {
                            value = overallXbarUcl;
                            title = "UCL " + overallXbarUcl.ToString("0.####");
                            trackerFormatString = "UCL {4:0.####}";
                            break;
                        }

                    case 1: {
                            value = overallAverage;
                            color = ResourceManager.IndigoMeanColor;
                            title = "Xbar " + overallAverage.ToString("0.###");
                            trackerFormatString = "Xbar {4:0.####}";
                            break;
                        }

                    case 2: {
                            value = overallXbarLcl;
                            title = "LCL " + overallXbarLcl.ToString("0.####");
                            trackerFormatString = "LCL {4:0.####}";
                            break;
                        }
                }

                var dataPoint = new List<DataPoint>();
                dataPoint.Add(new DataPoint(((LinearAxis)categoryAxis).Minimum, value));
                dataPoint.Add(new DataPoint(((LinearAxis)categoryAxis).Maximum, value));

                var lineSeries = new LineSeries();
                lineSeries.Title = title;
                lineSeries.ItemsSource = dataPoint;
                lineSeries.Color = color;
                lineSeries.StrokeThickness = 1;
                lineSeries.MarkerType = OxyPlot.MarkerType.None;
                lineSeries.LineStyle = OxyPlot.LineStyle.Dash;
                lineSeries.TrackerFormatString = trackerFormatString;
                seriesForUcl.Add(lineSeries);
            }

            // The title is the operator column name followed by Korean for "Xbar chart"; the
            // y-axis title is Korean for "sample mean".
            plot.Title = userInputColumn.operators + "의 Xbar 그래프";
            plot.TitleFontSize = 18;
            plot.Subtitle = String.Empty;
            plot.DefaultFontSize = 12;
            plot.LegendSymbolLength = 16;
            plot.LegendPosition = OxyPlot.LegendPosition.TopRight;
            plot.LegendOrientation = LegendOrientation.Horizontal;
            plot.LegendBorderThickness = 0;
            plot.LegendMargin = 0;

            valueAxis.Title = "표본 평균";
            categoryAxis.Title = userInputColumn.partNumbers.Trim();
            categoryAxis.TextColor = ResourceManager.IndigoBackGroundColor;
            categoryAxis.AxisTitleDistance = 0;

            // Colors are dequeued one per operator line, so a queue shorter than the group count
            // makes Dequeue throw.
            var runTimedataColorQueue = ResourceManager.getRuntimeDataColorQueue();

            foreach (var lineSeries in series) {
                var color = runTimedataColorQueue.Dequeue();

                lineSeries.MarkerStroke = color;
                lineSeries.Color = color;
                lineSeries.TrackerFormatString = "{3} : {4:0.####}";
            }

            foreach (var lineSeries in lineSeriesListHorizontalLine) {
                plot.Series.Add(lineSeries);
            }

            foreach (var lineSeries in seriesForUcl) {
                plot.Series.Add(lineSeries);
            }

            foreach (var lineSeries in series) {
                plot.Series.Add(lineSeries);
            }

            plot.Axes.Add(valueAxis);
            plot.Axes.Add(categoryAxis);
        }

        /// <summary>
        /// Interaction plot: one line per operator of each part's mean. x is the part's 1-based
        /// index inside that operator's group, with no offset, so the operators overlay on the same
        /// part positions. Lines are titled with operator names and colored in group order.
        /// </summary>
        private void setLowerRightPlotDesign(
            UserInputColumn userInputColumn,
            IList<IList<OperatorInfo>> inputs) {
            var plot = lowerRightPlot;
            var userInputs = inputs;

            var dataPoints = new List<IList<DataPoint>>();
            var series = new List<LineSeries>();

            var valueAxis = new LinearAxis();
            var categoryAxis = new LinearAxis();

            foreach (var op in userInputs) {
                var opUnitDataPoints = new List<DataPoint>();
                foreach (var unit in op) {
                    // Parts P1, P2 and P3 land at 1, 2 and 3 for every operator; a repeated part
                    // number reuses its first index.
                    opUnitDataPoints.Add(
                        new DataPoint(
                            op.ToList().FindIndex(z => z.partNumber.Equals(unit.partNumber)) + 1,
                            (unit.measurements.Sum() / unit.measurements.Count)));
                }

                dataPoints.Add(opUnitDataPoints);
            }

            foreach (var op in dataPoints) {
                var lineSeries = new LineSeries();
                lineSeries.ItemsSource = op;
                series.Add(lineSeries);
            }

            // Unlike the R and Xbar panels, no limit lines widen the range; it covers the mean
            // points only.
            var minX = dataPoints.Select(x => x.Select(z => z.X).Min()).Min();
            var maxX = dataPoints.Select(x => x.Select(z => z.X).Max()).Max();
            var minY = dataPoints.Select(x => x.Select(z => z.Y).Min()).Min();
            var maxY = dataPoints.Select(x => x.Select(z => z.Y).Max()).Max();

            var chartXY = new ChartXY(minX, maxX, minY, maxY);

            // The title is Korean for "interaction", followed by the part and operator column
            // names.
            ChartManager.setIndigoLineStyle(plot, series, valueAxis, categoryAxis, chartXY, chartTitle: "교호작용 " + userInputColumn.partNumbers + " * " + userInputColumn.operators);

            plot.TitleFontSize = 18;
            plot.Subtitle = String.Empty;
            plot.DefaultFontSize = 12;
            plot.LegendSymbolLength = 40;

            valueAxis.Title = "평균";
            categoryAxis.Title = userInputColumn.partNumbers.Trim();

            var markerTypeQueue = new Queue<string>();
            var runTimedataColorQueue = ResourceManager.getRuntimeDataColorQueue();

            // Names come from each group's first op name, in group order. That is the same order
            // as series, so each line gets its own operator's name.
            foreach (var name in userInputs.Select(x => x.First().op).ToList()) {
                markerTypeQueue.Enqueue(name);
            }

            // In OxyPlot tracker text, {0} is the series title, {1} and {2} the x-axis title and x
            // value, and {3} and {4} the y-axis title and y value. Here they are shown over three
            // lines, with y to four decimals.
            var tooltipFormat = "{0}" + Environment.NewLine + "{1} : {2}" + Environment.NewLine + "{3} : {4:0.####}";

            // Titles and colors are dequeued in step, one pair per line. A color queue shorter
            // than the number of groups makes Dequeue throw.
            foreach (var lineSeries in series) {
                lineSeries.Title = markerTypeQueue.Dequeue();
                var runTimedataColorQueue2 = runTimedataColorQueue.Dequeue();

                lineSeries.MarkerStroke = runTimedataColorQueue2;
                lineSeries.Color = runTimedataColorQueue2;
                lineSeries.TrackerFormatString = tooltipFormat;
            }

            foreach (var lineSeries in series) {
                plot.Series.Add(lineSeries);
            }

            plot.Axes.Add(valueAxis);
            plot.Axes.Add(categoryAxis);
        }
    }
}
