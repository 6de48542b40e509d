/*
 * Describes a triangular inverse CDF result: Contents adds one list of computed values, as
 * strings, beside the Code and Message inherited from RootOutput.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityTriangularInverseCDFOutputContents
    {
        public IList<string> CalculateValue { get; set; }
    }
    public class CalculateProbabilityTriangularInverseCDFOutput : RootOutput
    {
        public CalculateProbabilityTriangularInverseCDFOutputContents Contents { get; set; }

    }
}
