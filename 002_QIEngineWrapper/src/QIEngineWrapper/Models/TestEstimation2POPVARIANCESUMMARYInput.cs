/*
 * Carries summary statistics in place of raw measures for a two-population variance test. For each
 * population it gives a count, a standard deviation, a sum of squares and a variance, and the
 * second population's fields end in 2. Every numeric value is a string, so the type imposes no
 * number format, while the three mode choices are plain ints.
 */
using QIEngineWrapper.Models.Base;

namespace QIEngineWrapper.Models
{
    public class TestEstimation2POPVARIANCESUMMARYInput
    {
        public string ConfidenceLevel { get; set; }
        public int EstimationMode { get; set; }
        public int HypothesisTest { get; set; }
        public string HypothesizedRatioStandardDeviation { get; set; }
        public string SampleCount { get; set; }
        public string SampleCount2 { get; set; }
        public string SampleStandardDeviation { get; set; }
        public string SampleStandardDeviation2 { get; set; }
        public string SampleSumOfSquares { get; set; }
        public string SampleSumOfSquares2 { get; set; }
        public string SampleVariance { get; set; }
        public string SampleVariance2 { get; set; }
        public int TestMode { get; set; }
    }

}
