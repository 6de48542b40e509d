/*
 * Describes a Weibull inverse CDF result: Contents adds one list of computed values, as strings,
 * to the Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityWeibullInverseCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityWeibullInverseCDFOutput : RootOutput
    {
        public CalculateProbabilityWeibullInverseCDFOutputContents Contents { get; set; }

    }
}
