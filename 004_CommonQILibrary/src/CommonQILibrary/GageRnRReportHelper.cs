using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using QI4A;
using QIEngineWrapper.Models;
using System.Text.RegularExpressions;

namespace CommonQILibrary
{
    /// <summary>
    /// Every member is static and works only on its arguments and on the HTML string passed to it
    /// by ref, so calls share no report state.
    /// </summary>
    public class GageRnRReportHelper
    {
        static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

	    /// <summary>
	    /// Chooses which of the three optional result objects feeds the detailed report from
	    /// gageStudyType and passes it on as dynamic, so member access in setChartResults binds at
	    /// runtime to whichever result class was chosen. Callers need to fill only the argument
	    /// that matches the study type, and the others may stay null. An unlisted study type falls
	    /// back to the crossed ANOVA results, as nonDestructiveANOVA does.
	    /// </summary>
	    public static string GetReport(GageStudyType gageStudyType,
                                       UserInputColumn userInputColumn,
                                       IList<IList<OperatorInfo>> operatorInfoList,
                                       GageRnROptions gageRnROptions,
									   GageRNRAnovaCrossedOutputContents gageRNRAnovaCrossedResults = null,
                                       GageRNRXbarROutputContents gageRNRXbarRResults = null,
                                       GageRNRAnovaNestedOutputContents gageRNRAnovaNestedResults = null)
        {
            // Declared dynamic so that one variable can hold any of the three result classes, and
            // the later calls resolve their member names against the actual object at runtime.
            dynamic engineOutputContents;

            switch (gageStudyType)
            {
                case GageStudyType.nonDestructiveANOVA:
                    engineOutputContents = gageRNRAnovaCrossedResults;
                    break;
                case GageStudyType.nonDestructiveXbarAndR:
                    engineOutputContents = gageRNRXbarRResults;
                    break;
                case GageStudyType.destructiveANOVA:
                    engineOutputContents = gageRNRAnovaNestedResults;
                    break;
                default:
                    engineOutputContents = gageRNRAnovaCrossedResults;
                    break;
            }

            return setChartResults(engineOutputContents, userInputColumn, gageStudyType, gageRnROptions);
        }

        /// <summary>
        /// Builds the complete detailed report for one study type. Inside each branch the order of
        /// the builder calls fixes the order in which they replace the marker. For crossed ANOVA
        /// that order is: the with-interaction table, then the optional without-interaction table,
        /// then variance components, then standard deviations.
        /// </summary>
        private static string setChartResults(dynamic engineOutputContents,
                                              UserInputColumn userInputColumn,
                                              GageStudyType gageStudyType,
                                              GageRnROptions gageRnROptions)
        {
            var htmlTXT = HTMLManager.GetHtmlForResultTable();
            // Remains null for any study type outside the three listed cases.
            string title = null;

            switch (gageStudyType)
            {
                case GageStudyType.nonDestructiveANOVA:
                    title = "Gage R&R Study - ANOVA Method";
                    break;
                case GageStudyType.nonDestructiveXbarAndR:
                    title = "Gage R&R Study - Xbar/R Method";
                    break;
                case GageStudyType.destructiveANOVA:
                    title = "Gage R&R Study - Nested ANOVA";
                    break;
            }

            // In a .NET pattern, braces that do not form a valid quantifier are matched literally,
            // so this finds the literal "@{title}" text; Regex.Replace replaces every occurrence
            // it finds.
            htmlTXT = Regex.Replace(htmlTXT, @"@{title}", title);

            if (gageStudyType == GageStudyType.nonDestructiveANOVA)
            {
				createInteractionAnovaWithTable(engineOutputContents, userInputColumn, ref htmlTXT);
                double num;
                if (double.TryParse(engineOutputContents.TableWithoutInteraction.Operators.DegreeOfFreedom, out num) && Convert.ToDouble(engineOutputContents.TableWithoutInteraction.Operators.DegreeOfFreedom) != 0)
                {
                    createInteractionAnovaWithoutTable(engineOutputContents, userInputColumn, ref htmlTXT);
                }

				// Both of the following tables read the interaction P value from
				// TableWithInteraction to decide whether the operator-by-part row appears, so they
				// show the same set of rows.
				createUpperGageRnRAnovaTable(engineOutputContents, userInputColumn, ref htmlTXT, gageRnROptions);

				createLowerGageRnRAnovaTable(engineOutputContents, userInputColumn, ref htmlTXT, gageRnROptions);
            }
            else if (gageStudyType == GageStudyType.nonDestructiveXbarAndR)
            {
				// Xbar/R results carry no ANOVA table, so only the two component tables are
				// written and no column names are needed.
				createUpperGageRnRXbarRTable(engineOutputContents, ref htmlTXT);

				createLowerGageRnRXbarRTable(engineOutputContents, ref htmlTXT, gageRnROptions);
            }
            else if (gageStudyType == GageStudyType.destructiveANOVA)
            {
				// The nested path produces a single ANOVA table, with parts grouped under
				// operators, ahead of the two component tables.
				createInteractionNestedAnovaWithoutTable(engineOutputContents, userInputColumn, ref htmlTXT);

				createUpperGageRnRNestedAnovaTable(engineOutputContents, userInputColumn, ref htmlTXT);

				createLowerGageRnRNestedAnovaTable(engineOutputContents, userInputColumn, ref htmlTXT, gageRnROptions);
            }

			return htmlTXT;
        }

		/// <summary>
		/// Builds the standard-deviation table for crossed ANOVA. Each component row holds the
		/// engine's SD string, then SD × studyVariation ("F5"), then SD ÷ total SD × 100 ("F2"),
		/// and, when tolerance is non-zero, study variation ÷ tolerance × 100 ("F5"). Example: SD
		/// 0.5, studyVariation 6, total SD 2 and tolerance 10 give "3.00000", "25.00" and
		/// "30.00000". Because the divisions are in double, a total SD of 0 yields NaN or infinity
		/// text instead of an exception.
		/// </summary>
		private static void createLowerGageRnRAnovaTable(GageRNRAnovaCrossedOutputContents results,
		                                                 UserInputColumn userInputColumn,
		                                                 ref string htmlTXT,
		                                                 GageRnROptions gageRnROptions)
		{
			var GageRNR = results.GageRNR;
			var studyVar = gageRnROptions.studyVariation;
			var tolerance = gageRnROptions.tolerance;

			// The header count has to match the values each row adds: five headers when tolerance
			// is non-zero, four when it is exactly 0, because the same tolerance test drops the
			// last cell of every row below.
			IList<string> header = new List<string>(tolerance != 0 ?
			                                        new[] { "Source", "StdDev (SD)", string.Format("Study Var ({0} x SD)", studyVar), "%Study Var (%SV)", "%Tolerance (SV/Toler)" } :
				                                        new[] { "Source", "StdDev (SD)", string.Format("Study Var ({0} x SD)", studyVar), "%Study Var (%SV)" });
			// Component rows go into varCompCol and detailCol, with detailCol holding all values
			// flat, row after row. The total row goes into its own pair of lists, which are passed
			// as the last two table arguments.
			var varCompCol = new List<string>();
			var detailCol = new List<string>();
			var totalVarCol = new List<string>();
			var totalDetailCol = new List<string>();

			// The loop index combined with the switch fixes the row order: total gage,
			// repeatability, reproducibility, operators, interaction, part-to-part, total
			// variation. Leading spaces in the labels indent sub-components within the Source
			// column.
			for (int i = 0; i < 7; i++)
			{
				switch (i)
				{
					case 0:
					varCompCol.Add("Total Gage R&R");
					detailCol.Add(GageRNR.TotalGageRNR.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						// In this position `continue` ends the loop iteration and skips the
						// tolerance cell. Nothing follows the switch inside the loop body, so it
						// has the same effect as break.
						continue;
					}
					detailCol.Add(((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) * studyVar) / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 1:
					varCompCol.Add(new string(' ', 2) + "Repeatability");
					detailCol.Add(GageRNR.Repeatability.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 2:
					varCompCol.Add(new string(' ', 2) + "Reproducibility");
					detailCol.Add(GageRNR.Reproducibility.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 3:
					// The operator row takes its label from the caller's operator column name and
					// is indented four spaces under reproducibility.
					varCompCol.Add(new string(' ', 4) + userInputColumn.operators);
					detailCol.Add(GageRNR.Operators.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.Operators.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.Operators.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.Operators.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 4:
					// The interaction row is left out when the component is missing, when its SD
					// is "*", or when its P value in TableWithInteraction is at or above
					// removeInteraction. For example, P 0.4 with a threshold of 0.25 drops the
					// row, and P 0.1 keeps it. Because || short-circuits, P is converted only when
					// the first two tests fail.
					if (GageRNR.SamplesCrossOperators == null ||
					    GageRNR.SamplesCrossOperators.StandardDeviation == "*" ||
					    Convert.ToDouble(results.TableWithInteraction.SamplesCrossOperators.P) >= gageRnROptions.removeInteraction)
					{
						continue;
					}
					// This label joins the operator and part column names with a bare "*", whereas
					// the variance-component table uses " * ".
					varCompCol.Add(new string(' ', 4) + userInputColumn.operators + "*" + userInputColumn.partNumbers);
					detailCol.Add(GageRNR.SamplesCrossOperators.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.SamplesCrossOperators.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.SamplesCrossOperators.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.SamplesCrossOperators.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 5:
					varCompCol.Add("Part-To-Part");
					detailCol.Add(GageRNR.PartToPart.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 6:
					// The total row's %Study Var divides total SD by itself, so it reads "100.00"
					// for any non-zero total SD.
					totalVarCol.Add("Total Variation");
					totalDetailCol.Add(GageRNR.TotalVariation.StandardDeviation);
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * studyVar).ToString("F5"));
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) /
					                    Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
				}
			}

			// No title is passed here, unlike the variance-component table, which is titled "Gage
			// R&R".
			var table = HTMLManager.createIncludeThTableHTML(header, varCompCol, detailCol, totalVarCol, totalDetailCol);
			// Replaces every occurrence of the marker with this table's HTML string.
			htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
		}

		/// <summary>
		/// Builds the variance-component table for crossed ANOVA. Variance and percentage strings
		/// are copied unchanged from the engine output with no arithmetic, so a "*" or blank value
		/// appears exactly as the engine supplied it.
		/// </summary>
		private static void createUpperGageRnRAnovaTable(GageRNRAnovaCrossedOutputContents results,
		                                                 UserInputColumn userInputColumn,
		                                                 ref string htmlTXT,
		                                                 GageRnROptions gageRnROptions)
		{
			var GageRNR = results.GageRNR;
			IList<string> header = new List<string>(new[] { "Source", "VarComp", "%Contribution (of VarComp)" });
			var sourceCol = new List<string>();
			var detailCol = new List<string>();
			var totalCol = new List<string>();
			var totalDetailCol = new List<string>();

			// Rows follow the same order and indentation as the standard-deviation table, so
			// corresponding rows of the two tables line up by position.
			for (int i = 0; i < 7; i++)
			{
				switch (i)
				{
					case 0:
					sourceCol.Add("Total Gage R&R");
					detailCol.Add(GageRNR.TotalGageRNR.Variance);
					detailCol.Add(GageRNR.TotalGageRNR.VariacePercentage);
					break;
					case 1:
					sourceCol.Add(new string(' ', 2) + "Repeatability");
					detailCol.Add(GageRNR.Repeatability.Variance);
					detailCol.Add(GageRNR.Repeatability.VariacePercentage);
					break;
					case 2:
					sourceCol.Add(new string(' ', 2) + "Reproducibility");
					detailCol.Add(GageRNR.Reproducibility.Variance);
					detailCol.Add(GageRNR.Reproducibility.VariacePercentage);
					break;
					case 3:
					sourceCol.Add(new string(' ', 4) + userInputColumn.operators);
					detailCol.Add(GageRNR.Operators.Variance);
					detailCol.Add(GageRNR.Operators.VariacePercentage);
					break;
					case 4:
					// Applies the same exclusion rule as the standard-deviation table, but tests
					// Variance for "*" instead of StandardDeviation.
					if (GageRNR.SamplesCrossOperators == null ||
					    GageRNR.SamplesCrossOperators.Variance == "*" ||
					    Convert.ToDouble(results.TableWithInteraction.SamplesCrossOperators.P) >= gageRnROptions.removeInteraction)
					{
						continue;
					}
					sourceCol.Add(new string(' ', 4) + userInputColumn.operators + " * " + userInputColumn.partNumbers);
					detailCol.Add(GageRNR.SamplesCrossOperators.Variance);
					detailCol.Add(GageRNR.SamplesCrossOperators.VariacePercentage);
					break;
					case 5:
					sourceCol.Add("Part-To-Part");
					detailCol.Add(GageRNR.PartToPart.Variance);
					detailCol.Add(GageRNR.PartToPart.VariacePercentage);
					break;
					case 6:
					totalCol.Add("Total Variation");
					totalDetailCol.Add(GageRNR.TotalVariation.Variance);
					totalDetailCol.Add(GageRNR.TotalVariation.VariacePercentage);
					break;
				}
			}

			var table = HTMLManager.createIncludeThTableHTML(header, sourceCol, detailCol, totalCol, totalDetailCol, "Gage R&R");
			htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
		}

		/// <summary>
		/// Builds the two-way ANOVA table with interaction. It has four source rows plus a Total
		/// row, and DF, SS, MS, F and P are copied as strings. A null goes into each cell the
		/// source does not have, which keeps every row at five value cells to match the five
		/// headers after "Source".
		/// </summary>
		private static void createInteractionAnovaWithTable(GageRNRAnovaCrossedOutputContents results,
		                                                    UserInputColumn userInputColumn,
		                                                    ref string htmlTXT)
		{
			var Samples = results.TableWithInteraction.Samples;
			var Operators = results.TableWithInteraction.Operators;
			var SamplesCrossOperators = results.TableWithInteraction.SamplesCrossOperators;
			var Repeatability = results.TableWithInteraction.Repeatability;
			var Total = results.TableWithInteraction.Total;

			IList<string> header = new List<string>(new[] { "Source", "DF", "SS", "MS", "F", "P" });
			var sourceCol = new List<string>();
			var detailCol = new List<string>();
			var totalCol = new List<string>();
			var totalDetailCol = new List<string>();

			for (int i = 0; i < 5; i++)
			{
				switch (i)
				{
					case 0:
					// Row labels come from the caller's column names rather than fixed text.
					sourceCol.Add(userInputColumn.partNumbers);
					detailCol.Add(Samples.DegreeOfFreedom);
					detailCol.Add(Samples.SumOfSquares);
					detailCol.Add(Samples.MeanSquares);
					detailCol.Add(Samples.F);
					detailCol.Add(Samples.P);
					break;
					case 1:
					sourceCol.Add(userInputColumn.operators);
					detailCol.Add(Operators.DegreeOfFreedom);
					detailCol.Add(Operators.SumOfSquares);
					detailCol.Add(Operators.MeanSquares);
					detailCol.Add(Operators.F);
					detailCol.Add(Operators.P);
					break;
					case 2:
					// This interaction label puts the part name first, while the component tables
					// put the operator name first.
					sourceCol.Add(userInputColumn.partNumbers + " * " + userInputColumn.operators);
					detailCol.Add(SamplesCrossOperators.DegreeOfFreedom);
					detailCol.Add(SamplesCrossOperators.SumOfSquares);
					detailCol.Add(SamplesCrossOperators.MeanSquares);
					detailCol.Add(SamplesCrossOperators.F);
					detailCol.Add(SamplesCrossOperators.P);
					break;
					case 3:
					sourceCol.Add("Repeatability");
					detailCol.Add(Repeatability.DegreeOfFreedom);
					detailCol.Add(Repeatability.SumOfSquares);
					detailCol.Add(Repeatability.MeanSquares);
					// Repeatability has no F or P value, so those two cells are null placeholders.
					detailCol.Add(null);
					detailCol.Add(null);
					break;
					case 4:
					totalCol.Add("Total");
					totalDetailCol.Add(Total.DegreeOfFreedom);
					totalDetailCol.Add(Total.SumOfSquares);
					// Total has no MS, F or P value, so those three cells are null placeholders.
					totalDetailCol.Add(null);
					totalDetailCol.Add(null);
					totalDetailCol.Add(null);
					break;
				}
			}

			var table = HTMLManager.createIncludeThTableHTML(header, sourceCol, detailCol, totalCol, totalDetailCol, "Two-Way ANOVA Table With Interaction");
			htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
		}

		/// <summary>
		/// Builds the same two-way layout without the interaction row. setChartResults calls it
		/// only when this table's operator DF is a non-zero number.
		/// </summary>
		private static void createInteractionAnovaWithoutTable(GageRNRAnovaCrossedOutputContents results,
		                                                       UserInputColumn userInputColumn,
		                                                       ref string htmlTXT)
		{
			var Samples = results.TableWithoutInteraction.Samples;
			var Operators = results.TableWithoutInteraction.Operators;
			var Repeatability = results.TableWithoutInteraction.Repeatability;
			var Total = results.TableWithoutInteraction.Total;

			IList<string> header = new List<string>(new[] { "Source", "DF", "SS", "MS", "F", "P" });
			var sourceCol = new List<string>();
			var detailCol = new List<string>();
			var totalCol = new List<string>();
			var totalDetailCol = new List<string>();

			for (int i = 0; i < 4; i++)
			{
				switch (i)
				{
					case 0:
					sourceCol.Add(userInputColumn.partNumbers);
					detailCol.Add(Samples.DegreeOfFreedom);
					detailCol.Add(Samples.SumOfSquares);
					detailCol.Add(Samples.MeanSquares);
					detailCol.Add(Samples.F);
					detailCol.Add(Samples.P);
					break;
					case 1:
					sourceCol.Add(userInputColumn.operators);
					detailCol.Add(Operators.DegreeOfFreedom);
					detailCol.Add(Operators.SumOfSquares);
					detailCol.Add(Operators.MeanSquares);
					detailCol.Add(Operators.F);
					detailCol.Add(Operators.P);
					break;
					case 2:
					sourceCol.Add("Repeatability");
					detailCol.Add(Repeatability.DegreeOfFreedom);
					detailCol.Add(Repeatability.SumOfSquares);
					detailCol.Add(Repeatability.MeanSquares);
					detailCol.Add(null);
					detailCol.Add(null);
					break;
					case 3:
					totalCol.Add("Total");
					totalDetailCol.Add(Total.DegreeOfFreedom);
					totalDetailCol.Add(Total.SumOfSquares);
					totalDetailCol.Add(null);
					totalDetailCol.Add(null);
					totalDetailCol.Add(null);
					break;
				}
			}

			var table = HTMLManager.createIncludeThTableHTML(header, sourceCol, detailCol, totalCol, totalDetailCol, "Two-Way ANOVA Table Without Interaction");
			htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
		}

		/// <summary>
		/// Builds the nested ANOVA table with the rows operators, parts within operators,
		/// repeatability and total, using the same null placeholders as the crossed tables. It is
		/// inserted without a title.
		/// </summary>
		private static void createInteractionNestedAnovaWithoutTable(GageRNRAnovaNestedOutputContents results,
		                                                             UserInputColumn userInputColumn,
		                                                             ref string htmlTXT)
		{
			var Operators = results.Table.Operators;
			var SamplesOnOperators = results.Table.SamplesOnOperators;
			var Repeatability = results.Table.Repeatability;
			var Total = results.Table.Total;

			IList<string> header = new List<string>(new[] { "Source", "DF", "SS", "MS", "F", "P" });
			var sourceCol = new List<string>();
			var detailCol = new List<string>();
			var totalCol = new List<string>();
			var totalDetailCol = new List<string>();

			for (int i = 0; i < 4; i++)
			{
				switch (i)
				{
					case 0:
					sourceCol.Add(userInputColumn.operators);
					detailCol.Add(Operators.DegreeOfFreedom);
					detailCol.Add(Operators.SumOfSquares);
					detailCol.Add(Operators.MeanSquares);
					detailCol.Add(Operators.F);
					detailCol.Add(Operators.P);
					break;
					case 1:
					// The part label carries the operator name in parentheses to show that parts
					// are grouped under operators.
					sourceCol.Add(userInputColumn.partNumbers + " (" + userInputColumn.operators + ")");
					detailCol.Add(SamplesOnOperators.DegreeOfFreedom);
					detailCol.Add(SamplesOnOperators.SumOfSquares);
					detailCol.Add(SamplesOnOperators.MeanSquares);
					detailCol.Add(SamplesOnOperators.F);
					detailCol.Add(SamplesOnOperators.P);
					break;
					case 2:
					sourceCol.Add("Repeatability");
					detailCol.Add(Repeatability.DegreeOfFreedom);
					detailCol.Add(Repeatability.SumOfSquares);
					detailCol.Add(Repeatability.MeanSquares);
					detailCol.Add(null);
					detailCol.Add(null);
					break;
					case 3:
					totalCol.Add("Total");
					totalDetailCol.Add(Total.DegreeOfFreedom);
					totalDetailCol.Add(Total.SumOfSquares);
					totalDetailCol.Add(null);
					totalDetailCol.Add(null);
					totalDetailCol.Add(null);
					break;
				}
			}

			var table = HTMLManager.createIncludeThTableHTML(header, sourceCol, detailCol, totalCol, totalDetailCol);
			htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
		}

		/// <summary>
		/// Builds the variance-component table for nested results. It has no operator or
		/// interaction rows, and the part-to-part component appears as a sub-row of reproducibility
		/// instead of as its own top-level source.
		/// </summary>
		private static void createUpperGageRnRNestedAnovaTable(GageRNRAnovaNestedOutputContents results,
		                                                       UserInputColumn userInputColumn,
		                                                       ref string htmlTXT)
		{
			var GageRNR = results.GageRNR;
			IList<string> header = new List<string>(new[] { "Source", "VarComp", "%Contribution (of VarComp)" });
			var sourceCol = new List<string>();
			var detailCol = new List<string>();
			var totalCol = new List<string>();
			var totalDetailCol = new List<string>();

			for (int i = 0; i < 6; i++)
			{
				switch (i)
				{
					case 0:
					sourceCol.Add("Total Gage R&R");
					detailCol.Add(GageRNR.TotalGageRNR.Variance);
					detailCol.Add(GageRNR.TotalGageRNR.VariacePercentage);
					break;
					case 1:
					sourceCol.Add(new string(' ', 2) + "Repeatability");
					detailCol.Add(GageRNR.Repeatability.Variance);
					detailCol.Add(GageRNR.Repeatability.VariacePercentage);
					break;
					case 2:
					sourceCol.Add(new string(' ', 2) + "Reproducibility");
					detailCol.Add(GageRNR.Reproducibility.Variance);
					detailCol.Add(GageRNR.Reproducibility.VariacePercentage);
					break;
					case 3:
					// The part-to-part component takes the nested "part (operator)" label and is
					// indented four spaces, the same depth as an operator row in the crossed
					// table.
					sourceCol.Add(new string(' ', 4) + userInputColumn.partNumbers + " (" + userInputColumn.operators + ")");
					detailCol.Add(GageRNR.PartToPart.Variance);
					detailCol.Add(GageRNR.PartToPart.VariacePercentage);
					break;
					case 4:
					totalCol.Add("Total Variation");
					totalDetailCol.Add(GageRNR.TotalVariation.Variance);
					totalDetailCol.Add(GageRNR.TotalVariation.VariacePercentage);
					break;
				}
			}

			var table = HTMLManager.createIncludeThTableHTML(header, sourceCol, detailCol, totalCol, totalDetailCol, "Gage R&R");
			htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
		}

		/// <summary>
		/// Builds the standard-deviation table for nested results. It uses the same per-row
		/// formulas and tolerance rule as the crossed version but has five rows, with part-to-part
		/// labelled as nested.
		/// </summary>
		private static void createLowerGageRnRNestedAnovaTable(GageRNRAnovaNestedOutputContents results,
		                                                       UserInputColumn userInputColumn,
		                                                       ref string htmlTXT,
		                                                       GageRnROptions gageRnROptions)
		{
			var GageRNR = results.GageRNR;
			var studyVar = gageRnROptions.studyVariation;
			var tolerance = gageRnROptions.tolerance;

			IList<string> header = new List<string>(tolerance != 0 ?
			                                        new[] { "Source", "StdDev (SD)", string.Format("Study Var ({0} x SD)", studyVar), "%Study Var (%SV)", "%Tolerance (SV/Toler)" } :
				                                        new[] { "Source", "StdDev (SD)", string.Format("Study Var ({0} x SD)", studyVar), "%Study Var (%SV)" });
			var varCompCol = new List<string>();
			var detailCol = new List<string>();
			var totalVarCol = new List<string>();
			var totalDetailCol = new List<string>();

			for (int i = 0; i < 5; i++)
			{
				switch (i)
				{
					case 0:
					varCompCol.Add("Total Gage R&R");
					detailCol.Add(GageRNR.TotalGageRNR.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 1:
					varCompCol.Add(new string(' ', 2) + "Repeatability");
					detailCol.Add(GageRNR.Repeatability.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 2:
					varCompCol.Add(new string(' ', 2) + "Reproducibility");
					detailCol.Add(GageRNR.Reproducibility.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 3:
					// This uses the same nested label and indentation as the variance-component
					// table, so the two tables match row for row.
					varCompCol.Add(new string(' ', 4) + userInputColumn.partNumbers + " (" + userInputColumn.operators + ")");
					detailCol.Add(GageRNR.PartToPart.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
					case 4:
					totalVarCol.Add("Total Variation");
					totalDetailCol.Add(GageRNR.TotalVariation.StandardDeviation);
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * studyVar).ToString("F5"));
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) /
					                    Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
				}
			}

			var table = HTMLManager.createIncludeThTableHTML(header, varCompCol, detailCol, totalVarCol, totalDetailCol);
			htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
		}

		/// <summary>
		/// Builds the variance-component table for Xbar/R results with four components and a total.
		/// Values are copied as strings, and the part-to-part row sits at top level.
		/// </summary>
		private static void createUpperGageRnRXbarRTable(GageRNRXbarROutputContents results, ref string htmlTXT)
        {
            var GageRNR = results.GageRNR;
			IList<string> header = new List<string>(new[] { "Source", "VarComp", "%Contribution (of VarComp)" });
			var sourceCol = new List<string>();
			var detailCol = new List<string>();
			var totalCol = new List<string>();
			var totalDetailCol = new List<string>();

			for (int i = 0; i < 5; i++)
			{
				switch (i)
				{
					case 0:
						sourceCol.Add("Total Gage R&R");
						detailCol.Add(GageRNR.TotalGageRNR.Variance);
						detailCol.Add(GageRNR.TotalGageRNR.VariacePercentage);
						break;
					case 1:
						sourceCol.Add(new string(' ', 2) + "Repeatability");
						detailCol.Add(GageRNR.Repeatability.Variance);
						detailCol.Add(GageRNR.Repeatability.VariacePercentage);
						break;
					case 2:
						sourceCol.Add(new string(' ', 2) + "Reproducibility");
						detailCol.Add(GageRNR.Reproducibility.Variance);
						detailCol.Add(GageRNR.Reproducibility.VariacePercentage);
						break;
					case 3:
						sourceCol.Add("Part-To-Part");
						detailCol.Add(GageRNR.PartToPart.Variance);
						detailCol.Add(GageRNR.PartToPart.VariacePercentage);
						break;
					case 4:
						totalCol.Add("Total Variation");
						totalDetailCol.Add(GageRNR.TotalVariation.Variance);
						totalDetailCol.Add(GageRNR.TotalVariation.VariacePercentage);
						break;
				}
			}

			var table = HTMLManager.createIncludeThTableHTML(header, sourceCol, detailCol, totalCol, totalDetailCol, "Gage R&R");
			htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
        }

		/// <summary>
		/// Builds the standard-deviation table for Xbar/R results. It uses the same formulas and
		/// the same tolerance-dependent fifth column as the other two variants, and its rows are
		/// fixed, so no column names are needed.
		/// </summary>
		private static void createLowerGageRnRXbarRTable(GageRNRXbarROutputContents results,
		                                                 ref string htmlTXT,
		                                                 GageRnROptions gageRnROptions)
        {
            var GageRNR = results.GageRNR;
			var studyVar = gageRnROptions.studyVariation;
			var tolerance = gageRnROptions.tolerance;

			IList<string> header = new List<string>(tolerance != 0 ?
			                                        new[] { "Source", "StdDev (SD)", string.Format("Study Var ({0} x SD)", studyVar), "%Study Var (%SV)", "%Tolerance (SV/Toler)" } :
			                                        new[] { "Source", "StdDev (SD)", string.Format("Study Var ({0} x SD)", studyVar), "%Study Var (%SV)" });
			var varCompCol = new List<string>();
			var detailCol = new List<string>();
			var totalVarCol = new List<string>();
			var totalDetailCol = new List<string>();

			for (int i = 0; i < 5; i++)
			{
				switch (i)
				{
				case 0:
					varCompCol.Add("Total Gage R&R");
					detailCol.Add(GageRNR.TotalGageRNR.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.TotalGageRNR.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
				case 1:
					varCompCol.Add(new string(' ', 2) + "Repeatability");
					detailCol.Add(GageRNR.Repeatability.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.Repeatability.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
				case 2:
					varCompCol.Add(new string(' ', 2) + "Reproducibility");
					detailCol.Add(GageRNR.Reproducibility.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.Reproducibility.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
				case 3:
					varCompCol.Add("Part-To-Part");
					detailCol.Add(GageRNR.PartToPart.StandardDeviation);
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) * studyVar).ToString("F5"));
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) /
					               Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					detailCol.Add((Convert.ToDouble(GageRNR.PartToPart.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
				case 4:
					totalVarCol.Add("Total Variation");
					totalDetailCol.Add(GageRNR.TotalVariation.StandardDeviation);
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * studyVar).ToString("F5"));
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) /
					                    Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * 100).ToString("F2"));
					if (tolerance == 0)
					{
						continue;
					}
					totalDetailCol.Add((Convert.ToDouble(GageRNR.TotalVariation.StandardDeviation) * studyVar / Convert.ToDouble(tolerance) * 100).ToString("F5"));
					break;
				}
			}

			var table = HTMLManager.createIncludeThTableHTML(header, varCompCol, detailCol, totalVarCol, totalDetailCol);
            htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", table.ToString());
		}

        /// <summary>
        /// Returns the same three titles that setChartResults writes. An unlisted study type gets
        /// the ANOVA title here, whereas setChartResults leaves the title null.
        /// </summary>
        public static string GetReportTitle(GageStudyType gageStudyType)
        {
            switch (gageStudyType)
            {
                case GageStudyType.nonDestructiveXbarAndR:
                    return "Gage R&R Study - Xbar/R Method";
                case GageStudyType.destructiveANOVA:
                    return "Gage R&R Study - Nested ANOVA";
                default:
                    return "Gage R&R Study - ANOVA Method";
            }
        }

        /// <summary>
        /// Entry point that takes a study-option model instead of a ready GageRnROptions. Each
        /// option's Value text is parsed: a missing option, a missing Value or non-numeric text
        /// leaves studyVariation and removeInteraction at GageRnROptions' own defaults, while
        /// tolerance becomes 0, which removes the %Tolerance column. Each `as` cast is non-null
        /// only for the class engineOutputContents actually is, so GetReport finds data only when
        /// the study type matches the object.
        /// </summary>
        public static string GenerateReportResult(GageStudyType gageStudyType, object engineOutputContents,
                                                  IList<IList<OperatorInfo>> operatorInfoList,
                                                  UserInputColumn userInputColumn,
                                                  CommonQILibrary.Models.GageRnRStudyOption options)
        {
            var gageRnROptions = new GageRnROptions();
            double value;
            // The ?. chains turn an absent option into a null string, and double.TryParse returns
            // false for null, so a missing option counts as a failed parse.
            if (double.TryParse(options?.StudyVariation?.Value, out value)) gageRnROptions.studyVariation = value;
            if (double.TryParse(options?.RemoveInteraction?.Value, out value)) gageRnROptions.removeInteraction = value;
            gageRnROptions.tolerance = double.TryParse(options?.Tolerance?.Value, out value) ? value : 0;

            return GetReport(gageStudyType, userInputColumn, operatorInfoList, gageRnROptions,
                             engineOutputContents as GageRNRAnovaCrossedOutputContents,
                             engineOutputContents as GageRNRXbarROutputContents,
                             engineOutputContents as GageRNRAnovaNestedOutputContents);
        }

        /// <summary>
        /// Builds the crossed ANOVA summary and then adds a sentence about the interaction term.
        /// The sentence is added only when the interaction entry exists and its P value parses. It
        /// states P, the sign "≥" or "&lt;" relative to removeInteraction, and whether the term is
        /// removed or included. For example, P 0.4 with a threshold of 0.25 gives "≥" and the
        /// remove wording, the same ≥ rule the detailed tables use to drop the row.
        /// </summary>
        public static string createGageRnRResultANOVAHTML(int numberOfOperators, int numberOfTrials, double tolerance, double studyVariation,
                                                          double removeInteraction, GageRNRAnovaCrossedOutputContents results)
        {
            var html = createGageRnRResultHTML(GageStudyType.nonDestructiveANOVA, numberOfOperators, numberOfTrials, tolerance, studyVariation, results);
            double p;
            if (results.TableWithInteraction?.SamplesCrossOperators != null &&
                double.TryParse(results.TableWithInteraction.SamplesCrossOperators.P, out p))
            {
                var text = string.Format("부품*측정자 교호작용의 유의확률(P) {0} {1} {2} 이므로 교호작용 항을 {3}.", p,
                    p >= removeInteraction ? "≥" : "<", removeInteraction, p >= removeInteraction ? "제거한다" : "포함한다");
                // The sentence goes wherever the marker still remains in the summary HTML built
                // above.
                html = Regex.Replace(html, @"<div id=""next""></div>", HTMLManager.createResultTextHTML(new[] { text }).ToString());
            }
            return html;
        }

        /// <summary>
        /// Summary for Xbar/R results. No interaction sentence is added for this method.
        /// </summary>
        public static string createGageRnRResultXbarRHTML(int numberOfOperators, int numberOfTrials, double tolerance, double studyVariation,
                                                          double removeInteraction, GageRNRXbarROutputContents results)
        {
            return createGageRnRResultHTML(GageStudyType.nonDestructiveXbarAndR, numberOfOperators, numberOfTrials, tolerance, studyVariation, results);
        }

        /// <summary>
        /// Summary for nested ANOVA results. No interaction sentence is added for this method.
        /// </summary>
        public static string createGageRnRNestedANOVAResultHTML(int numberOfOperators, int numberOfTrials, double tolerance, double studyVariation,
                                                                double removeInteraction, GageRNRAnovaNestedOutputContents results)
        {
            return createGageRnRResultHTML(GageStudyType.destructiveANOVA, numberOfOperators, numberOfTrials, tolerance, studyVariation, results);
        }

        // 요약 보고서: 변동 요인별 표준편차 표(상세 보고서의 표와 같음), 측정자 수/측정 횟수/구별 범주 수, 판정과 결론
        private static string createGageRnRResultHTML(GageStudyType gageStudyType, int numberOfOperators, int numberOfTrials,
                                                      double tolerance, double studyVariation, dynamic results)
        {
            // The summary starts from the same template as the detailed report, with the title
            // taken from GetReportTitle.
            var htmlTXT = Regex.Replace(HTMLManager.GetHtmlForResultTable(), @"@{title}", GetReportTitle(gageStudyType));
            var gageRnROptions = new GageRnROptions { studyVariation = studyVariation, tolerance = tolerance };
            // Fixed Korean column labels stand in for user column names, so summary row labels do
            // not depend on caller input.
            var userInputColumn = new UserInputColumn { partNumbers = "부품번호", operators = "측정자", measurementData = "측정데이터" };
            // Only the standard-deviation table is written. The explicit casts turn the dynamic
            // results into the class each builder expects, and an object of another class fails
            // the conversion at runtime.
            switch (gageStudyType)
            {
                case GageStudyType.nonDestructiveXbarAndR:
                    createLowerGageRnRXbarRTable((GageRNRXbarROutputContents)results, ref htmlTXT, gageRnROptions);
                    break;
                case GageStudyType.destructiveANOVA:
                    createLowerGageRnRNestedAnovaTable((GageRNRAnovaNestedOutputContents)results, userInputColumn, ref htmlTXT, gageRnROptions);
                    break;
                default:
                    createLowerGageRnRAnovaTable((GageRNRAnovaCrossedOutputContents)results, userInputColumn, ref htmlTXT, gageRnROptions);
                    break;
            }

            // Gage R&R as a percentage of total variation, rounded to two decimals by
            // getGageRnRValue.
            double gageRnR = getGageRnRValue(results, 0);
            int ndc = QdaFormulas.CalculateNdcValue(1.41 * (Convert.ToDouble((string)results.GageRNR.PartToPart.StandardDeviation) /
                                                            Convert.ToDouble((string)results.GageRNR.TotalGageRNR.StandardDeviation)));
            var info = string.Format("측정자 수: {0}, 측정 횟수: {1}, 구별 범주 수(ndc): {2}", numberOfOperators, numberOfTrials, ndc);
            htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", HTMLManager.createResultTextHTML(new[] { info }).ToString());

            // Below 10 gives the first verdict, from 10 up to but not including 30 gives the
            // conditional one, and 30 or above gives the last. A value of exactly 10 therefore
            // falls into the middle band, as does 25.
            string judgement = gageRnR < 10 ? "적합" : gageRnR < 30 ? "조건부 적합" : "부적합";
            var conclusion = string.Format("측정 항목의 R&R(반복성/재현성)은 총 변동 대비 {0}% 으로 {1}.", gageRnR, judgement);
            // createResultsTableHTML's result is passed directly as the replacement text. Unlike
            // the other insertions, there is no ToString call here.
            htmlTXT = Regex.Replace(htmlTXT, @"<div id=""next""></div>", HTMLManager.createResultsTableHTML(conclusion));
            return htmlTXT;
        }

        /// <summary>
        /// Groups three parallel input lists, matched by index, into one OperatorInfo per distinct
        /// operator and part pair. Pairs are listed in order of first appearance, and each pair's
        /// measurements keep their input order. Example: operators A, A, B, parts 1, 1, 1 and
        /// values 2.0, 2.1, 1.9 give (A,1) with [2.0, 2.1] and (B,1) with [1.9]. Both passes scan
        /// the growing list for each row, so the work grows with rows × distinct pairs.
        /// </summary>
        public static IList<OperatorInfo> createOperatorInfo(IList<string> partNumberData, IList<string> operatorsData, IList<string> measurementData)
        {
            var operatorInfoList = new List<OperatorInfo>();
			// The row count comes from measurementData, so the operator and part lists must hold
			// at least as many entries or indexing them fails. Empty input returns an empty list.
			var count = measurementData.Count();

            for (var i = 0; i < count; i++)
            {
                var operatorInfo = new OperatorInfo();
                operatorInfo.op = operatorsData[i];
                operatorInfo.partNumber = partNumberData[i];
                // First pass: a new pair is added only if no existing entry has the same operator
                // and part. A repeated pair's freshly built OperatorInfo is discarded.
                if (operatorInfoList.Where(x => x.op.Equals(operatorInfo.op) && x.partNumber == operatorInfo.partNumber).Count() == 0)
                {
                    operatorInfo.measurements = new List<double>();
                    operatorInfoList.Add(operatorInfo);
                }
            }

            for (var i = 0; i < count; i++)
            {
                var op = operatorsData[i];
                var partNumber = partNumberData[i];
                var value = Convert.ToDouble(measurementData[i]);
                // Second pass: Single is guaranteed one match because the first pass created
                // exactly one entry for every pair that occurs in the input.
                operatorInfoList.Where(x => x.op.Equals(op) && x.partNumber == partNumber).Single().measurements.Add(value);
            }

            return operatorInfoList;
        }

        /// <summary>
        /// Returns total gage SD ÷ total variation SD × 100, rounded to two decimals with
        /// Math.Round's default midpoint-to-even rule. Example: 0.5 and 2 give 25. The member names
        /// are resolved at runtime, so any result class exposing GageRNR.TotalGageRNR and
        /// GageRNR.TotalVariation works.
        /// </summary>
        public static double getGageRnRValue(dynamic results, double confidenceLevel)
        {
            return Math.Round(100 * (Convert.ToDouble(results.GageRNR.TotalGageRNR.StandardDeviation) /
                    Convert.ToDouble(results.GageRNR.TotalVariation.StandardDeviation)), 2);
        }
	}
}
