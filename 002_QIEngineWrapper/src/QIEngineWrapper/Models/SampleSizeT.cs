/*
 * Declares the input and result for a sample-size calculation that takes an expected standard
 * deviation and an allowed error. The output returns SampleSize and RealStatisticalPower as
 * strings through Contents.
 */
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- SampleSizeT --
    #region input
    public class SampleSizeTInput
    {
        /// <summary>
        /// 신뢰수준
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 표본크기방법
        /// </summary>
        public int SampleSizeMethod { get; set; }

        /// <summary>
        /// 표준편차(예상)
        /// </summary>
        public string StandardDeviationExpected { get; set; }

        /// <summary>
        /// 허용오차
        /// </summary>
        public string StandardError { get; set; }

        /// <summary>
        /// 통계적검정력
        /// </summary>
        public string StatisticalPower { get; set; }

        /// <summary>
        /// TailMode and SampleSizeMethod are ints left at 0 when unset. The field here is
        /// StandardDeviationExpected while SampleSizeZInput names it StandardDeviation, so the two
        /// input types cannot be filled from the same field names.
        /// </summary>
        public int TailMode { get; set; }

    }
    #endregion

    #region output contents

    public class SampleSizeTOutputContents
    {
        public string RealStatisticalPower { get; set; }
        public string SampleSize { get; set; }
    }
    #endregion

    public class SampleSizeTOutput : RootOutput
    {
        public Models.SampleSizeTOutputContents Contents { get; set; }
    }

    #endregion
}
