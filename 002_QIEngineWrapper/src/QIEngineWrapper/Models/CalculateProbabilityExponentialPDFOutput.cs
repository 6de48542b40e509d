/*
 * Describes an exponential PDF result: Contents adds one list of computed values, as strings, to
 * the Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityExponentialPDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityExponentialPDFOutput : RootOutput
    {
        public CalculateProbabilityExponentialPDFOutputContents Contents { get; set; }

    }
}
