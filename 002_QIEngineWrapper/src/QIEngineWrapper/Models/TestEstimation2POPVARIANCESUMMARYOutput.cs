/*
 * Shapes the result of a two-population variance test run from summary statistics. It mirrors the
 * raw-data output: F and P at the top level, a section for each group, and confidence intervals
 * for the standard deviation and the variance. The group types here have no Mean, because the
 * summary input carries none.
 */
using QIEngineWrapper.Models.Base;

namespace QIEngineWrapper.Models
{
    /// <summary>
    /// N, StandardDeviation and Variance are strings, like every value in this output.
    /// </summary>
    public class TestEstimation2POPVARIANCESUMMARYOutputGroup1
    {
        public string N { get; set; }
        public string StandardDeviation { get; set; }
        public string Variance { get; set; }
    }

    public class TestEstimation2POPVARIANCESUMMARYOutputGroup2
    {
        public string N { get; set; }
        public string StandardDeviation { get; set; }
        public string Variance { get; set; }
    }

    public class TestEstimation2POPVARIANCESUMMARYOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    /// <summary>
    /// Nests its interval as StandardDeviation.ConfidenceInterval; the Variance section has the
    /// same shape under its own type.
    /// </summary>
    public class TestEstimation2POPVARIANCESUMMARYOutputStandardDeviation
    {
        public TestEstimation2POPVARIANCESUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
    }

    public class TestEstimation2POPVARIANCESUMMARYOutputConfidenceInterval2
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    public class TestEstimation2POPVARIANCESUMMARYOutputVariance
    {
        public TestEstimation2POPVARIANCESUMMARYOutputConfidenceInterval2 ConfidenceInterval { get; set; }
    }

    public class TestEstimation2POPVARIANCESUMMARYOutputContents
    {
        public string F { get; set; }
        public TestEstimation2POPVARIANCESUMMARYOutputGroup1 Group1 { get; set; }
        public TestEstimation2POPVARIANCESUMMARYOutputGroup2 Group2 { get; set; }
        public string P { get; set; }
        public TestEstimation2POPVARIANCESUMMARYOutputStandardDeviation StandardDeviation { get; set; }
        public TestEstimation2POPVARIANCESUMMARYOutputVariance Variance { get; set; }
    }

    /// <summary>
    /// Statistics sit under Contents, so a null Contents leaves every value absent.
    /// </summary>
    public class TestEstimation2POPVARIANCESUMMARYOutput : RootOutput
    {
        public TestEstimation2POPVARIANCESUMMARYOutputContents Contents { get; set; }
    }

}
