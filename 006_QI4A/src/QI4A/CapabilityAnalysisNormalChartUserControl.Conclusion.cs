/*
 * Builds a Korean conclusion sentence from the normality test result and the dynamic capability
 * results. It appends clauses according to the analysis type and ends with a recommendation chosen
 * by long-term Ppk.
 */
using NLog;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QI4A
{
    /// <summary>
    /// CapabilityAnalysisNormalChartUserControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CapabilityAnalysisNormalChartUserControl : UserControl
    {
        private string setConclusion(dynamic results, QIEngineWrapper.Models.DistributionTestNormalOutputContents normalTestResult, int ppmFactor)
        {
            // Starts as null; C# string concatenation treats null as empty, so the first += yields
            // plain text.
            string conclusion = null;

            try
            {
                if (type == CapabilityAnalysisType.CAPABILITY)
                {
                    conclusion += characteristicItem + "은 P값=" + normalTestResult.P + "로 정규분포에 ";
                    // A P value of 0.05 or more is reported as following the normal distribution.
                    conclusion += (Convert.ToDouble(normalTestResult.P) >= 0.05) ? "따르며, " : "따르지 않으며, ";
                    conclusion += string.Format("벤치 장기공정능력지수(PpB)는 {0} (ZB = {1})이고 ", results.Capability.LongTerm.PpBench, results.Capability.LongTerm.ZBench);
                }

                if (type == CapabilityAnalysisType.SPC)
                {
                    conclusion += characteristicItem + "의 ";
                }

                conclusion += string.Format("치우침 공정능력지수(Ppk)는 {0} (ZLSL = {1})이다.", results.Capability.LongTerm.Ppk, results.Capability.LongTerm.ZLSL);
                conclusion += "따라서, 규격대비 " + characteristicItem + " ";

                // A factor of 1 labels the rate as a percent, and any other factor labels it PPM;
                // for example, a Total of 0.0012 times 1000000 prints 1200.000PPM.
                string ppmPPct = (ppmFactor == 1) ? "%" : "PPM";

                if (type == CapabilityAnalysisType.CAPABILITY)
                {
                    conclusion += string.Format("불량률은 {0}{1} (으)로 추정되므로 ", (Convert.ToDouble(results.Performace.Expected.LongTerm.Total) * ppmFactor).ToString("F3"), ppmPPct);
                }

                double ppk = (double)Convert.ToDouble(results.Capability.LongTerm.Ppk);

                // A Ppk of 1.7 asks to adjust the spec and measurement interval, 1.4 to keep
                // quality, and 1.2 to improve it.
                if (ppk >= 1.67)
                {
                    conclusion += "공정규격 및 측정주기의 조정이 요구된다.";
                }
                else if (ppk >= 1.33)
                {
                    conclusion += "공정품질의 유지가 요구된다.";
                }
                else
                {
                    conclusion += "공정품질의 개선이 요구된다.";
                }
            }
            catch (Exception ex)
            {
                // Logs the error and returns the partial text built so far, which is null if
                // nothing was appended.
                log.Error(ex);
                return conclusion;
            }

            return conclusion;
        }


    }

}
