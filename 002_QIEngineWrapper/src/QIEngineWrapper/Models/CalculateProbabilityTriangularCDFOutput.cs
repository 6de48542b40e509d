/*
 * Describes a triangular CDF result: Contents adds one list of computed values, as strings, to the
 * Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityTriangularCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityTriangularCDFOutput:RootOutput
    {
        public CalculateProbabilityTriangularCDFOutputContents Contents { get; set; }

    }
}
