/*
 * Shapes the result of a two-population proportion test from summary counts. Contents gives the Z
 * statistic, the P value, the estimated ratio difference, a confidence interval and a section for
 * each sample, with the numbers held as strings.
 */
using QIEngineWrapper.Models.Base;

namespace QIEngineWrapper.Models
{
    public class TestEstimation2POPPROPORTIONSUMMARYOutputContents
    {
        public TestEstimation2POPPROPORTIONSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string EstimatedRatioDifference { get; set; }
        public string P { get; set; }
        public TestEstimation2POPPROPORTIONSUMMARYOutputSample1 Sample1 { get; set; }
        public TestEstimation2POPPROPORTIONSUMMARYOutputSample2 Sample2 { get; set; }
        public string Z { get; set; }
    }


    public class TestEstimation2POPPROPORTIONSUMMARYOutput : RootOutput
    {
        public TestEstimation2POPPROPORTIONSUMMARYOutputContents Contents { get; set; }
    }
}
