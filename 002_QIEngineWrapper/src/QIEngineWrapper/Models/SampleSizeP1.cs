/*
 * Declares the input settings and the two-value result for a sample-size calculation.
 * SampleSizeP1Input carries confidence, margin, response rate, power and population settings, and
 * SampleSizeP1Output returns SampleSize and RealStatisticalPower through Contents, both as
 * strings.
 */
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- SampleSizeP1 --

    #region input

    public class SampleSizeP1Input
    {
        /// <summary>
        /// 신뢰수준
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 허용오차[%]
        /// </summary>
        public string MarginOfError { get; set; }

        /// <summary>
        /// 모집단 크기
        /// </summary>
        public int PopulationCount { get; set; }

        /// <summary>
        /// 응답률[%]
        /// </summary>
        public string ResponseRate { get; set; }

        /// <summary>
        /// 표본크기방법
        /// </summary>
        public int SampleSizeMethod { get; set; }

        /// <summary>
        /// 통계적검정력
        /// </summary>
        public string StatisticalPower { get; set; }

        /// <summary>
        /// TailMode, SampleSizeMethod and PopulationCount are ints that stay 0 when not set. The
        /// [%] inputs are strings, so whether 5 or 0.05 is sent for five percent is not fixed by
        /// this class.
        /// </summary>
        public int TailMode { get; set; }

    }
    #endregion

    #region output contents

    public class SampleSizeP1OutputContents
    {
        public string RealStatisticalPower { get; set; }
        public string SampleSize { get; set; }
    }
    #endregion

    public class SampleSizeP1Output : RootOutput
    {
        public Models.SampleSizeP1OutputContents Contents { get; set; }
    }

    #endregion
}
