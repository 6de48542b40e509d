/*
 * Describes a triangular PDF result: Contents adds one list of computed values, as strings, to the
 * Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityTriangularPDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityTriangularPDFOutput : RootOutput
    {
        public CalculateProbabilityTriangularPDFOutputContents Contents { get; set; }

    }
}
