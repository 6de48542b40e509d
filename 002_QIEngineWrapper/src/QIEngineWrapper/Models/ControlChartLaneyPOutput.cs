/*
 * Describes a P chart result nested as Contents, then P, then Points. Unlike the C chart, LCL and
 * UCL sit on each point rather than once per chart, so each point carries its own limits beside
 * its X and Y. The center line stays a single value on P, and every figure is a string.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class ControlChartLaneyPOutputPoint
    {
        public string LCL { get; set; }
        public string UCL { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
    }

    public class ControlChartLaneyPOutputP
    {
        public string CenterLine { get; set; }
        public IList<ControlChartLaneyPOutputPoint> Points { get; set; }

    }

    public class ControlChartLaneyPOutputContents
    {
        public ControlChartLaneyPOutputP P { get; set; }

    }

    public class ControlChartLaneyPOutput : RootOutput
    {

        public ControlChartLaneyPOutputContents Contents { get; set; }
    }
}
