/*
 * Describes a uniform inverse CDF result: Contents adds one list of computed values, as strings,
 * to the Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityUniformInverseCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityUniformInverseCDFOutput : RootOutput
    {
        public CalculateProbabilityUniformInverseCDFOutputContents Contents { get; set; }

    }
}
