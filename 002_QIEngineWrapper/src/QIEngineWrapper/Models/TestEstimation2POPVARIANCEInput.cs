/*
 * Carries raw data for a two-population variance test: two lists of measures as strings, a
 * confidence level and ratio as strings, and three mode choices as ints.
 */
using QIEngineWrapper.Models.Base;
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
    public class TestEstimation2POPVARIANCEInput
    {
        public string ConfidenceLevel { get; set; }
        public int EstimationMode { get; set; }
        public int HypothesisTest { get; set; }
        public string HypothesizedRatioStandardDeviation { get; set; }
        public IList<string> Measures { get; set; }
        public IList<string> Measures2 { get; set; }
        public int TestMode { get; set; }
    }

}
