/*
 * Describes a C chart result as nested objects: the output adds Contents, which holds C. C carries
 * one center line, one LCL and UCL pair for the whole chart, and a list of points, each an X and Y
 * string.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class ControlChartCOutputPoint
    {
        public string X { get; set; }
        public string Y { get; set; }
    }

    public class ControlChartCOutputC
    {

        public string CenterLine { get; set; }
        public string LCL { get; set; }
        public IList<ControlChartCOutputPoint> Points { get; set; }
        public string UCL { get; set; }
    }

    public class ControlChartCOutputContents
    {
        public ControlChartCOutputC C { get; set; }

    }
    public class ControlChartCOutput : RootOutput
    {
        public ControlChartCOutputContents Contents { get; set; }
    }
}
