/*
 * Declares request and result shapes for eight one-population tests and estimates. Raw-data
 * variants (DEFECT, DEFECTRATE, MEAN, NONCONFORMING) take a list of values, while SUMMARY variants
 * take counts or sample statistics as strings instead. Every input has ConfidenceLevel plus int
 * EstimationMode, HypothesisTest and TestMode selectors, which stay 0 when unset. Each output
 * extends RootOutput with Contents, which holds a ConfidenceInterval and result strings; MEAN also
 * returns Graph data. Types are repeated per variant, not shared, so a field added to one variant
 * does not appear in another.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Net.Http;
using Newtonsoft.Json;
using CommonLibrary;
using NLog;

namespace QIEngineWrapper.Models
{
    #region -- TestEstimation1POPDEFECT --
    #region input
    /// <summary>
    /// Frequencies is typed object, unlike the string list in the DEFECTRATE input, so whatever
    /// value arrives is kept untyped and a reader must check its runtime type before use. Measures
    /// and Frequencies have no length rule between them here.
    /// </summary>
    public class TestEstimation1POPDEFECTInput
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
        /// 빈도
        /// </summary>
        public object Frequencies { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정개수
        /// </summary>
        public string HypothesizedCount { get; set; }

        /// <summary>
        /// 데이터
        /// </summary>
        public IList<string> Measures { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    /// <summary>
    /// Contents and the ConfidenceInterval inside it are null unless the producer sets them.
    /// </summary>
    public class TestEstimation1POPDEFECTOutput : RootOutput
    {
        public Models.TestEstimation1POPDEFECTOutputContents Contents { get; set; }
    }

    #endregion

    #region outputContents

    /// <summary>
    /// Both bounds are strings, and nothing here makes LowerBound sort below UpperBound.
    /// </summary>
    public class TestEstimation1POPDEFECTOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    /// <summary>
    /// Count, Event, P and Z are text. The DEFECTRATE contents add SampleRatio and the
    /// NONCONFORMING contents add EventRate; otherwise the fields line up.
    /// </summary>
    public class TestEstimation1POPDEFECTOutputContents
    {
        public TestEstimation1POPDEFECTOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Count { get; set; }
        public string Event { get; set; }
        public string P { get; set; }
        public string Z { get; set; }
    }

    #endregion

    #region -- TestEstimation1POPDEFECTRATE --
    #region input
    /// <summary>
    /// HypothesizedRatio takes the place of the HypothesizedCount used by the DEFECT input.
    /// Frequencies is a string list here and is null rather than empty when absent.
    /// </summary>
    public class TestEstimation1POPDEFECTRATEInput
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
        /// 빈도
        /// </summary>
        public IList<string> Frequencies { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정비율
        /// </summary>
        public string HypothesizedRatio { get; set; }

        /// <summary>
        /// 데이터
        /// </summary>
        public IList<string> Measures { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    public class TestEstimation1POPDEFECTRATEOutput : RootOutput
    {
        public Models.TestEstimation1POPDEFECTRATEOutputContents Contents { get; set; }
    }

    #endregion

    #region outputContents
    public class TestEstimation1POPDEFECTRATEOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    /// <summary>
    /// SampleRatio is the only field this contents adds over the DEFECT contents.
    /// </summary>
    public class TestEstimation1POPDEFECTRATEOutputContents
    {
        public TestEstimation1POPDEFECTRATEOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Count { get; set; }
        public string Event { get; set; }
        public string P { get; set; }
        public string SampleRatio { get; set; }
        public string Z { get; set; }
    }

    #endregion

    #region -- TestEstimation1POPDEFECTRATESUMMARY --
    #region input
    /// <summary>
    /// Summary form of the DEFECTRATE input: EventCount and SampleCount replace the Measures and
    /// Frequencies lists. Both are strings, so an EventCount of "12" is not checked to be whole or
    /// to be no larger than SampleCount.
    /// </summary>
    public class TestEstimation1POPDEFECTRATESUMMARYInput
    {
        /// <summary>
        /// 신뢰수준 (1-&#945;)
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 추정
        /// </summary>
        public int EstimationMode { get; set; }

        public string EventCount { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정비율
        /// </summary>
        public string HypothesizedRatio { get; set; }

        /// <summary>
        /// 샘플개수
        /// </summary>
        public string SampleCount { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    public class TestEstimation1POPDEFECTRATESUMMARYOutput : RootOutput
    {
        public Models.TestEstimation1POPDEFECTRATESUMMARYOutputContents Contents { get; set; }
    }

    #endregion

    #region outputContents
    public class TestEstimation1POPDEFECTRATESUMMARYOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    /// <summary>
    /// Same fields as the DEFECTRATE contents but a separate class, so the two must be edited
    /// together to stay alike.
    /// </summary>
    public class TestEstimation1POPDEFECTRATESUMMARYOutputContents
    {
        public TestEstimation1POPDEFECTRATESUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Count { get; set; }
        public string Event { get; set; }
        public string P { get; set; }
        public string SampleRatio { get; set; }
        public string Z { get; set; }
    }

    #endregion

    #region -- TestEstimation1POPDEFECTSUMMARY --
    #region input
    /// <summary>
    /// Summary form of the DEFECT input. EventCount, SampleCount and HypothesizedCount are all
    /// strings, so none of them is checked to be a whole number or to be in range.
    /// </summary>
    public class TestEstimation1POPDEFECTSUMMARYInput
    {
        /// <summary>
        /// 신뢰수준 (1-&#945;)
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 추정
        /// </summary>
        public int EstimationMode { get; set; }

        public string EventCount { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정개수
        /// </summary>
        public string HypothesizedCount { get; set; }

        /// <summary>
        /// 샘플개수
        /// </summary>
        public string SampleCount { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    public class TestEstimation1POPDEFECTSUMMARYOutput : RootOutput
    {
        public Models.TestEstimation1POPDEFECTSUMMARYOutputContents Contents { get; set; }
    }

    #endregion

    #region outputContents

    public class TestEstimation1POPDEFECTSUMMARYOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    /// <summary>
    /// Matches the DEFECT contents field for field.
    /// </summary>
    public class TestEstimation1POPDEFECTSUMMARYOutputContents
    {
        public TestEstimation1POPDEFECTSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Count { get; set; }
        public string Event { get; set; }
        public string P { get; set; }
        public string Z { get; set; }
    }

    #endregion

    #region -- TestEstimation1POPMEAN --
    #region input
    /// <summary>
    /// KnownStandardDeviation is null when not sent, which differs from an empty string. Measures
    /// holds the raw sample as text, one entry per value.
    /// </summary>
    public class TestEstimation1POPMEANInput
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
        /// 가설설정평균
        /// </summary>
        public string HypothesizedMean { get; set; }

        /// <summary>
        /// 알려진표준편차
        /// </summary>
        public string KnownStandardDeviation { get; set; }

        /// <summary>
        /// 데이터
        /// </summary>
        public IList<string> Measures { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    public class TestEstimation1POPMEANOutput : RootOutput
    {
        public Models.TestEstimation1POPMEANOutputContents Contents { get; set; }
    }

    #endregion

    #region outputContents
    public class TestEstimation1POPMEANOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }
    public class TestEstimation1POPMEANOutputPoints
    {
        public string X { get; set; }
        public string Y { get; set; }
    }
    public class TestEstimation1POPMEANOutputRejectRegion
    {
        public string X { get; set; }
        public string Y { get; set; }
    }
    /// <summary>
    /// Carries two X/Y series, Points and RejectRegion. They are distinct classes with the same two
    /// string fields, and either list is null unless set.
    /// </summary>
    public class TestEstimation1POPMEANOutputGraph
    {
        public IList<TestEstimation1POPMEANOutputPoints> Points { get; set; }
        public IList<TestEstimation1POPMEANOutputRejectRegion> RejectRegion { get; set; }
    }
    /// <summary>
    /// T and Z both appear beside Mean, N, SEMean and StandardDeviation; this class does not
    /// require either one to be filled.
    /// </summary>
    public class TestEstimation1POPMEANOutputContents
    {
        public TestEstimation1POPMEANOutputConfidenceInterval ConfidenceInterval { get; set; }
        public TestEstimation1POPMEANOutputGraph Graph { get; set; }
        public string Mean { get; set; }
        public string N { get; set; }
        public string P { get; set; }
        public string SEMean { get; set; }
        public string StandardDeviation { get; set; }
        public string T { get; set; }
        public string Z { get; set; }
    }

    #endregion

    #region -- TestEstimation1POPMEANSUMMARY --
    #region input
    /// <summary>
    /// Summary form of the MEAN input. SampleMean, SampleStandardDeviation, SampleSumOfSquares and
    /// SampleVariance are independent strings, so nothing here keeps them consistent with each
    /// other or with SampleCount. A request can send, for example, a variance of "4" together with
    /// a standard deviation of "3".
    /// </summary>
    public class TestEstimation1POPMEANSUMMARYInput
    {
        /// <summary>
        /// 신뢰수준 (1-&#945;)
        /// </summary>
        public string ConfidenceLevel { get; set; }

        public int EstimationMode { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정평균
        /// </summary>
        public string HypothesizedMean { get; set; }

        /// <summary>
        /// 알려진표준편차
        /// </summary>
        public string KnownStandardDeviation { get; set; }

        /// <summary>
        /// 샘플개수
        /// </summary>
        public string SampleCount { get; set; }

        public string SampleMean { get; set; }

        public string SampleStandardDeviation { get; set; }

        public string SampleSumOfSquares { get; set; }

        public string SampleVariance { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    public class TestEstimation1POPMEANSUMMARYOutput : RootOutput
    {
        public Models.TestEstimation1POPMEANSUMMARYOutputContents Contents { get; set; }
    }

    #endregion

    #region outputContents

    public class TestEstimation1POPMEANSUMMARYOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }
    /// <summary>
    /// The MEAN contents without Graph, so summary results carry no plot series in this shape.
    /// </summary>
    public class TestEstimation1POPMEANSUMMARYOutputContents
    {
        public TestEstimation1POPMEANSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Mean { get; set; }
        public string N { get; set; }
        public string P { get; set; }
        public string SEMean { get; set; }
        public string StandardDeviation { get; set; }
        public string T { get; set; }
        public string Z { get; set; }
    }

    #endregion

    #region -- TestEstimation1POPNONCONFORMING --
    #region input
    /// <summary>
    /// Raw data arrives as the Text list rather than Measures, together with a single EventText
    /// string; both are null when absent.
    /// </summary>
    public class TestEstimation1POPNONCONFORMINGInput
    {
        /// <summary>
        /// 신뢰수준 (1-&#945;)
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 추정
        /// </summary>
        public int EstimationMode { get; set; }

        public string EventText { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정개수
        /// </summary>
        public string HypothesizedCount { get; set; }

        public int TestMode { get; set; }

        /// <summary>
        /// 데이터
        /// </summary>
        public IList<string> Text { get; set; }

    }
    #endregion

    public class TestEstimation1POPNONCONFORMINGOutput : RootOutput
    {
        public Models.TestEstimation1POPNONCONFORMINGOutputContents Contents { get; set; }
    }

    #endregion

    #region outputContents
    public class TestEstimation1POPNONCONFORMINGOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    /// <summary>
    /// EventRate is the field that sets this contents apart from the DEFECT contents.
    /// </summary>
    public class TestEstimation1POPNONCONFORMINGOutputContents
    {
        public TestEstimation1POPNONCONFORMINGOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Count { get; set; }
        public string Event { get; set; }
        public string EventRate { get; set; }
        public string P { get; set; }
        public string Z { get; set; }
    }

    #endregion

    #region -- TestEstimation1POPNONCONFORMINGSUMMARY --
    #region input
    /// <summary>
    /// Summary form of the NONCONFORMING input. EventCount and SampleCount replace Text and
    /// EventText, and all of them are strings.
    /// </summary>
    public class TestEstimation1POPNONCONFORMINGSUMMARYInput
    {
        /// <summary>
        /// 신뢰수준 (1-&#945;)
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// 추정
        /// </summary>
        public int EstimationMode { get; set; }

        public string EventCount { get; set; }

        /// <summary>
        /// 가설
        /// </summary>
        public int HypothesisTest { get; set; }

        /// <summary>
        /// 가설설정개수
        /// </summary>
        public string HypothesizedCount { get; set; }

        /// <summary>
        /// 샘플개수
        /// </summary>
        public string SampleCount { get; set; }

        public int TestMode { get; set; }

    }
    #endregion

    public class TestEstimation1POPNONCONFORMINGSUMMARYOutput : RootOutput
    {
        public Models.TestEstimation1POPNONCONFORMINGSUMMARYOutputContents Contents { get; set; }
    }

    #endregion

    #region outputContents

    public class TestEstimation1POPNONCONFORMINGSUMMARYOutputConfidenceInterval
    {
        public string LowerBound { get; set; }
        public string UpperBound { get; set; }
    }

    /// <summary>
    /// Same fields as the NONCONFORMING contents, kept in a separate class.
    /// </summary>
    public class TestEstimation1POPNONCONFORMINGSUMMARYOutputContents
    {
        public TestEstimation1POPNONCONFORMINGSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
        public string Count { get; set; }
        public string Event { get; set; }
        public string EventRate { get; set; }
        public string P { get; set; }
        public string Z { get; set; }
    }

    #endregion
}
