/*
 * Describes a uniform PDF result: Contents adds a list of computed string values to RootOutput's
 * Code and Message.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityUniformPDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityUniformPDFOutput:RootOutput
    {
        public CalculateProbabilityUniformPDFOutputContents Contents { get; set; }

    }
}
