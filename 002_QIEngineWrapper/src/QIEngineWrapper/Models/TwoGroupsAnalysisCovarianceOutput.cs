/*
 * Wraps one covariance result, a Mode string and a Value string, under Contents; Mode is text
 * here, while the input types take int modes.
 */
using QIEngineWrapper.Models.Base;

namespace QIEngineWrapper.Models
{
    public class TwoGroupsAnalysisCovarianceOutputCovariance
    {
        public string Mode { get; set; }
        public string Value { get; set; }
    }

    public class TwoGroupsAnalysisCovarianceOutputContents
    {
        public TwoGroupsAnalysisCovarianceOutputCovariance Covariance { get; set; }
    }

    public class TwoGroupsAnalysisCovarianceOutput : RootOutput
    {
        public TwoGroupsAnalysisCovarianceOutputContents Contents { get; set; }
    }
}
