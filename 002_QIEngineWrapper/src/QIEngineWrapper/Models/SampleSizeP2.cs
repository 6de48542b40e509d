/*
 * Declares the input and result for a sample-size calculation that takes two response rates. The
 * input adds ResponseRate2 beside ResponseRate, and the output returns SampleSize and
 * RealStatisticalPower as strings through Contents.
 */
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- SampleSizeP2 --

    #region input
    public class SampleSizeP2Input
    {
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 모집단 크기
        /// </summary>
        public int PopulationCount { get; set; }

        /// <summary>
        /// ResponseRate and ResponseRate2 are independent strings; nothing here requires them to
        /// differ, to be in range, or to be set at all.
        /// </summary>
        public string ResponseRate { get; set; }

        /// <summary>
        /// 응답률(두번째 표본) [%]
        /// </summary>
        public string ResponseRate2 { get; set; }

        /// <summary>
        /// 표본크기방법
        /// </summary>
        public int SampleSizeMethod { get; set; }

        /// <summary>
        /// 통계적검정력
        /// </summary>
        public string StatisticalPower { get; set; }

        /// <summary>
        /// TailMode and SampleSizeMethod default to 0 when unset, the same value as an explicit 0.
        /// </summary>
        public int TailMode { get; set; }

    }
    #endregion

    #region output contents

    public class SampleSizeP2OutputContents
    {
        public string RealStatisticalPower { get; set; }
        public string SampleSize { get; set; }
    }
    #endregion

    public class SampleSizeP2Output : RootOutput
    {
        public Models.SampleSizeP2OutputContents Contents { get; set; }
    }

    #endregion
}
