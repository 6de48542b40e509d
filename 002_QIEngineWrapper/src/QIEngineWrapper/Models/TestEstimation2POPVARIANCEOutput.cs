/*
 * Shapes the result of a two-population variance test from raw measures. Contents holds the F
 * statistic and P value as strings, a summary for each group, and confidence intervals for the
 * standard deviation and for the variance. The two group classes have identical fields, as do the
 * two interval classes, but each is a separate type, so a value moves from one to another only by
 * copying its fields.
 */
using QIEngineWrapper.Models.Base;

namespace QIEngineWrapper.Models
{
    /// <summary>
    /// Includes Mean, which the summary variant's group types lack.
    /// </summary>
    public class TestEstimation2POPVARIANCEOutputGroup1
    {
        public string Mean { get; set; }
        public string N { get; set; }
        public string StandardDeviation { get; set; }
        public string Variance { get; set; }
    }

    public class TestEstimation2POPVARIANCEOutputGroup2
    {
        public string Mean { get; set; }
        public string N { get; set; }
        public string StandardDeviation { get; set; }
        public string Variance { get; set; }
    }

    public class TestEstimation2POPVARIANCEOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    /// <summary>
    /// Wraps the interval so that it nests one level down, as StandardDeviation.ConfidenceInterval.
    /// </summary>
    public class TestEstimation2POPVARIANCEOutputStandardDeviation
    {
        public TestEstimation2POPVARIANCEOutputConfidenceInterval ConfidenceInterval { get; set; }
    }

    public class TestEstimation2POPVARIANCEOutputConfidenceInterval2
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    public class TestEstimation2POPVARIANCEOutputVariance
    {
        public TestEstimation2POPVARIANCEOutputConfidenceInterval2 ConfidenceInterval { get; set; }
    }

    public class TestEstimation2POPVARIANCEOutputContents
    {
        public string F { get; set; }
        public TestEstimation2POPVARIANCEOutputGroup1 Group1 { get; set; }
        public TestEstimation2POPVARIANCEOutputGroup2 Group2 { get; set; }
        public string P { get; set; }
        public TestEstimation2POPVARIANCEOutputStandardDeviation StandardDeviation { get; set; }
        public TestEstimation2POPVARIANCEOutputVariance Variance { get; set; }
    }

    /// <summary>
    /// Adds Contents to RootOutput; when Contents is null, every statistic is absent.
    /// </summary>
    public class TestEstimation2POPVARIANCEOutput : RootOutput
    {
        public TestEstimation2POPVARIANCEOutputContents Contents { get; set; }
    }

}
