/*
 * Describes a gamma PDF result: Contents adds a list of computed string values to RootOutput's
 * Code and Message.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityGammaPDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityGammaPDFOutput : RootOutput
    {
        public CalculateProbabilityGammaPDFOutputContents Contents { get; set; }

    }
}
