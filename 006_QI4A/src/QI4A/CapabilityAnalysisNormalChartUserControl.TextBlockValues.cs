/*
 * Fills the capability result panel from an engine result read through dynamic members. The spec
 * limits and target come from the shared wizard configuration, the long-term indices come from the
 * result, and the observed and expected defect rates are scaled by ppmFactor through toPpmPNum.
 * The NonNormal type shows '*' for Cpm, mean and sample size, and it collapses the within-subgroup
 * and standard deviation sections. Other types also fill the process data, short-term indices and
 * expected within rates. The conclusion text is set after the try block, so it is written even
 * when filling the fields fails partway.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QI4A
{
    public partial class CapabilityAnalysisNormalChartUserControl : UserControl
    {
        // 공정 데이터, 공정 능력, 성능(관측/기대 불량률)과 결론을 표시합니다.
        private void setTextBlockValues(dynamic results, QIEngineWrapper.Models.DistributionTestNormalOutputContents normalTestResult)
        {
            // Every member below is bound at run time. A missing member, or a value that is not a
            // string, throws; the fields not yet reached keep their old text and the error is only
            // logged.
            try
            {
                lslTextBlock.Text = configElement.LowerSpec.Value;
                uslTextBlock.Text = configElement.UpperSpec.Value;
                targetTextBlock.Text = string.IsNullOrEmpty(configOptionsElement.Target.Value) ? "*" : configOptionsElement.Target.Value;

                var longTerm = results.Capability.LongTerm;
                ppTextBlock.Text = longTerm.Pp;
                pplTextBlock.Text = longTerm.PPL;
                ppuTextBlock.Text = longTerm.PPU;
                ppkTextBlock.Text = longTerm.Ppk;
                ppBenchTextBlock.Text = longTerm.PpBench;
                zBenchTextBlock.Text = longTerm.ZBench;
                zLslTextBlock.Text = longTerm.ZLSL;
                zUslTextBlock.Text = longTerm.ZUSL;

                observedUnderLslTextBlock.Text = toPpmPNum(results.Performace.Observed.UnderLSL);
                observedOverUslTextBlock.Text = toPpmPNum(results.Performace.Observed.OverUSL);
                observedTotalTextBlock.Text = toPpmPNum(results.Performace.Observed.Total);
                expectedOverallUnderLslTextBlock.Text = toPpmPNum(results.Performace.Expected.LongTerm.UnderLSL);
                expectedOverallOverUslTextBlock.Text = toPpmPNum(results.Performace.Expected.LongTerm.OverUSL);
                expectedOverallTotalTextBlock.Text = toPpmPNum(results.Performace.Expected.LongTerm.Total);

                if (type == CapabilityAnalysisType.NonNormal)
                {
                    // 비정규분포 결과에는 군내(단기) 값과 공정 데이터가 없습니다.
                    cpmTextBlock.Text = "*";
                    sampleMeanTextBlock.Text = "*";
                    sampleNTextBlock.Text = "*";
                    stDevWithinGrid.Visibility = Visibility.Collapsed;
                    stDevOverallGrid.Visibility = Visibility.Collapsed;
                    withinCapabilityStackPanel.Visibility = Visibility.Collapsed;
                    ppmExpectedWithinGrid.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Cast to string so the empty check runs on text; a null or empty Cpm is shown
                    // as '*'.
                    cpmTextBlock.Text = string.IsNullOrEmpty((string)longTerm.Cpm) ? "*" : longTerm.Cpm;
                    sampleMeanTextBlock.Text = results.ProcessData.SampleMean;
                    sampleNTextBlock.Text = results.ProcessData.SampleN;
                    stDevOverallTextBlock.Text = results.ProcessData.OverallStandardDeviation;
                    stDevWithinTextBlock.Text = results.ProcessData.WithinStandardDeviation;

                    var shortTerm = results.Capability.ShortTerm;
                    cpTextBlock.Text = shortTerm.Cp;
                    cplTextBlock.Text = shortTerm.CPL;
                    cpuTextBlock.Text = shortTerm.CPU;
                    cpkTextBlock.Text = shortTerm.Cpk;

                    expectedWithinUnderLslTextBlock.Text = toPpmPNum(results.Performace.Expected.ShortTerm.UnderLSL);
                    expectedWithinOverUslTextBlock.Text = toPpmPNum(results.Performace.Expected.ShortTerm.OverUSL);
                    expectedWithinTotalTextBlock.Text = toPpmPNum(results.Performace.Expected.ShortTerm.Total);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }

            // Runs outside the try, so the conclusion is still computed after a logged failure; an
            // exception thrown here is not caught in this method.
            conclusionTextBlock.Text = setConclusion(results, normalTestResult, ppmFactor);
        }

        private string toPpmPNum(object value)
        {
            double number;
            // Parses the value's text with the current culture, multiplies by ppmFactor and
            // formats to three decimals: if ppmFactor were 1000, "0.0125" would become "12.500". A
            // null value converts to an empty string, which, like any non-numeric text, shows as
            // "*".
            return double.TryParse(Convert.ToString(value), out number) ? (number * ppmFactor).ToString("F3") : "*";
        }
    }
}
