/*
 * Takes the same two measure lists, confidence level and int mode as the correlation and
 * covariance inputs, as its own type.
 */
using QIEngineWrapper.Models.Base;
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
    public class TwoGroupsAnalysisLinearRegressionInput
    {
        public string ConfidenceLevel { get; set; }
        public IList<string> Measures { get; set; }
        public IList<string> Measures2 { get; set; }
        public int TestMode { get; set; }
    }
}
