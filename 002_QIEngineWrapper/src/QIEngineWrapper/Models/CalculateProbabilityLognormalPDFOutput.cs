/*
 * Describes a lognormal PDF result: Contents adds one list of computed values, as strings, to the
 * Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityLognormalPDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }

    public class CalculateProbabilityLognormalPDFOutput : RootOutput
    {
        public CalculateProbabilityLognormalPDFOutputContents Contents { get; set; }

    }
}
