/*
 * Describes a Weibull CDF result: Contents adds one list of computed values, as strings, to the
 * Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityWeibullCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityWeibullCDFOutput : RootOutput
    {
        public CalculateProbabilityWeibullCDFOutputContents Contents { get; set; }

    }
}
