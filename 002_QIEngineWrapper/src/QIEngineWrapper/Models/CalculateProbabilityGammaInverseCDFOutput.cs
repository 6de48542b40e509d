/*
 * Describes a gamma inverse CDF result: Contents adds one list of computed values, as strings, to
 * RootOutput's Code and Message.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityGammaInverseCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityGammaInverseCDFOutput : RootOutput
    {
        public CalculateProbabilityGammaInverseCDFOutputContents Contents { get; set; }

    }
}
