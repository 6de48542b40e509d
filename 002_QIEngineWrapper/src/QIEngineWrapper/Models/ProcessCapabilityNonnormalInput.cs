using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class ProcessCapabilityNonnormalInput
    {
        public int DistributionCode { get; set; }
        public string LowerSpecLimit { get; set; }
        public IList<string> Measures { get; set; }
        public string MovingRange { get; set; }
        public int StandardDeviationEstimateMode { get; set; }
        public string SubgroupSize { get; set; }
        public string Target { get; set; }
        public string Tolerance { get; set; }
        public string UpperSpecLimit { get; set; }
        public int UseUBCForOverallAnalysis { get; set; }
        public int UseUBCForWithinSubgroupAnalysis { get; set; }
    }
}
