/*
 * Describes a uniform CDF result: Contents adds one list of computed values, as strings, to the
 * Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityUniformCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityUniformCDFOutput : RootOutput
    {
        public CalculateProbabilityUniformCDFOutputContents Contents { get; set; }

    }
}
