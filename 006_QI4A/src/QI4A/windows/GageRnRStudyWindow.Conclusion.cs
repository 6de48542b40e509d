/*
 * Builds the Korean conclusion text for a gage R&R study from one of three result types: crossed
 * ANOVA, nested ANOVA, or X-bar/R. It grades the R&R percentage against 10 and 30. It then names
 * the number of distinct categories, repeatability and reproducibility where they need
 * improvement. Crossed ANOVA results also get the ANOVA conclusion appended.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using OxyPlot.Series;
using OxyPlot.Wpf;
using OxyPlot;
using CommonQILibrary;
using OxyPlot.Axes;
using QIEngineWrapper.Models;
using QIEngineWrapper;
using Point = System.Windows.Point;
using MathNet.Numerics.Distributions;
using unvell.ReoGrid;

namespace QI4A
{
    /// <summary>
    /// GageRnRStudyWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GageRnRStudyWindow : Window
    {
        private string getConclusionString(double gageRnR, GageRNRAnovaCrossedOutputContents gageRNRAnovaCrossedResults = null, GageRNRAnovaNestedOutputContents gageRNRAnovaNestedResults = null, GageRNRXbarROutputContents gageRNRXbarRResults = null)
        {
            var conclusionString = "";
            // The first non-null argument wins. Late binding lets all three types share the
            // GageRNR member path, so if all three are null, the member access below throws.
            dynamic gageRnRResults = gageRNRAnovaCrossedResults ?? (dynamic)gageRNRAnovaNestedResults ?? gageRNRXbarRResults;
            conclusionString += "측정 항목의 R&R((반복성/재현성))은 총 변동대비 ";
            conclusionString += String.Format("{0}% 으로", gageRnR);
            // Below 10 is acceptable, 10 up to 30 is conditional, and 30 or more fails; a NaN
            // matches no branch and adds no verdict.
            if (gageRnR < 10) conclusionString += " 적합.<br><br>";
            else if (gageRnR >= 10 && gageRnR < 30) conclusionString += " 조건부 합격.<br><br>";
            else if (gageRnR >= 30) conclusionString += " 부적합.<br><br>";

            // Once one item is listed, this flag makes later items start with ", ".
            var comma = false;
            // The ratio is part-to-part over total gage deviation, scaled by 1.41; a ratio of 5
            // passes 7.05, and the result is shown only if it is 10 or less.
            var ndc = QdaFormulas.CalculateNdcValue(1.41 * (Convert.ToDouble(gageRnRResults.GageRNR.PartToPart.StandardDeviation) / Convert.ToDouble(gageRnRResults.GageRNR.TotalGageRNR.StandardDeviation)));
            if (ndc <= 10) { conclusionString += "변별력((" + ndc + "))"; comma = true; }
            var repeatability = Math.Round(100 * (Convert.ToDouble(gageRnRResults.GageRNR.Repeatability.StandardDeviation) / Convert.ToDouble(gageRnRResults.GageRNR.TotalVariation.StandardDeviation)), 2);
            var reproducibility = Math.Round(100 * (Convert.ToDouble(gageRnRResults.GageRNR.Reproducibility.StandardDeviation) / Convert.ToDouble(gageRnRResults.GageRNR.TotalVariation.StandardDeviation)), 2);
            // If either percentage exceeds 10, every one over 10 is listed; otherwise only the
            // larger is, and on a tie neither is.
            if (repeatability > 10 || reproducibility > 10)
            {
                if (repeatability > 10)
                {
                    conclusionString += (comma ? ", 반복성((" : "반복성((") + repeatability + "\\%))";
                    comma = true;
                }
                if (reproducibility > 10)
                {
                    conclusionString += (comma ? ", 재현성((" : "재현성((") + reproducibility + "\\%))";
                    comma = true;
                }
            }
            else if (100 * Convert.ToDouble(gageRnRResults.GageRNR.Repeatability.StandardDeviation) > 100 * Convert.ToDouble(gageRnRResults.GageRNR.Reproducibility.StandardDeviation))
            {
                conclusionString += (comma ? ", 반복성((" : "반복성((") + repeatability + "\\%))";
                comma = true;
            }
            else if (100 * Convert.ToDouble(gageRnRResults.GageRNR.Repeatability.StandardDeviation) < 100 * Convert.ToDouble(gageRnRResults.GageRNR.Reproducibility.StandardDeviation))
            {
                conclusionString += (comma ? ", 재현성((" : "재현성((") + reproducibility + "\\%))";
                comma = true;
            }
            conclusionString += "의 개선이 필요함.";

            // True only when the crossed results were passed, since they take precedence above.
            if (gageRnRResults.Equals(gageRNRAnovaCrossedResults))
            {
                conclusionString += getANOVAConclusionString(gageRnRResults);
            }
            return conclusionString;
        }
    }
}
