/*
 * Declares the request and result shapes for the reliability analysis variant whose input carries
 * Type2CensoredCount instead of a censoring time. The input keeps the measures list, the string
 * settings and two int selectors. The output, reached through ReliabilityType2Output.Contents, has
 * the same Reliability and Weibull layout as the Type1 result but is built from its own
 * Type2-prefixed classes. No member converts or checks a value.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- ReliabilityType2 --
    #region input
    /// <summary>
    /// Type2CensoredCount is a string even though it names a count, so text such as "2.5" passes
    /// through this class unchanged. EstimatedMode and ReliabilityMode hold 0 whenever they are not
    /// set.
    /// </summary>
    public class ReliabilityType2Input
    {
        public string BearingLifeTime { get; set; }

        /// <summary>
        /// 신뢰수준
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 추정방법
        /// </summary>
        public int EstimatedMode { get; set; }

        /// <summary>
        /// 수명데이터
        /// </summary>
        public IList<string> Measures { get; set; }

        public int ReliabilityMode { get; set; }

        /// <summary>
        /// 측정기간
        /// </summary>
        public string TimeForReliability { get; set; }

        /// <summary>
        /// Type 2 중도 정시중단 Count
        /// </summary>
        public string Type2CensoredCount { get; set; }

    }

    #endregion

    #region output



    public class ReliabilityType2OutputBearingLife
    {
        public string FailedRatio { get; set; }
        public string Time { get; set; }
    }

    public class ReliabilityType2OutputReliabilityAndFailureRate
    {
        public string FailureRate { get; set; }
        public string Reliability { get; set; }
        public string Time { get; set; }
    }

    /// <summary>
    /// Groups bearing life, the reliability-and-failure-rate triple and two spread figures. Each
    /// nested object is null unless the producer sets it.
    /// </summary>
    public class ReliabilityType2OutputReliability
    {
        public ReliabilityType2OutputBearingLife BearingLife { get; set; }
        public string MTBF { get; set; }
        public ReliabilityType2OutputReliabilityAndFailureRate ReliabilityAndFailureRate { get; set; }
        public string StandardDeviation { get; set; }
        public string StandardError { get; set; }
    }

    public class ReliabilityType2OutputGuideLine
    {
        public string CenterValue { get; set; }
        public string LowerValue { get; set; }
        public string ProbabilityReference { get; set; }
        public string UpperValue { get; set; }
        public string ZReference { get; set; }
    }

    public class ReliabilityType2OutputPoints
    {
        public string Value { get; set; }
        public string Z { get; set; }
    }

    /// <summary>
    /// Both lists are null, not empty, when absent. The scalar fit figures are strings, so their
    /// precision is whatever the producer wrote.
    /// </summary>
    public class ReliabilityType2OutputWeibull
    {
        public string AD { get; set; }
        public string ADStar { get; set; }
        public IList<ReliabilityType2OutputGuideLine> GuideLine { get; set; }
        public string N { get; set; }
        public string P { get; set; }
        public IList<ReliabilityType2OutputPoints> Points { get; set; }
        public string RSquare { get; set; }
        public string Scale { get; set; }
        public string Shape { get; set; }
    }

    public class ReliabilityType2OutputContents
    {
        public ReliabilityType2OutputReliability Reliability { get; set; }
        public ReliabilityType2OutputWeibull Weibull { get; set; }
    }

    #endregion

    /// <summary>
    /// Contents is the only addition to RootOutput and stays null until assigned.
    /// </summary>
    public class ReliabilityType2Output : RootOutput
    {
        public Models.ReliabilityType2OutputContents Contents { get; set; }
    }

    #endregion
}
