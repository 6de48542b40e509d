/*
 * Declares request and result shapes for a two-group mean comparison in two forms.
 * TestEstimation1POP2MEAN takes two raw lists, Measures and Measures2, and returns per-group
 * statistics plus a Difference block. The SUMMARY form takes SampleCount with a difference mean
 * and standard deviation and returns only the Difference block with P and T. All figures are
 * strings, and the int selectors default to 0.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- TestEstimation1POP2MEAN --

    #region input
    public class TestEstimation1POP2MEANInput
    {
        /// <summary>
        /// 신뢰수준 (1-&#945;)
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 추정
        /// </summary>
        public int EstimationMode { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정차이값
        /// </summary>
        public string HypothesizedMeanDifference { get; set; }

        /// <summary>
        /// Measures and Measures2 are independent lists; this class does not require them to have
        /// the same length or to be non-null.
        /// </summary>
        public IList<string> Measures { get; set; }
        public IList<string> Measures2 { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    #region output contents
    public class TestEstimation1POP2MEANOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    public class TestEstimation1POP2MEANOutputDifference
    {
        public TestEstimation1POP2MEANOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Mean { get; set; }
        public string N { get; set; }
        public string SEMean { get; set; }
        public string StandardDeviation { get; set; }
    }

    /// <summary>
    /// Group1 and Group2 have identical fields yet are distinct classes, so a field added to one
    /// must be added to the other to keep the groups symmetric.
    /// </summary>
    public class TestEstimation1POP2MEANOutputGroup1
    {
        public string Mean { get; set; }
        public string N { get; set; }
        public string SEMean { get; set; }
        public string StandardDeviation { get; set; }
    }

    public class TestEstimation1POP2MEANOutputGroup2
    {
        public string Mean { get; set; }
        public string N { get; set; }
        public string SEMean { get; set; }
        public string StandardDeviation { get; set; }
    }

    /// <summary>
    /// Difference carries its own ConfidenceInterval, while P and T sit at the top level beside the
    /// group blocks.
    /// </summary>
    public class TestEstimation1POP2MEANOutputContents
    {
        public TestEstimation1POP2MEANOutputDifference Difference { get; set; }
        public TestEstimation1POP2MEANOutputGroup1 Group1 { get; set; }
        public TestEstimation1POP2MEANOutputGroup2 Group2 { get; set; }
        public string P { get; set; }
        public string T { get; set; }
    }

    #endregion

    public class TestEstimation1POP2MEANOutput : RootOutput
    {
        public Models.TestEstimation1POP2MEANOutputContents Contents { get; set; }
    }

    #endregion

    #region -- TestEstimation1POP2MEANSUMMARY --

    #region input
    public class TestEstimation1POP2MEANSUMMARYInput
    {
        /// <summary>
        /// 신뢰수준 (1-&#945;)
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 추정
        /// </summary>
        public int EstimationMode { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정차이값
        /// </summary>
        public string HypothesizedMeanDifference { get; set; }

        /// <summary>
        /// SampleCount, SampleDifferenceMean and SampleDifferenceStandardDeviation replace the raw
        /// lists. They are strings, so a count of "0" or a negative deviation is not rejected by
        /// this class.
        /// </summary>
        public string SampleCount { get; set; }

        public string SampleDifferenceMean { get; set; }

        public string SampleDifferenceStandardDeviation { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    #region output contents
    public class TestEstimation1POP2MEANSUMMARYOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    public class TestEstimation1POP2MEANSUMMARYOutputDifference
    {
        public TestEstimation1POP2MEANSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Mean { get; set; }
        public string N { get; set; }
        public string SEMean { get; set; }
        public string StandardDeviation { get; set; }
    }

    /// <summary>
    /// Same layout as the 1POP2MEANDIFFERECE contents in TestEstimationDIFF, but a separate class,
    /// so edits to one do not reach the other.
    /// </summary>
    public class TestEstimation1POP2MEANSUMMARYOutputContents
    {
        public TestEstimation1POP2MEANSUMMARYOutputDifference Difference { get; set; }
        public string P { get; set; }
        public string T { get; set; }
    }

    #endregion

    /// <summary>
    /// Contents is null until assigned, as in every other output type here.
    /// </summary>
    public class TestEstimation1POP2MEANSUMMARYOutput : RootOutput
    {
        public Models.TestEstimation1POP2MEANSUMMARYOutputContents Contents { get; set; }
    }

    #endregion
}
