/*
 * Holds a two-group correlation result under Contents as strings: R, its T statistic and the P
 * value.
 */
using QIEngineWrapper.Models.Base;

namespace QIEngineWrapper.Models
{
    public class TwoGroupsAnalysisCorrlationOutputContents
    {
        public string P { get; set; }
        public string R { get; set; }
        public string T { get; set; }
    }

    public class TwoGroupsAnalysisCorrlationOutput : RootOutput
    {
        public TwoGroupsAnalysisCorrlationOutputContents Contents { get; set; }
    }
}
