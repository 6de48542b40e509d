/*
 * Plain data classes with auto-properties and no logic, grouped in families that share a name
 * prefix. A family has an Input class, small nested result classes, a Contents class that gathers
 * them, and an Output class that derives from RootOutput and adds Contents. SUMMARY families take
 * counts or sample statistics as single strings where their counterparts take raw lists or
 * objects. Numbers, results included, are strings; only EstimationMode, HypothesisTest, TestMode
 * and EqualVarianceMode are int, so whoever fills or reads these must parse and format values.
 * Nothing validates or links fields, and a new instance has ints at 0 and every reference null.
 */
namespace QIEngineWrapper.Models {

    using System.Collections.Generic;

    

        /// <summary>
        /// Raw-data form: Text carries one string per observation and EventText is a separate
        /// string beside it; nothing here ties the two together or checks that EventText occurs in
        /// Text.
        /// </summary>
        public class TestEstimation1POPPROPORTIONInput {
            /// <summary>
            /// Kept as a string, so "95" and "0.95" are both accepted and nothing in these classes
            /// decides which form is meant; the same holds for every ConfidenceLevel below.
            /// </summary>
            public string ConfidenceLevel { get; set; }
            /// <summary>
            /// The int selectors default to 0 on a new instance, so a caller that leaves one unset
            /// sends 0; these classes give no meaning to any value.
            /// </summary>
            public int EstimationMode { get; set; }
            public string EventText { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedRatio { get; set; }
            public int TestMode { get; set; }
            /// <summary>
            /// IList rather than an array, so any list type fits; null and an empty list are both
            /// possible and are not told apart here.
            /// </summary>
            public IList<string> Text { get; set; }
        }


        /// <summary>
        /// Bounds are strings, so an empty or non-numeric bound passes through unchanged; comparing
        /// LowerBound with UpperBound needs parsing first.
        /// </summary>
        public class TestEstimation1POPPROPORTIONOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        /// <summary>
        /// ConfidenceInterval is a reference that stays null unless assigned, so readers should
        /// check it before taking LowerBound or UpperBound.
        /// </summary>
        public class TestEstimation1POPPROPORTIONOutputContents {
            public TestEstimation1POPPROPORTIONOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string Count { get; set; }
            public string Event { get; set; }
            public string EventRate { get; set; }
            /// <summary>
            /// An unset P or Z reads as null, not as 0, so parsing code must handle null as well as
            /// text.
            /// </summary>
            public string P { get; set; }
            public string Z { get; set; }
        }

        /// <summary>
        /// Adds only Contents to RootOutput, so code handling several tests can hold any of these
        /// outputs as RootOutput and cast to the concrete type to reach Contents.
        /// </summary>
        public class TestEstimation1POPPROPORTIONOutput : RootOutput { 
            public TestEstimation1POPPROPORTIONOutputContents Contents { get; set; }
        }

        /// <summary>
        /// Summary form: EventCount and SampleCount replace the Text list and EventText, so the
        /// caller supplies totals; nothing checks their relation, e.g. an EventCount of 12 with a
        /// SampleCount of 10 is stored as given.
        /// </summary>
        public class TestEstimation1POPPROPORTIONSUMMARYInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public string EventCount { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedRatio { get; set; }
            public string SampleCount { get; set; }
            public int TestMode { get; set; }
        }


        /// <summary>
        /// Same members as the non-summary interval class but a distinct type, so an instance of
        /// one cannot be assigned where the other is expected without copying each field.
        /// </summary>
        public class TestEstimation1POPPROPORTIONSUMMARYOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        /// <summary>
        /// Members match TestEstimation1POPPROPORTIONOutputContents name for name, yet the two
        /// types are unrelated, so shared handling has to copy property by property.
        /// </summary>
        public class TestEstimation1POPPROPORTIONSUMMARYOutputContents {
            public TestEstimation1POPPROPORTIONSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string Count { get; set; }
            public string Event { get; set; }
            public string EventRate { get; set; }
            public string P { get; set; }
            public string Z { get; set; }
        }

        /// <summary>
        /// Like every Output class here, the only member it adds to RootOutput is Contents.
        /// </summary>
        public class TestEstimation1POPPROPORTIONSUMMARYOutput : RootOutput {
            public TestEstimation1POPPROPORTIONSUMMARYOutputContents Contents { get; set; }
        }

    
        /// <summary>
        /// Raw-data form whose Measures list holds one string per value; the hypothesized value is
        /// given as a standard deviation, while the result reports both a standard deviation and a
        /// variance.
        /// </summary>
        public class TestEstimation1POPVARIANCEInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedStandardDeviation { get; set; }
            public IList<string> Measures { get; set; }
            public int TestMode { get; set; }
        }

        /// <summary>
        /// This interval type belongs to the StandardDeviation result; the Variance result uses the
        /// separate ConfidenceInterval2 type, so the two intervals are stored and filled
        /// independently.
        /// </summary>
        public class TestEstimation1POPVARIANCEOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        /// <summary>
        /// Value and ConfidenceInterval are independent, so Value may be set while
        /// ConfidenceInterval is still null.
        /// </summary>
        public class TestEstimation1POPVARIANCEOutputStandardDeviation {
            public TestEstimation1POPVARIANCEOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Identical members to the class above, kept as its own type for the Variance branch.
        /// </summary>
        public class TestEstimation1POPVARIANCEOutputConfidenceInterval2 {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation1POPVARIANCEOutputVariance {
            public TestEstimation1POPVARIANCEOutputConfidenceInterval2 ConfidenceInterval { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Holds Chi, Mean, N, P and two nested result objects; each nested object is null until
        /// assigned, so a path such as Contents.Variance.ConfidenceInterval.LowerBound needs a null
        /// check at every step.
        /// </summary>
        public class TestEstimation1POPVARIANCEOutputContents {
            public string Chi { get; set; }
            public string Mean { get; set; }
            public string N { get; set; }
            public string P { get; set; }
            public TestEstimation1POPVARIANCEOutputStandardDeviation StandardDeviation { get; set; }
            public TestEstimation1POPVARIANCEOutputVariance Variance { get; set; }
        }

        /// <summary>
        /// Adds only Contents to RootOutput; Contents itself is null on a new instance.
        /// </summary>
        public class TestEstimation1POPVARIANCEOutput : RootOutput {
            public TestEstimation1POPVARIANCEOutputContents Contents { get; set; }
        }

        /// <summary>
        /// Summary form offering SampleStandardDeviation, SampleSumOfSquares and SampleVariance
        /// side by side as separate strings; nothing keeps them consistent, e.g. a deviation of 2
        /// with a variance of 5 is stored as is.
        /// </summary>
        public class TestEstimation1POPVARIANCESUMMARYInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedStandardDeviation { get; set; }
            public string SampleCount { get; set; }
            public string SampleStandardDeviation { get; set; }
            public string SampleSumOfSquares { get; set; }
            public string SampleVariance { get; set; }
            public int TestMode { get; set; }
        }

        public class TestEstimation1POPVARIANCESUMMARYOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation1POPVARIANCESUMMARYOutputStandardDeviation {
            public TestEstimation1POPVARIANCESUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string Value { get; set; }
        }

        public class TestEstimation1POPVARIANCESUMMARYOutputConfidenceInterval2 {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation1POPVARIANCESUMMARYOutputVariance {
            public TestEstimation1POPVARIANCESUMMARYOutputConfidenceInterval2 ConfidenceInterval { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// Unlike the raw-data contents this has no Mean, and the matching summary input has no
        /// mean field either.
        /// </summary>
        public class TestEstimation1POPVARIANCESUMMARYOutputContents {
            public string Chi { get; set; }
            public string N { get; set; }
            public string P { get; set; }
            public TestEstimation1POPVARIANCESUMMARYOutputStandardDeviation StandardDeviation { get; set; }
            public TestEstimation1POPVARIANCESUMMARYOutputVariance Variance { get; set; }
        }

        /// <summary>
        /// Adds only Contents to RootOutput, as in the other families.
        /// </summary>
        public class TestEstimation1POPVARIANCESUMMARYOutput : RootOutput {
            public TestEstimation1POPVARIANCESUMMARYOutputContents Contents { get; set; }
        }

    
        /// <summary>
        /// Measures and Measures2 are string lists for the first and second sample; Frequencies and
        /// Frequencies2 sit beside them with no link enforced between a list and its frequencies.
        /// </summary>
        public class TestEstimation2POPDEFECTInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            /// <summary>
            /// Typed object, so any value compiles here, whether a list, an array or a dictionary,
            /// and readers need a cast or type check before use.
            /// </summary>
            public object Frequencies { get; set; }
            public object Frequencies2 { get; set; }
            public int HypothesisTest { get; set; }
            /// <summary>
            /// A count difference here, against a ratio difference in the DEFECTRATE input; that
            /// field and the result shapes are what separate the two families.
            /// </summary>
            public string HypothesizedCountDifference { get; set; }
            public IList<string> Measures { get; set; }
            public IList<string> Measures2 { get; set; }
            public int TestMode { get; set; }
        }

        public class TestEstimation2POPDEFECTOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        /// <summary>
        /// In this family each sample carries only Event, while the DEFECTRATE samples also hold
        /// Count and Ratio.
        /// </summary>
        public class TestEstimation2POPDEFECTOutputSample1 {
            public string Event { get; set; }
        }

        public class TestEstimation2POPDEFECTOutputSample2 {
            public string Event { get; set; }
        }

        /// <summary>
        /// Count sits at the top level here, whereas the DEFECTRATE contents keep a Count inside
        /// each sample.
        /// </summary>
        public class TestEstimation2POPDEFECTOutputContents {
            public TestEstimation2POPDEFECTOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string Count { get; set; }
            public string P { get; set; }
            public TestEstimation2POPDEFECTOutputSample1 Sample1 { get; set; }
            public TestEstimation2POPDEFECTOutputSample2 Sample2 { get; set; }
            public string Z { get; set; }
        }

        /// <summary>
        /// Adds only Contents to RootOutput.
        /// </summary>
        public class TestEstimation2POPDEFECTOutput : RootOutput {
            public TestEstimation2POPDEFECTOutputContents Contents { get; set; }
        }
        /// <summary>
        /// Same members as TestEstimation2POPDEFECTInput except the hypothesized value, which is
        /// HypothesizedRatioDifference.
        /// </summary>
        public class TestEstimation2POPDEFECTRATEInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public object Frequencies { get; set; }
            public object Frequencies2 { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedRatioDifference { get; set; }
            public IList<string> Measures { get; set; }
            public IList<string> Measures2 { get; set; }
            public int TestMode { get; set; }
        }
    
        public class TestEstimation2POPDEFECTRATEOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        /// <summary>
        /// Count, Event and Ratio are separate strings and nothing recalculates Ratio from the
        /// others, so each should be read as reported.
        /// </summary>
        public class TestEstimation2POPDEFECTRATEOutputSample1 {
            public string Count { get; set; }
            public string Event { get; set; }
            public string Ratio { get; set; }
        }

        public class TestEstimation2POPDEFECTRATEOutputSample2 {
            public string Count { get; set; }
            public string Event { get; set; }
            public string Ratio { get; set; }
        }

        /// <summary>
        /// No top-level Count; counts live inside Sample1 and Sample2.
        /// </summary>
        public class TestEstimation2POPDEFECTRATEOutputContents {
            public TestEstimation2POPDEFECTRATEOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string P { get; set; }
            public TestEstimation2POPDEFECTRATEOutputSample1 Sample1 { get; set; }
            public TestEstimation2POPDEFECTRATEOutputSample2 Sample2 { get; set; }
            public string Z { get; set; }
        }

        public class TestEstimation2POPDEFECTRATEOutput : RootOutput {
            public TestEstimation2POPDEFECTRATEOutputContents Contents { get; set; }
        }

        /// <summary>
        /// The 2 suffix marks the second sample: EventCount with SampleCount describe sample one,
        /// EventCount2 with SampleCount2 sample two.
        /// </summary>
        public class TestEstimation2POPDEFECTRATESUMMARYInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public string EventCount { get; set; }
            public string EventCount2 { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedRatioDifference { get; set; }
            public string SampleCount { get; set; }
            public string SampleCount2 { get; set; }
            public int TestMode { get; set; }
        }
    
        public class TestEstimation2POPDEFECTRATESUMMARYOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation2POPDEFECTRATESUMMARYOutputSample1 {
            public string Count { get; set; }
            public string Event { get; set; }
            public string Ratio { get; set; }
        }

        public class TestEstimation2POPDEFECTRATESUMMARYOutputSample2 {
            public string Count { get; set; }
            public string Event { get; set; }
            public string Ratio { get; set; }
        }

        /// <summary>
        /// Same members as the raw-data DEFECTRATE contents, declared as separate types.
        /// </summary>
        public class TestEstimation2POPDEFECTRATESUMMARYOutputContents {
            public TestEstimation2POPDEFECTRATESUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string P { get; set; }
            public TestEstimation2POPDEFECTRATESUMMARYOutputSample1 Sample1 { get; set; }
            public TestEstimation2POPDEFECTRATESUMMARYOutputSample2 Sample2 { get; set; }
            public string Z { get; set; }
        }

        public class TestEstimation2POPDEFECTRATESUMMARYOutput : RootOutput { 
            public TestEstimation2POPDEFECTRATESUMMARYOutputContents Contents { get; set; }
        }
        /// <summary>
        /// Summary form of DEFECT with the same four count strings as the DEFECTRATE summary but a
        /// count-difference hypothesis.
        /// </summary>
        public class TestEstimation2POPDEFECTSUMMARYInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public string EventCount { get; set; }
            public string EventCount2 { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedCountDifference { get; set; }
            public string SampleCount { get; set; }
            public string SampleCount2 { get; set; }
            public int TestMode { get; set; }
        }

        public class TestEstimation2POPDEFECTSUMMARYOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation2POPDEFECTSUMMARYOutputSample1 {
            public string Event { get; set; }
        }

        public class TestEstimation2POPDEFECTSUMMARYOutputSample2 {
            public string Event { get; set; }
        }

        /// <summary>
        /// Mirrors the raw-data DEFECT contents, with Count at the top level and only Event per
        /// sample.
        /// </summary>
        public class TestEstimation2POPDEFECTSUMMARYOutputContents {
            public TestEstimation2POPDEFECTSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string Count { get; set; }
            public string P { get; set; }
            public TestEstimation2POPDEFECTSUMMARYOutputSample1 Sample1 { get; set; }
            public TestEstimation2POPDEFECTSUMMARYOutputSample2 Sample2 { get; set; }
            public string Z { get; set; }
        }

        public class TestEstimation2POPDEFECTSUMMARYOutput : RootOutput {
            public TestEstimation2POPDEFECTSUMMARYOutputContents Contents { get; set; }
        }
   
        /// <summary>
        /// Raw-data two-sample input that adds EqualVarianceMode and one KnownStandardDeviation
        /// string per sample; an unset EqualVarianceMode is 0 like the other selectors.
        /// </summary>
        public class TestEstimation2POPMEANInput {
            public string ConfidenceLevel { get; set; }
            public int EqualVarianceMode { get; set; }
            public int EstimationMode { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedMeanDifference { get; set; }
            /// <summary>
            /// Defaults to null when the caller supplies no value, as does KnownStandardDeviation2.
            /// </summary>
            public string KnownStandardDeviation { get; set; }
            public string KnownStandardDeviation2 { get; set; }
            public IList<string> Measures { get; set; }
            public IList<string> Measures2 { get; set; }
            public int TestMode { get; set; }
        }

        public class TestEstimation2POPMEANOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        /// <summary>
        /// Named Group1 and Group2 here rather than Sample1 and Sample2, so code shared across
        /// families cannot rely on a single naming.
        /// </summary>
        public class TestEstimation2POPMEANOutputGroup1 {
            public string Mean { get; set; }
            public string N { get; set; }
            public string SEMean { get; set; }
            public string StandardDeviation { get; set; }
        }

        public class TestEstimation2POPMEANOutputGroup2 {
            public string Mean { get; set; }
            public string N { get; set; }
            public string SEMean { get; set; }
            public string StandardDeviation { get; set; }
        }

        /// <summary>
        /// T, Z and DegreeOfFreedom are all present as strings; any of them stays null when left
        /// unset.
        /// </summary>
        public class TestEstimation2POPMEANOutputContents {
            public TestEstimation2POPMEANOutputConfidenceInterval ConfidenceInterval { get; set; }
            /// <summary>
            /// A string, so a fractional figure and a whole number are stored alike and only
            /// parsing tells them apart.
            /// </summary>
            public string DegreeOfFreedom { get; set; }
            public TestEstimation2POPMEANOutputGroup1 Group1 { get; set; }
            public TestEstimation2POPMEANOutputGroup2 Group2 { get; set; }
            public string P { get; set; }
            public string T { get; set; }
            public string Z { get; set; }
        }

        public class TestEstimation2POPMEANOutput : RootOutput {
            public TestEstimation2POPMEANOutputContents Contents { get; set; }
        }
    
        /// <summary>
        /// Summary form giving count, mean, standard deviation, sum of squares and variance for
        /// each sample as separate strings; nothing checks that they agree.
        /// </summary>
        public class TestEstimation2POPMEANSUMMARYInput {
            public string ConfidenceLevel { get; set; }
            public int EqualVarianceMode { get; set; }
            public int EstimationMode { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedMeanDifference { get; set; }
            public string KnownStandardDeviation { get; set; }
            public string KnownStandardDeviation2 { get; set; }
            public string SampleCount { get; set; }
            public string SampleCount2 { get; set; }
            public string SampleMean { get; set; }
            public string SampleMean2 { get; set; }
            public string SampleStandardDeviation { get; set; }
            public string SampleStandardDeviation2 { get; set; }
            public string SampleSumOfSquares { get; set; }
            public string SampleSumOfSquares2 { get; set; }
            public string SampleVariance { get; set; }
            public string SampleVariance2 { get; set; }
            public int TestMode { get; set; }
        }
    
        public class TestEstimation2POPMEANSUMMARYOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation2POPMEANSUMMARYOutputGroup1 {
            public string Mean { get; set; }
            public string N { get; set; }
            public string SEMean { get; set; }
            public string StandardDeviation { get; set; }
        }

        public class TestEstimation2POPMEANSUMMARYOutputGroup2 {
            public string Mean { get; set; }
            public string N { get; set; }
            public string SEMean { get; set; }
            public string StandardDeviation { get; set; }
        }

        public class TestEstimation2POPMEANSUMMARYOutputContents {
            public TestEstimation2POPMEANSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string DegreeOfFreedom { get; set; }
            public TestEstimation2POPMEANSUMMARYOutputGroup1 Group1 { get; set; }
            public TestEstimation2POPMEANSUMMARYOutputGroup2 Group2 { get; set; }
            public string P { get; set; }
            public string T { get; set; }
            public string Z { get; set; }
        }

        /// <summary>
        /// Adds only Contents to RootOutput.
        /// </summary>
        public class TestEstimation2POPMEANSUMMARYOutput : RootOutput {
            public TestEstimation2POPMEANSUMMARYOutputContents Contents { get; set; }
        }
    
        /// <summary>
        /// Raw-data two-sample input with a text list and an event string per sample: Text pairs
        /// with EventText, Text2 with EventText2.
        /// </summary>
        public class TestEstimation2POPNONCONFORMINGInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public string EventText { get; set; }
            public string EventText2 { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedCountDifference { get; set; }
            public int TestMode { get; set; }
            public IList<string> Text { get; set; }
            public IList<string> Text2 { get; set; }
        }

        public class TestEstimation2POPNONCONFORMINGOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation2POPNONCONFORMINGOutputSample1 {
            public string Event { get; set; }
            public string EventRate { get; set; }
        }

        public class TestEstimation2POPNONCONFORMINGOutputSample2 {
            public string Event { get; set; }
            public string EventRate { get; set; }
        }

        /// <summary>
        /// Adds EstimatedCountDifference beside the top-level Count and the per-sample Event and
        /// EventRate.
        /// </summary>
        public class TestEstimation2POPNONCONFORMINGOutputContents {
            public TestEstimation2POPNONCONFORMINGOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string Count { get; set; }
            public string EstimatedCountDifference { get; set; }
            public string P { get; set; }
            public TestEstimation2POPNONCONFORMINGOutputSample1 Sample1 { get; set; }
            public TestEstimation2POPNONCONFORMINGOutputSample2 Sample2 { get; set; }
            public string Z { get; set; }
        }

        public class TestEstimation2POPNONCONFORMINGOutput : RootOutput {
            public TestEstimation2POPNONCONFORMINGOutputContents Contents { get; set; }
        }
    
        /// <summary>
        /// Summary form of NONCONFORMING, with the same four count strings as the other two-sample
        /// summaries.
        /// </summary>
        public class TestEstimation2POPNONCONFORMINGSUMMARYInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public string EventCount { get; set; }
            public string EventCount2 { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedCountDifference { get; set; }
            public string SampleCount { get; set; }
            public string SampleCount2 { get; set; }
            public int TestMode { get; set; }
        }

        public class TestEstimation2POPNONCONFORMINGSUMMARYOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation2POPNONCONFORMINGSUMMARYOutputSample1 {
            public string Event { get; set; }
            public string EventRate { get; set; }
        }

        public class TestEstimation2POPNONCONFORMINGSUMMARYOutputSample2 {
            public string Event { get; set; }
            public string EventRate { get; set; }
        }

        public class TestEstimation2POPNONCONFORMINGSUMMARYOutputContents {
            public TestEstimation2POPNONCONFORMINGSUMMARYOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string Count { get; set; }
            public string EstimatedCountDifference { get; set; }
            public string P { get; set; }
            public TestEstimation2POPNONCONFORMINGSUMMARYOutputSample1 Sample1 { get; set; }
            public TestEstimation2POPNONCONFORMINGSUMMARYOutputSample2 Sample2 { get; set; }
            public string Z { get; set; }
        }

        /// <summary>
        /// Adds only Contents to RootOutput.
        /// </summary>
        public class TestEstimation2POPNONCONFORMINGSUMMARYOutput : RootOutput { 
            public TestEstimation2POPNONCONFORMINGSUMMARYOutputContents Contents { get; set; }
        }
    
        /// <summary>
        /// Shaped like the NONCONFORMING input but with a ratio-difference hypothesis in place of a
        /// count difference.
        /// </summary>
        public class TestEstimation2POPPROPORTIONInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public string EventText { get; set; }
            public string EventText2 { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedRatioDifference { get; set; }
            public int TestMode { get; set; }
            public IList<string> Text { get; set; }
            public IList<string> Text2 { get; set; }
        }

        public class TestEstimation2POPPROPORTIONOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        public class TestEstimation2POPPROPORTIONOutputSample1 {
            public string Count { get; set; }
            public string Event { get; set; }
            public string EventRate { get; set; }
        }

        public class TestEstimation2POPPROPORTIONOutputSample2 {
            public string Count { get; set; }
            public string Event { get; set; }
            public string EventRate { get; set; }
        }

        /// <summary>
        /// EstimatedRatioDifference takes the place of the top-level Count used by NONCONFORMING,
        /// and each sample holds its own Count.
        /// </summary>
        public class TestEstimation2POPPROPORTIONOutputContents {
            public TestEstimation2POPPROPORTIONOutputConfidenceInterval ConfidenceInterval { get; set; }
            public string EstimatedRatioDifference { get; set; }
            public string P { get; set; }
            public TestEstimation2POPPROPORTIONOutputSample1 Sample1 { get; set; }
            public TestEstimation2POPPROPORTIONOutputSample2 Sample2 { get; set; }
            public string Z { get; set; }
        }

        public class TestEstimation2POPPROPORTIONOutput : RootOutput {
            public TestEstimation2POPPROPORTIONOutputContents Contents { get; set; }
        }
    
        
        /// <summary>
        /// Summary form with the same members as the other two-sample summary inputs that use a
        /// ratio-difference hypothesis.
        /// </summary>
        public class TestEstimation2POPPROPORTIONSUMMARYInput {
            public string ConfidenceLevel { get; set; }
            public int EstimationMode { get; set; }
            public string EventCount { get; set; }
            public string EventCount2 { get; set; }
            public int HypothesisTest { get; set; }
            public string HypothesizedRatioDifference { get; set; }
            public string SampleCount { get; set; }
            public string SampleCount2 { get; set; }
            public int TestMode { get; set; }
        }

        public class TestEstimation2POPPROPORTIONSUMMARYOutputConfidenceInterval {
            public string LowerBound { get; set; }
            public string UpperBound { get; set; }
        }

        /// <summary>
        /// Same members as TestEstimation2POPPROPORTIONOutputSample1, declared as a separate type
        /// for the summary form.
        /// </summary>
        public class TestEstimation2POPPROPORTIONSUMMARYOutputSample1 {
            public string Count { get; set; }
            public string Event { get; set; }
            public string EventRate { get; set; }
        }

        public class TestEstimation2POPPROPORTIONSUMMARYOutputSample2 {
            public string Count { get; set; }
            public string Event { get; set; }
            public string EventRate { get; set; }
        }

    }
