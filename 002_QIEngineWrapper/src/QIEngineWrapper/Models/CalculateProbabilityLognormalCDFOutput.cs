/*
 * Describes a lognormal CDF result: Contents adds one list of computed values, as strings, to the
 * Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityLognormalCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }

    public class CalculateProbabilityLognormalCDFOutput:RootOutput
    {
        public CalculateProbabilityLognormalCDFOutputContents Contents { get; set; }

    }
}
