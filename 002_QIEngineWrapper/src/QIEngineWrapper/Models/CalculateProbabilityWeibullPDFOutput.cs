/*
 * Describes a Weibull PDF result: Contents adds one list of computed values, as strings, to the
 * Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityWeibullPDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityWeibullPDFOutput : RootOutput
    {
        public CalculateProbabilityWeibullPDFOutputContents Contents { get; set; }

    }
}
