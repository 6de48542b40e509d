/*
 * Describes a lognormal inverse CDF result: Contents adds one list of computed values, as strings,
 * beside the Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityLognormalInverseCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }

    public class CalculateProbabilityLognormalInverseCDFOutput : RootOutput
    {
        public CalculateProbabilityLognormalInverseCDFOutputContents Contents { get; set; }

    }
}
