/*
 * Declares the request and result for a mean-difference test on a single Measures list. The input
 * carries that list, the hypothesized difference and three int selectors. The output, through
 * Contents, returns a Difference block (interval, Mean, N, SEMean, StandardDeviation) plus P and
 * T, all as strings.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- TestEstimation1POP2MEANDIFFERECE --
    #region input
    public class TestEstimation1POP2MEANDIFFERECEInput
    {
        /// <summary>
        /// 신뢰수준 (1-&#945;)
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 검정 (차이 수행)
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
        /// 자료 (차이 수행)
        /// </summary>
        public IList<string> Measures { get; set; }

        /// <summary>
        /// TestMode, like the other int selectors, stays 0 if not set. An unset
        /// HypothesizedMeanDifference is null rather than "0".
        /// </summary>
        public int TestMode { get; set; }

    }
    #endregion

    #region output contents
    public class TestEstimation1POP2MEANDIFFERECEOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    public class TestEstimation1POP2MEANDIFFERECEOutputDifference
    {
        public TestEstimation1POP2MEANDIFFERECEOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Mean { get; set; }
        public string N { get; set; }
        public string SEMean { get; set; }
        public string StandardDeviation { get; set; }
    }

    /// <summary>
    /// Unlike the two-list result in TestEstimationMEAN, there are no Group1 or Group2 blocks, only
    /// the Difference block.
    /// </summary>
    public class TestEstimation1POP2MEANDIFFERECEOutputContents
    {
        public TestEstimation1POP2MEANDIFFERECEOutputDifference Difference { get; set; }
        public string P { get; set; }
        public string T { get; set; }
    }

    #endregion

    public class TestEstimation1POP2MEANDIFFERECEOutput : RootOutput
    {
        public Models.TestEstimation1POP2MEANDIFFERECEOutputContents Contents { get; set; }
    }

    #endregion
}
