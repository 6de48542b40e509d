/*
 * Describes a normal PDF result: Contents adds one list of computed values, as strings, to the
 * Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityNormalPDFOutputContents
    {
        public IList<string> CalculateValue
        {
            get;
            set;
        }
    }
    public class CalculateProbabilityNormalPDFOutput:RootOutput
    {
        public CalculateProbabilityNormalPDFOutputContents Contents { get; set; }

    }
}
