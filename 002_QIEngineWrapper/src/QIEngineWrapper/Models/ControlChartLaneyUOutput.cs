/*
 * Describes a U chart result nested as Contents, then U, then Points, with the same shape as the P
 * chart output. LCL and UCL are stored on each point rather than once per chart, so every point
 * carries its own limits beside X and Y. There is a single center line on U, and all values are
 * strings.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class ControlChartLaneyUOutputPoint
    {
        public string LCL { get; set; }
        public string UCL { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
    }
    public class ControlChartLaneyUOutputU
    {

        public string CenterLine { get; set; }
        public IList<ControlChartLaneyUOutputPoint> Points { get; set; }

    }
    public class ControlChartLaneyUOutputContents
    {
        public ControlChartLaneyUOutputU U { get; set; }

    }

    public class ControlChartLaneyUOutput : RootOutput
    {
        public ControlChartLaneyUOutputContents Contents { get; set; }

    }
}
