/*
 * Holds inputs for a P chart: measures, per-subgroup sizes and a standard-deviation distance from
 * the center line as strings, plus UseLaney as an int.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class ControlChartLaneyPInput
    {

        public IList<string> Measures { get; set; }

        public string StandardDeviationFromCenterLine { get; set; }

        public IList<string> SubgroupSizes { get; set; }

        public int UseLaney { get; set; }

    }
}
