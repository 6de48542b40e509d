/*
 * Describes a normal CDF result: Contents adds a list of computed string values to RootOutput's
 * Code and Message.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityNormalCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityNormalCDFOutput:RootOutput
    {
        public CalculateProbabilityNormalCDFOutputContents Contents { get; set; }

    }
}
