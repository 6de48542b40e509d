/*
 * Holds the inputs for a C control chart: the measures and a standard-deviation distance from the
 * center line, both as strings.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class ControlChartCInput
    {

        public IList<string> Measures { get; set; }
        
        public string StandardDeviationFromCenterLine { get; set; }
    }
}
