/*
 * Holds inputs for an NP chart: the measures, a standard-deviation distance, and one SubgroupSize
 * string rather than a per-subgroup list.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class ControlChartNPInput
    {

        public IList<string> Measures { get; set; }

        public string StandardDeviationFromCenterLine { get; set; }

        public string SubgroupSize { get; set; }
    }
}
