/*
 * Describes an exponential CDF result: Contents adds one list of computed values, as strings, to
 * the Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityExponentialCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityExponentialCDFOutput:RootOutput
    {
        public CalculateProbabilityExponentialCDFOutputContents Contents { get; set; }

    }
}
