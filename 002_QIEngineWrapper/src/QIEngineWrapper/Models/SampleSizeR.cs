/*
 * Declares the input and result for a sample-size calculation driven by ConfidenceLevel and
 * RequiredReliability with an int SampleSizeMethod selector. The output's Contents carries only
 * SampleSize, as a string.
 */
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- SampleSizeR --
    #region input
    public class SampleSizeRInput
    {
        /// <summary>
        /// 신뢰수준
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 신뢰도 (%)
        /// </summary>
        public string RequiredReliability { get; set; }

        /// <summary>
        /// 표본 크기 측정방법
        /// </summary>
        public int SampleSizeMethod { get; set; }

    }
    #endregion

    #region output contents

    /// <summary>
    /// Unlike the other sample-size results, this one has no RealStatisticalPower and returns only
    /// SampleSize as text.
    /// </summary>
    public class SampleSizeROutputContents
    {
        public string SampleSize { get; set; }
    }
    #endregion

    public class SampleSizeROutput : RootOutput
    {
        public Models.SampleSizeROutputContents Contents { get; set; }
    }

    #endregion
}
