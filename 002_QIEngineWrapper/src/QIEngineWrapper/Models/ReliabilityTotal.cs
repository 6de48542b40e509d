/*
 * Declares the result side of a reliability analysis as nested plain classes.
 * ReliabilityTotalOutput extends RootOutput with a Contents object, which splits into a
 * Reliability block and a Weibull block. The Reliability block holds summary figures and a
 * reliability-and-failure-rate triple; the Weibull block holds fit figures plus GuideLine and
 * Points lists. Each scalar shown is a string, so numbers travel as text and nothing here parses
 * or checks them.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- ReliabilityTotal --


    #region outputContents

    public class ReliabilityTotalOutputReliabilityAndFailureRate
    {
        public string FailureRate { get; set; }
        public string Reliability { get; set; }
        public string Time { get; set; }
    }

    /// <summary>
    /// Every property starts out null, so any block or figure the producer leaves out stays null
    /// rather than empty.
    /// </summary>
    public class ReliabilityTotalOutputReliability
    {
        public ReliabilityTotalOutputBearingLife BearingLife { get; set; }
        public string MTBF { get; set; }
        public ReliabilityTotalOutputReliabilityAndFailureRate ReliabilityAndFailureRate { get; set; }
        public string StandardDeviation { get; set; }
        public string StandardError { get; set; }
    }

    public class ReliabilityTotalOutputGuideLine
    {
        public string CenterValue { get; set; }
        public string LowerValue { get; set; }
        public string ProbabilityReference { get; set; }
        public string UpperValue { get; set; }
        public string ZReference { get; set; }
    }

    public class ReliabilityTotalOutputPoint
    {
        public string Value { get; set; }
        public string Z { get; set; }
    }

    /// <summary>
    /// GuideLine and Points have no initializer, so when absent they are null rather than empty
    /// lists; iterate them only after a null check.
    /// </summary>
    public class ReliabilityTotalOutputWeibull
    {
        public string AD { get; set; }
        public string ADStar { get; set; }
        public IList<ReliabilityTotalOutputGuideLine> GuideLine { get; set; }
        public string N { get; set; }
        public string P { get; set; }
        public IList<ReliabilityTotalOutputPoint> Points { get; set; }
        public string RSquare { get; set; }
        public string Scale { get; set; }
        public string Shape { get; set; }
    }

    public class ReliabilityTotalOutputContents
    {
        public ReliabilityTotalOutputReliability Reliability { get; set; }
        public ReliabilityTotalOutputWeibull Weibull { get; set; }
    }

    #endregion

    /// <summary>
    /// Adds only Contents to what RootOutput carries. Contents is null until assigned, so
    /// Reliability and Weibull exist only when a producer fills them.
    /// </summary>
    public class ReliabilityTotalOutput : RootOutput
    {
        public Models.ReliabilityTotalOutputContents Contents { get; set; }
    }

    #endregion
}
