/*
 * Describes an exponential inverse CDF result: Contents adds one list of computed values, as
 * strings, beside the Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityExponentialInverseCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityExponentialInverseCDFOutput : RootOutput
    {
        public CalculateProbabilityExponentialInverseCDFOutputContents Contents { get; set; }

    }
}
