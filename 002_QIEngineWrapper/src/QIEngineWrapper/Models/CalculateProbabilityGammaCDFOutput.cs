/*
 * Describes a gamma CDF result: Contents adds a list of computed string values to RootOutput's
 * Code and Message.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityGammaCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityGammaCDFOutput : RootOutput
    {
        public CalculateProbabilityGammaCDFOutputContents Contents { get; set; }

    }
}
