/*
 * Describes a normal inverse CDF result: Contents adds one list of computed values, as strings, to
 * RootOutput's Code and Message.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityNormalInverseCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityNormalInverseCDFOutput : RootOutput
    {
        public CalculateProbabilityNormalInverseCDFOutputContents Contents { get; set; }

    }
}
