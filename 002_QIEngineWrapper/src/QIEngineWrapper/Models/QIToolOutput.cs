/*
 * Declares plain data types for a family of statistical tools: gauge R&R and gauge variation
 * studies, histograms, normal process capability, random data generation, regression and
 * reliability. Most tools appear as an Input class of parameters and an Output class that derives
 * from RootOutput and adds one Contents property, whose type nests further classes down to leaf
 * properties. No member has a body, constructor or initializer, so reference-typed properties stay
 * null and int properties stay 0 until a caller assigns them. Numeric parameters and results are
 * mostly strings, while mode, code and seed settings are ints, so any arithmetic needs parsing
 * outside these types.
 */
namespace QIEngineWrapper.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// GageRNRXbarROutputGageRNR
    /// </summary>
    public class GageRNRXbarROutputGageRNR
    {
        /// <summary>
        /// Groups five separately typed result objects. None is created here, so each of the five
        /// is null until assigned, and a reader walking the tree must null-check each one before
        /// going deeper.
        /// </summary>
        public GageRNRXbarROutputPartToPart PartToPart { get; set; }

        public GageRNRXbarROutputRepeatability Repeatability { get; set; }

        public GageRNRXbarROutputReproducibility Reproducibility { get; set; }

        public GageRNRXbarROutputTotalGageRNR TotalGageRNR { get; set; }

        public GageRNRXbarROutputTotalVariation TotalVariation { get; set; }

    }
    /// <summary>
    /// GageRNRXbarROutputK1
    /// </summary>
    public class GageRNRXbarROutputK1
    {
        /// <summary>
        /// Pairs an int count with a string value. The count can be compared as an integer, but the
        /// paired Value is text that must be parsed before use.
        /// </summary>
        public int RepeatCount { get; set; }

        public string Value { get; set; }

    }
    /// <summary>
    /// GageRNRXbarROutputK2
    /// </summary>
    public class GageRNRXbarROutputK2
    {
        /// <summary>
        /// Same two-member shape as GageRNRXbarROutputK1, keyed by OperatorCount instead of
        /// RepeatCount; the classes are distinct types and cannot be assigned to one another.
        /// </summary>
        public int OperatorCount { get; set; }

        public string Value { get; set; }

    }
    /// <summary>
    /// GageRNRXbarROutputK3
    /// </summary>
    public class GageRNRXbarROutputK3
    {
        /// <summary>
        /// Third member of the K1/K2/K3 family, keyed by SampleCount; the paired Value stays a
        /// string like the other two.
        /// </summary>
        public int SampleCount { get; set; }

        public string Value { get; set; }

    }
    /// <summary>
    /// GageRNRXbarROutputVariables
    /// </summary>
    public class GageRNRXbarROutputVariables
    {
        /// <summary>
        /// K1, K2 and K3 are independent lists. Nothing here enforces a length, ordering or unique
        /// counts, so a list may be null, empty or hold two entries with the same count.
        /// </summary>
        public IList<GageRNRXbarROutputK1> K1 { get; set; }

        public IList<GageRNRXbarROutputK2> K2 { get; set; }

        public IList<GageRNRXbarROutputK3> K3 { get; set; }

        /// <summary>
        /// RbarMean, Rp and XbarDiff are single scalar strings that sit beside the three lists
        /// rather than inside them.
        /// </summary>
        public string RbarMean { get; set; }

        public string Rp { get; set; }

        public string XbarDiff { get; set; }

    }
    /// <summary>
    /// GageRNRXbarROutputContents
    /// </summary>
    public class GageRNRXbarROutputContents
    {
        /// <summary>
        /// Splits the result into the GageRNR block of result objects and the Variables block of
        /// lists and scalars; either may be null if not assigned.
        /// </summary>
        public GageRNRXbarROutputGageRNR GageRNR { get; set; }

        public GageRNRXbarROutputVariables Variables { get; set; }

    }
    /// <summary>
    /// GageRNRXbarROutput
    /// </summary>
    public class GageRNRXbarROutput : RootOutput
    {
        /// <summary>
        /// Contents is the only member added to RootOutput. A value is reached by a path such as
        /// Contents.GageRNR.Repeatability, with a null check at each step.
        /// </summary>
        public GageRNRXbarROutputContents Contents { get; set; }

    }
    /// <summary>
    /// GageVariationBiasInput
    /// </summary>
    public class GageVariationBiasInput
    {
        /// <summary>
        /// ConfidenceLevel is passed as a string, not a number, so its format is whatever the
        /// caller writes.
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// GageVariationMode is an int shared by name with the linearity, range, repeatability and
        /// reproducibility inputs; left unset it is 0.
        /// </summary>
        public int GageVariationMode { get; set; }

        /// <summary>
        /// KnownStandardDeviation and StandardValue are single strings, separate from the Measures
        /// list.
        /// </summary>
        public string KnownStandardDeviation { get; set; }

        /// <summary>
        /// Each element is one measurement as text; the list may be null or empty, since nothing
        /// here checks it.
        /// </summary>
        public IList<string> Measures { get; set; }

        /// <summary>
        /// Int setting that also appears on GageVariationLinearityInput and
        /// ProcessCapabilityNormalInput; unset, it reads as 0.
        /// </summary>
        public int StandardDeviationEstimateMode { get; set; }

        public string StandardValue { get; set; }

        public string Tolerance { get; set; }

    }
    /// <summary>
    /// GageVariationBiasOutputContents
    /// </summary>
    public class GageVariationBiasOutputContents
    {
        /// <summary>
        /// Six result strings: Bias, the two limit fields around it, two percentage fields and P.
        /// Nothing here checks that BiasLowerLimit is below BiasUpperLimit.
        /// </summary>
        public string Bias { get; set; }

        public string BiasLowerLimit { get; set; }

        public string BiasPercentageStudyVariation { get; set; }

        public string BiasPercentageTolerance { get; set; }

        public string BiasUpperLimit { get; set; }

        public string P { get; set; }

    }
    /// <summary>
    /// GageVariationBiasOutput
    /// </summary>
    public class GageVariationBiasOutput : RootOutput
    {
        /// <summary>
        /// Bias results sit one level below the output root, in Contents.
        /// </summary>
        public GageVariationBiasOutputContents Contents { get; set; }

    }
    /// <summary>
    /// GageVariationLinearityInput
    /// </summary>
    public class GageVariationLinearityInput
    {
        /// <summary>
        /// Carries three separate string lists: Measures, References and Samples.
        /// </summary>
        public string ConfidenceLevel { get; set; }

        public int GageVariationMode { get; set; }

        /// <summary>
        /// Measures, References and Samples are not tied together in this type; if entries are
        /// meant to pair up by index, the caller must keep all three lists the same length.
        /// </summary>
        public IList<string> Measures { get; set; }

        public IList<string> References { get; set; }

        public IList<string> Samples { get; set; }

        public int StandardDeviationEstimateMode { get; set; }

        /// <summary>
        /// StudyVariation is one string, unlike the three lists beside it.
        /// </summary>
        public string StudyVariation { get; set; }

    }
    /// <summary>
    /// GageVariationLinearityOutputGageBia
    /// </summary>
    public class GageVariationLinearityOutputGageBia
    {
        /// <summary>
        /// One entry of the GageBias list; its Reference string is the member that tells entries
        /// apart, and the other four members are result strings.
        /// </summary>
        public string Bias { get; set; }

        public string BiasPercentage { get; set; }

        public string P { get; set; }

        public string Reference { get; set; }

        public string T { get; set; }

    }
    /// <summary>
    /// GageVariationLinearityOutputConstant
    /// </summary>
    public class GageVariationLinearityOutputConstant
    {
        /// <summary>
        /// Same four members as GageVariationLinearityOutputSlope (P, SE, T, Value), but the two
        /// are separate classes and cannot be swapped.
        /// </summary>
        public string P { get; set; }

        public string SE { get; set; }

        public string T { get; set; }

        public string Value { get; set; }

    }
    /// <summary>
    /// GageVariationLinearityOutputSlope
    /// </summary>
    public class GageVariationLinearityOutputSlope
    {
        /// <summary>
        /// Mirrors GageVariationLinearityOutputConstant member for member; it fills the Slope
        /// property of the linearity block.
        /// </summary>
        public string P { get; set; }

        public string SE { get; set; }

        public string T { get; set; }

        public string Value { get; set; }

    }
    /// <summary>
    /// GageVariationLinearityOutputGageLinearity
    /// </summary>
    public class GageVariationLinearityOutputGageLinearity
    {
        /// <summary>
        /// Nests the Constant and Slope objects, then adds Linearity, LinearityPercentage, RSquare
        /// and StandardDeviation as scalar strings.
        /// </summary>
        public GageVariationLinearityOutputConstant Constant { get; set; }

        public string Linearity { get; set; }

        public string LinearityPercentage { get; set; }

        public string RSquare { get; set; }

        public GageVariationLinearityOutputSlope Slope { get; set; }

        public string StandardDeviation { get; set; }

    }
    /// <summary>
    /// GageVariationLinearityOutputGuideLine
    /// </summary>
    public class GageVariationLinearityOutputGuideLine
    {
        /// <summary>
        /// One point of a line: X and Y with CILower and CIUpper beside them, all strings, so a
        /// consumer must parse them before plotting.
        /// </summary>
        public string CILower { get; set; }

        public string CIUpper { get; set; }

        public string X { get; set; }

        public string Y { get; set; }

    }
    /// <summary>
    /// GageVariationLinearityOutputContents
    /// </summary>
    public class GageVariationLinearityOutputContents
    {
        /// <summary>
        /// GageBias and GuideLine are lists, while GageLinearity is a single object. Nothing
        /// relates the two list lengths.
        /// </summary>
        public IList<GageVariationLinearityOutputGageBia> GageBias { get; set; }

        public GageVariationLinearityOutputGageLinearity GageLinearity { get; set; }

        public IList<GageVariationLinearityOutputGuideLine> GuideLine { get; set; }

    }
    /// <summary>
    /// GageVariationLinearityOutput
    /// </summary>
    public class GageVariationLinearityOutput : RootOutput
    {
        public GageVariationLinearityOutputContents Contents { get; set; }

    }
    /// <summary>
    /// GageVariationRangeInput
    /// </summary>
    public class GageVariationRangeInput
    {
        /// <summary>
        /// Holds two measurement lists, Measures and Measures2. Nothing here checks that they have
        /// equal length.
        /// </summary>
        public int GageVariationMode { get; set; }

        public IList<string> Measures { get; set; }

        public IList<string> Measures2 { get; set; }

        public string StudyVariation { get; set; }

        /// <summary>
        /// StudyVariation and Tolerance are plain strings; an empty or null value is not rejected
        /// here.
        /// </summary>
        public string Tolerance { get; set; }

    }
    /// <summary>
    /// GageVariationRangeOutputContents
    /// </summary>
    public class GageVariationRangeOutputContents
    {
        /// <summary>
        /// Three scalar results: GageRNR, GageRNRPercentage and MeanRange, with no nesting beneath
        /// Contents.
        /// </summary>
        public string GageRNR { get; set; }

        public string GageRNRPercentage { get; set; }

        public string MeanRange { get; set; }

    }
    /// <summary>
    /// GageVariationRangeOutput
    /// </summary>
    public class GageVariationRangeOutput : RootOutput
    {
        /// <summary>
        /// Range results are reached as Contents.GageRNR, Contents.GageRNRPercentage and
        /// Contents.MeanRange.
        /// </summary>
        public GageVariationRangeOutputContents Contents { get; set; }

    }
    /// <summary>
    /// GageVariationRepeatabilityInput
    /// </summary>
    public class GageVariationRepeatabilityInput
    {
        /// <summary>
        /// Uses the same three lists (Measures, Operators, Samples) as
        /// GageVariationReproducibilityInput, plus a ManagementStandardDeviation string.
        /// </summary>
        public string ConfidenceLevel { get; set; }

        public int GageVariationMode { get; set; }

        public string ManagementStandardDeviation { get; set; }

        public IList<string> Measures { get; set; }

        /// <summary>
        /// Operators and Samples are string lists beside Measures; any index pairing among them
        /// depends on the caller, since no length check exists here.
        /// </summary>
        public IList<string> Operators { get; set; }

        public IList<string> Samples { get; set; }

    }
    /// <summary>
    /// GageVariationRepeatabilityOutputContents
    /// </summary>
    public class GageVariationRepeatabilityOutputContents
    {
        /// <summary>
        /// MeanR is reported beside RLCL and RUCL, along with Repeatability and StandardDeviation,
        /// all as strings.
        /// </summary>
        public string MeanR { get; set; }

        public string RLCL { get; set; }

        public string RUCL { get; set; }

        public string Repeatability { get; set; }

        public string StandardDeviation { get; set; }

    }
    /// <summary>
    /// GageVariationRepeatabilityOutput
    /// </summary>
    public class GageVariationRepeatabilityOutput : RootOutput
    {
        /// <summary>
        /// Repeatability results are one flat object beneath Contents.
        /// </summary>
        public GageVariationRepeatabilityOutputContents Contents { get; set; }

    }
    /// <summary>
    /// GageVariationReproducibilityInput
    /// </summary>
    public class GageVariationReproducibilityInput
    {
        /// <summary>
        /// Same members as the repeatability input without ManagementStandardDeviation: a
        /// confidence string, the int mode and three string lists.
        /// </summary>
        public string ConfidenceLevel { get; set; }

        public int GageVariationMode { get; set; }

        public IList<string> Measures { get; set; }

        public IList<string> Operators { get; set; }

        public IList<string> Samples { get; set; }

    }
    /// <summary>
    /// GageVariationReproducibilityOutputContents
    /// </summary>
    public class GageVariationReproducibilityOutputContents
    {
        /// <summary>
        /// Reproducibility is paired with an adjusted ReproducibilityAdj value.
        /// </summary>
        public string Reproducibility { get; set; }

        public string ReproducibilityAdj { get; set; }

        /// <summary>
        /// The property name is spelled StandardDeviaitonAdj; code that reads this member must use
        /// that spelling.
        /// </summary>
        public string StandardDeviaitonAdj { get; set; }

    }
    /// <summary>
    /// GageVariationReproducibilityOutput
    /// </summary>
    public class GageVariationReproducibilityOutput : RootOutput
    {
        /// <summary>
        /// Reproducibility results sit in one flat Contents object.
        /// </summary>
        public GageVariationReproducibilityOutputContents Contents { get; set; }

    }
    /// <summary>
    /// HistogramInput
    /// </summary>
    public class HistogramInput
    {
        /// <summary>
        /// HistogramMode is an int that defaults to 0 when unset; the data come as the string list
        /// Values.
        /// </summary>
        public int HistogramMode { get; set; }

        public IList<string> Values { get; set; }

    }
    /// <summary>
    /// HistogramOutputBinInformation
    /// </summary>
    public class HistogramOutputBinInformation
    {
        /// <summary>
        /// One bin, given by Count, Max and Min. Count is a string here, not an int, so it is
        /// parsed like the other values.
        /// </summary>
        public string Count { get; set; }

        public string Max { get; set; }

        public string Min { get; set; }

    }
    /// <summary>
    /// HistogramOutputContents
    /// </summary>
    public class HistogramOutputContents
    {
        /// <summary>
        /// BinCount is a string, and nothing links it to the number of entries actually held in
        /// BinInformation.
        /// </summary>
        public string BinCount { get; set; }

        /// <summary>
        /// Bins appear in list order; this type does not sort them or check that Min and Max ranges
        /// join up.
        /// </summary>
        public IList<HistogramOutputBinInformation> BinInformation { get; set; }

        public string BinSize { get; set; }

        /// <summary>
        /// RangeMax and RangeMin describe the overall range separately from the per-bin limits.
        /// </summary>
        public string RangeMax { get; set; }

        public string RangeMin { get; set; }

    }
    /// <summary>
    /// HistogramOutput
    /// </summary>
    public class HistogramOutput : RootOutput
    {
        public HistogramOutputContents Contents { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalInput
    /// </summary>
    public class ProcessCapabilityNormalInput
    {
        /// <summary>
        /// DistributionCode is an int that also appears on each random-generation input; unset, it
        /// is 0.
        /// </summary>
        public int DistributionCode { get; set; }

        /// <summary>
        /// LowerSpecLimit, Target and UpperSpecLimit are separate strings. Nothing here checks
        /// their order or whether any is empty.
        /// </summary>
        public string LowerSpecLimit { get; set; }

        public IList<string> Measures { get; set; }

        /// <summary>
        /// MovingRange and SubgroupSize are strings, not ints, even though they sit beside int
        /// settings.
        /// </summary>
        public string MovingRange { get; set; }

        public int StandardDeviationEstimateMode { get; set; }

        public string SubgroupSize { get; set; }

        public string Target { get; set; }

        public string Tolerance { get; set; }

        public string UpperSpecLimit { get; set; }

        /// <summary>
        /// These two settings are ints rather than bools, so they carry whatever integer the caller
        /// assigns, 0 by default.
        /// </summary>
        public int UseUBCForOverallAnalysis { get; set; }

        public int UseUBCForWithinSubgroupAnalysis { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputLongTerm
    /// </summary>
    public class ProcessCapabilityNormalOutputLongTerm
    {
        /// <summary>
        /// The long-term index set: Cpm, PPL, PPU, Pp, Ppk, then PpBench, ZBench, ZLSL and ZUSL.
        /// </summary>
        public string Cpm { get; set; }

        public string PPL { get; set; }

        public string PPU { get; set; }

        public string Pp { get; set; }

        public string PpBench { get; set; }

        public string Ppk { get; set; }

        public string ZBench { get; set; }

        public string ZLSL { get; set; }

        public string ZUSL { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputShortTerm
    /// </summary>
    public class ProcessCapabilityNormalOutputShortTerm
    {
        /// <summary>
        /// The short-term set uses CPL, CPU, Cp and Cpk in place of the long-term indices, but
        /// shares PpBench, ZBench, ZLSL and ZUSL by name with
        /// ProcessCapabilityNormalOutputLongTerm.
        /// </summary>
        public string CPL { get; set; }

        public string CPU { get; set; }

        public string Cp { get; set; }

        public string Cpk { get; set; }

        public string PpBench { get; set; }

        public string ZBench { get; set; }

        public string ZLSL { get; set; }

        public string ZUSL { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputCapability
    /// </summary>
    public class ProcessCapabilityNormalOutputCapability
    {
        /// <summary>
        /// Holds the long-term and short-term index objects side by side; either may be null.
        /// </summary>
        public ProcessCapabilityNormalOutputLongTerm LongTerm { get; set; }

        public ProcessCapabilityNormalOutputShortTerm ShortTerm { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputLongTerm2
    /// </summary>
    public class ProcessCapabilityNormalOutputLongTerm2
    {
        /// <summary>
        /// The "2" suffix keeps this type apart from ProcessCapabilityNormalOutputLongTerm. It
        /// holds OverUSL, Total and UnderLSL instead of indices.
        /// </summary>
        public string OverUSL { get; set; }

        public string Total { get; set; }

        public string UnderLSL { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputShortTerm2
    /// </summary>
    public class ProcessCapabilityNormalOutputShortTerm2
    {
        /// <summary>
        /// Same three members as ProcessCapabilityNormalOutputLongTerm2, under a separate type used
        /// for the ShortTerm slot of Expected.
        /// </summary>
        public string OverUSL { get; set; }

        public string Total { get; set; }

        public string UnderLSL { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputExpected
    /// </summary>
    public class ProcessCapabilityNormalOutputExpected
    {
        /// <summary>
        /// The property names LongTerm and ShortTerm repeat under Capability, Expected and Points,
        /// but each points to a different type; the suffixes 2 and 3 on the class names are what
        /// tell them apart.
        /// </summary>
        public ProcessCapabilityNormalOutputLongTerm2 LongTerm { get; set; }

        public ProcessCapabilityNormalOutputShortTerm2 ShortTerm { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputObserved
    /// </summary>
    public class ProcessCapabilityNormalOutputObserved
    {
        /// <summary>
        /// Observed has the same three members as the expected long- and short-term types, yet it
        /// has no long/short split of its own.
        /// </summary>
        public string OverUSL { get; set; }

        public string Total { get; set; }

        public string UnderLSL { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputPerformace
    /// </summary>
    public class ProcessCapabilityNormalOutputPerformace
    {
        /// <summary>
        /// The class and property name are spelled Performace; both must be used in that spelling.
        /// It groups Expected, which splits into long and short term, with Observed, which does
        /// not.
        /// </summary>
        public ProcessCapabilityNormalOutputExpected Expected { get; set; }

        public ProcessCapabilityNormalOutputObserved Observed { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputLongTerm3
    /// </summary>
    public class ProcessCapabilityNormalOutputLongTerm3
    {
        /// <summary>
        /// A single X/Y pair of strings; the "3" suffix separates it from the other LongTerm types.
        /// </summary>
        public string X { get; set; }

        public string Y { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputShortTerm3
    /// </summary>
    public class ProcessCapabilityNormalOutputShortTerm3
    {
        /// <summary>
        /// Identical in shape to ProcessCapabilityNormalOutputLongTerm3 but a distinct type, used
        /// for the ShortTerm list of Points.
        /// </summary>
        public string X { get; set; }

        public string Y { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputPoints
    /// </summary>
    public class ProcessCapabilityNormalOutputPoints
    {
        /// <summary>
        /// Two independent point lists. Their lengths need not match, and either may be null or
        /// empty.
        /// </summary>
        public IList<ProcessCapabilityNormalOutputLongTerm3> LongTerm { get; set; }

        public IList<ProcessCapabilityNormalOutputShortTerm3> ShortTerm { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputProcessData
    /// </summary>
    public class ProcessCapabilityNormalOutputProcessData
    {
        /// <summary>
        /// Repeats LSL, USL and Target beside SampleMean, SampleN and the overall and within
        /// standard deviations. SampleN is a string, so a count here also needs parsing.
        /// </summary>
        public string LSL { get; set; }

        public string OverallStandardDeviation { get; set; }

        public string SampleMean { get; set; }

        public string SampleN { get; set; }

        public string Target { get; set; }

        public string USL { get; set; }

        public string WithinStandardDeviation { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutputContents
    /// </summary>
    public class ProcessCapabilityNormalOutputContents
    {
        /// <summary>
        /// The four branches are separate nullable objects. A value such as a short-term Cpk is
        /// reached as Contents.Capability.ShortTerm.Cpk, three dereferences below Contents.
        /// </summary>
        public ProcessCapabilityNormalOutputCapability Capability { get; set; }

        public ProcessCapabilityNormalOutputPerformace Performace { get; set; }

        public ProcessCapabilityNormalOutputPoints Points { get; set; }

        public ProcessCapabilityNormalOutputProcessData ProcessData { get; set; }

    }
    /// <summary>
    /// ProcessCapabilityNormalOutput
    /// </summary>
    public class ProcessCapabilityNormalOutput : RootOutput
    {
        /// <summary>
        /// Process capability results all hang from Contents.
        /// </summary>
        public ProcessCapabilityNormalOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RandomGenerateExponentialInput
    /// </summary>
    public class RandomGenerateExponentialInput
    {
        /// <summary>
        /// Count and DecimalPoint are strings, while DistributionCode and Seed are ints. The same
        /// four members recur on all six random-generation inputs.
        /// </summary>
        public string Count { get; set; }

        public string DecimalPoint { get; set; }

        public int DistributionCode { get; set; }

        /// <summary>
        /// FailureRate, Location and Scale are further string parameters. They are not checked
        /// against one another here.
        /// </summary>
        public string FailureRate { get; set; }

        public string Location { get; set; }

        public string Scale { get; set; }

        /// <summary>
        /// Seed is an int; left unset it is 0, which is still a valid int value passed along as is.
        /// </summary>
        public int Seed { get; set; }

    }
    /// <summary>
    /// RandomGenerateExponentialOutputContents
    /// </summary>
    public class RandomGenerateExponentialOutputContents
    {
        /// <summary>
        /// The generated values arrive as strings in one list; nothing here ties its length to the
        /// Count that was requested.
        /// </summary>
        public IList<string> RandomData { get; set; }

    }
    /// <summary>
    /// RandomGenerateExponentialOutput
    /// </summary>
    public class RandomGenerateExponentialOutput : RootOutput
    {
        public RandomGenerateExponentialOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RandomGenerateGammaInput
    /// </summary>
    public class RandomGenerateGammaInput
    {
        /// <summary>
        /// Has every member of RandomGenerateExponentialInput plus Shape, though it is a separate
        /// class with no inheritance between the two.
        /// </summary>
        public string Count { get; set; }

        public string DecimalPoint { get; set; }

        public int DistributionCode { get; set; }

        public string FailureRate { get; set; }

        public string Location { get; set; }

        public string Scale { get; set; }

        public int Seed { get; set; }

        /// <summary>
        /// Shape is the one member that the exponential input lacks.
        /// </summary>
        public string Shape { get; set; }

    }
    /// <summary>
    /// RandomGenerateGammaOutputContents
    /// </summary>
    public class RandomGenerateGammaOutputContents
    {
        /// <summary>
        /// Same single RandomData member as the exponential contents, under its own type.
        /// </summary>
        public IList<string> RandomData { get; set; }

    }
    /// <summary>
    /// RandomGenerateGammaOutput
    /// </summary>
    public class RandomGenerateGammaOutput : RootOutput
    {
        public RandomGenerateGammaOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RandomGenerateLognormalInput
    /// </summary>
    public class RandomGenerateLognormalInput
    {
        /// <summary>
        /// Uses lnXMean and lnXStandardDeviation, which begin with a lower-case letter, alongside
        /// Location. Code that reads them must match that spelling.
        /// </summary>
        public string Count { get; set; }

        public string DecimalPoint { get; set; }

        public int DistributionCode { get; set; }

        public string Location { get; set; }

        public int Seed { get; set; }

        public string lnXMean { get; set; }

        public string lnXStandardDeviation { get; set; }

    }
    /// <summary>
    /// RandomGenerateLognormalOutputContents
    /// </summary>
    public class RandomGenerateLognormalOutputContents
    {
        /// <summary>
        /// Lognormal output repeats the single-list RandomData shape.
        /// </summary>
        public IList<string> RandomData { get; set; }

    }
    /// <summary>
    /// RandomGenerateLognormalOutput
    /// </summary>
    public class RandomGenerateLognormalOutput : RootOutput
    {
        public RandomGenerateLognormalOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RandomGenerateNormalInput
    /// </summary>
    public class RandomGenerateNormalInput
    {
        /// <summary>
        /// Takes Mean and StandardDeviation as strings, with no Location, Scale or Shape members.
        /// </summary>
        public string Count { get; set; }

        public string DecimalPoint { get; set; }

        public int DistributionCode { get; set; }

        public string Mean { get; set; }

        public int Seed { get; set; }

        public string StandardDeviation { get; set; }

    }
    /// <summary>
    /// RandomGenerateNormalOutputContents
    /// </summary>
    public class RandomGenerateNormalOutputContents
    {
        /// <summary>
        /// Normal output repeats the single-list RandomData shape.
        /// </summary>
        public IList<string> RandomData { get; set; }

    }
    /// <summary>
    /// RandomGenerateNormalOutput
    /// </summary>
    public class RandomGenerateNormalOutput : RootOutput
    {
        public RandomGenerateNormalOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RandomGenerateTriangularInput
    /// </summary>
    public class RandomGenerateTriangularInput
    {
        /// <summary>
        /// Uses MinValue, MaxValue and Mode. Mode here is a string parameter, unlike the int
        /// members elsewhere whose names end in Mode.
        /// </summary>
        public string Count { get; set; }

        public string DecimalPoint { get; set; }

        public int DistributionCode { get; set; }

        public string MaxValue { get; set; }

        public string MinValue { get; set; }

        public string Mode { get; set; }

        public int Seed { get; set; }

    }
    /// <summary>
    /// RandomGenerateTriangularOutputContents
    /// </summary>
    public class RandomGenerateTriangularOutputContents
    {
        /// <summary>
        /// Triangular output holds only RandomData.
        /// </summary>
        public IList<string> RandomData { get; set; }

    }
    /// <summary>
    /// RandomGenerateTriangularOutput
    /// </summary>
    public class RandomGenerateTriangularOutput : RootOutput
    {
        public RandomGenerateTriangularOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RandomGenerateUniformInput
    /// </summary>
    public class RandomGenerateUniformInput
    {
        /// <summary>
        /// Takes MinValue and MaxValue as strings. Nothing here checks that MinValue is the smaller
        /// of the two.
        /// </summary>
        public string Count { get; set; }

        public string DecimalPoint { get; set; }

        public int DistributionCode { get; set; }

        public string MaxValue { get; set; }

        public string MinValue { get; set; }

        public int Seed { get; set; }

    }
    /// <summary>
    /// RandomGenerateUniformOutputContents
    /// </summary>
    public class RandomGenerateUniformOutputContents
    {
        /// <summary>
        /// Uniform output holds only RandomData.
        /// </summary>
        public IList<string> RandomData { get; set; }

    }
    /// <summary>
    /// RandomGenerateUniformOutput
    /// </summary>
    public class RandomGenerateUniformOutput : RootOutput
    {
        public RandomGenerateUniformOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RandomGenerateWeibullInput
    /// </summary>
    public class RandomGenerateWeibullInput
    {
        /// <summary>
        /// Has the same members as RandomGenerateGammaInput, including Shape, but remains a
        /// separate type.
        /// </summary>
        public string Count { get; set; }

        public string DecimalPoint { get; set; }

        public int DistributionCode { get; set; }

        public string FailureRate { get; set; }

        public string Location { get; set; }

        public string Scale { get; set; }

        public int Seed { get; set; }

        public string Shape { get; set; }

    }
    /// <summary>
    /// RandomGenerateWeibullOutputContents
    /// </summary>
    public class RandomGenerateWeibullOutputContents
    {
        /// <summary>
        /// Weibull output repeats the single RandomData list, the last of the six random-generation
        /// result shapes.
        /// </summary>
        public IList<string> RandomData { get; set; }

    }
    /// <summary>
    /// RandomGenerateWeibullOutput
    /// </summary>
    public class RandomGenerateWeibullOutput : RootOutput
    {
        public RandomGenerateWeibullOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RegressionLinearInput
    /// </summary>
    public class RegressionLinearInput
    {
        /// <summary>
        /// The linear, multiple linear and quadratic inputs all have these same five members.
        /// </summary>
        public string ConfidenceLevel { get; set; }

        /// <summary>
        /// A list of string lists. Nothing here fixes which level is the outer one, checks that the
        /// inner lists have equal length, or checks that they match Responses.
        /// </summary>
        public IList<IList<string>> Predictors { get; set; }
        
        public int RegressionMode { get; set; }

        public IList<string> Responses { get; set; }

        /// <summary>
        /// UseConstant and RegressionMode are ints that default to 0 when not set.
        /// </summary>
        public int UseConstant { get; set; }

    }
    /// <summary>
    /// RegressionLinearOutputError
    /// </summary>
    public class RegressionLinearOutputError
    {
        /// <summary>
        /// The Error row carries DegreeOfFreedom, MeanSquares and SumOfSquares but no F or P.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string MeanSquares { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionLinearOutputRegression
    /// </summary>
    public class RegressionLinearOutputRegression
    {
        /// <summary>
        /// The Regression row adds F and P to the three members of the error row.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string F { get; set; }

        public string MeanSquares { get; set; }

        public string P { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionLinearOutputTotal
    /// </summary>
    public class RegressionLinearOutputTotal
    {
        /// <summary>
        /// The Total row has only DegreeOfFreedom and SumOfSquares.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionLinearOutputAnalysisOfVariance
    /// </summary>
    public class RegressionLinearOutputAnalysisOfVariance
    {
        /// <summary>
        /// Error, Regression and Total are three separate nullable rows; no totals are computed or
        /// checked here.
        /// </summary>
        public RegressionLinearOutputError Error { get; set; }

        public RegressionLinearOutputRegression Regression { get; set; }

        public RegressionLinearOutputTotal Total { get; set; }

    }
    /// <summary>
    /// RegressionLinearOutputGuideLine
    /// </summary>
    public class RegressionLinearOutputGuideLine
    {
        /// <summary>
        /// One line point: X and Y, with CILower/CIUpper and PILower/PIUpper pairs, all held as
        /// strings.
        /// </summary>
        public string CILower { get; set; }

        public string CIUpper { get; set; }

        public string PILower { get; set; }

        public string PIUpper { get; set; }

        public string X { get; set; }

        public string Y { get; set; }

    }
    /// <summary>
    /// RegressionLinearOutputRegression2
    /// </summary>
    public class RegressionLinearOutputRegression2
    {
        /// <summary>
        /// Coefficients use four fixed slots, Beta0 through Beta3. Any slot the result does not
        /// fill stays null.
        /// </summary>
        public string Beta0 { get; set; }

        public string Beta1 { get; set; }

        public string Beta2 { get; set; }

        public string Beta3 { get; set; }

        /// <summary>
        /// RSquare, RSquareAdj and StandardError sit in the same object as the coefficients here,
        /// unlike the multiple-linear output, which puts them in a separate RegressionModel.
        /// </summary>
        public string RSquare { get; set; }

        public string RSquareAdj { get; set; }

        public string StandardError { get; set; }

    }
    /// <summary>
    /// RegressionLinearOutputContents
    /// </summary>
    public class RegressionLinearOutputContents
    {
        /// <summary>
        /// Groups the ANOVA table, a GuideLine list and the coefficient object.
        /// </summary>
        public RegressionLinearOutputAnalysisOfVariance AnalysisOfVariance { get; set; }

        public IList<RegressionLinearOutputGuideLine> GuideLine { get; set; }

        public RegressionLinearOutputRegression2 Regression { get; set; }

    }
    /// <summary>
    /// RegressionLinearOutput
    /// </summary>
    public class RegressionLinearOutput : RootOutput
    {
        /// <summary>
        /// Linear regression results are reached through Contents.
        /// </summary>
        public RegressionLinearOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearInput
    /// </summary>
    public class RegressionMutipleLinearInput
    {
        /// <summary>
        /// Member for member the same as RegressionLinearInput, but a distinct type; the spelling
        /// Mutiple is part of every class name in this group.
        /// </summary>
        public string ConfidenceLevel { get; set; }

        public IList<IList<string>> Predictors { get; set; }

        public int RegressionMode { get; set; }

        public IList<string> Responses { get; set; }

        public int UseConstant { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputError
    /// </summary>
    public class RegressionMutipleLinearOutputError
    {
        /// <summary>
        /// Same three members as RegressionLinearOutputError.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string MeanSquares { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputRegression
    /// </summary>
    public class RegressionMutipleLinearOutputRegression
    {
        /// <summary>
        /// Same five members as the linear regression row.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string F { get; set; }

        public string MeanSquares { get; set; }

        public string P { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputSequentialRegression
    /// </summary>
    public class RegressionMutipleLinearOutputSequentialRegression
    {
        /// <summary>
        /// Same five members as RegressionMutipleLinearOutputRegression, but used as list entries,
        /// so the sequential table can hold any number of rows.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string F { get; set; }

        public string MeanSquares { get; set; }

        public string P { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputTotal
    /// </summary>
    public class RegressionMutipleLinearOutputTotal
    {
        /// <summary>
        /// Total row with DegreeOfFreedom and SumOfSquares only.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputAnalysisOfVariance
    /// </summary>
    public class RegressionMutipleLinearOutputAnalysisOfVariance
    {
        /// <summary>
        /// Adds the SequentialRegression list to the Error, Regression and Total rows found in the
        /// linear output.
        /// </summary>
        public RegressionMutipleLinearOutputError Error { get; set; }

        public RegressionMutipleLinearOutputRegression Regression { get; set; }

        public IList<RegressionMutipleLinearOutputSequentialRegression> SequentialRegression { get; set; }

        public RegressionMutipleLinearOutputTotal Total { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputCoefficient
    /// </summary>
    public class RegressionMutipleLinearOutputCoefficient
    {
        /// <summary>
        /// One coefficient with its Value, StandardError, T and P. A list of these replaces the
        /// fixed Beta0–Beta3 slots of the linear and quadratic outputs, so it is not limited to
        /// four entries.
        /// </summary>
        public string P { get; set; }

        public string StandardError { get; set; }

        public string T { get; set; }

        public string Value { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputRegression2
    /// </summary>
    public class RegressionMutipleLinearOutputRegression2
    {
        /// <summary>
        /// The only member is the Coefficient list, which may be null or empty.
        /// </summary>
        public IList<RegressionMutipleLinearOutputCoefficient> Coefficient { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputRegressionModel
    /// </summary>
    public class RegressionMutipleLinearOutputRegressionModel
    {
        /// <summary>
        /// RSquare, RSquareAdj and StandardError are split out here instead of sitting beside the
        /// coefficients.
        /// </summary>
        public string RSquare { get; set; }

        public string RSquareAdj { get; set; }

        public string StandardError { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutputContents
    /// </summary>
    public class RegressionMutipleLinearOutputContents
    {
        /// <summary>
        /// Three nullable branches: AnalysisOfVariance, Regression (the coefficients) and
        /// RegressionModel (the fit statistics).
        /// </summary>
        public RegressionMutipleLinearOutputAnalysisOfVariance AnalysisOfVariance { get; set; }

        public RegressionMutipleLinearOutputRegression2 Regression { get; set; }

        public RegressionMutipleLinearOutputRegressionModel RegressionModel { get; set; }

    }
    /// <summary>
    /// RegressionMutipleLinearOutput
    /// </summary>
    public class RegressionMutipleLinearOutput : RootOutput
    {
        /// <summary>
        /// Multiple linear results sit below Contents.
        /// </summary>
        public RegressionMutipleLinearOutputContents Contents { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticInput
    /// </summary>
    public class RegressionQuadraticInput
    {
        /// <summary>
        /// Same five members as the linear and multiple linear inputs, under its own type.
        /// </summary>
        public string ConfidenceLevel { get; set; }

        public IList<IList<string>> Predictors { get; set; }

        public int RegressionMode { get; set; }

        public IList<string> Responses { get; set; }

        public int UseConstant { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticOutputError
    /// </summary>
    public class RegressionQuadraticOutputError
    {
        /// <summary>
        /// Error row matching the linear error row.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string MeanSquares { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticOutputRegression
    /// </summary>
    public class RegressionQuadraticOutputRegression
    {
        /// <summary>
        /// Regression row with DegreeOfFreedom, F, MeanSquares, P and SumOfSquares.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string F { get; set; }

        public string MeanSquares { get; set; }

        public string P { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticOutputTotal
    /// </summary>
    public class RegressionQuadraticOutputTotal
    {
        /// <summary>
        /// Total row with only DegreeOfFreedom and SumOfSquares.
        /// </summary>
        public string DegreeOfFreedom { get; set; }

        public string SumOfSquares { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticOutputAnalysisOfVariance
    /// </summary>
    public class RegressionQuadraticOutputAnalysisOfVariance
    {
        /// <summary>
        /// Three-row table like the linear one, without the sequential list of the multiple-linear
        /// output.
        /// </summary>
        public RegressionQuadraticOutputError Error { get; set; }

        public RegressionQuadraticOutputRegression Regression { get; set; }

        public RegressionQuadraticOutputTotal Total { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticOutputGuideLine
    /// </summary>
    public class RegressionQuadraticOutputGuideLine
    {
        /// <summary>
        /// Same six members as RegressionLinearOutputGuideLine, in a separate class.
        /// </summary>
        public string CILower { get; set; }

        public string CIUpper { get; set; }

        public string PILower { get; set; }

        public string PIUpper { get; set; }

        public string X { get; set; }

        public string Y { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticOutputRegression2
    /// </summary>
    public class RegressionQuadraticOutputRegression2
    {
        /// <summary>
        /// Same four fixed Beta slots and fit statistics as RegressionLinearOutputRegression2;
        /// unfilled slots stay null.
        /// </summary>
        public string Beta0 { get; set; }

        public string Beta1 { get; set; }

        public string Beta2 { get; set; }

        public string Beta3 { get; set; }

        public string RSquare { get; set; }

        public string RSquareAdj { get; set; }

        public string StandardError { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticOutputContents
    /// </summary>
    public class RegressionQuadraticOutputContents
    {
        /// <summary>
        /// Same three branches as the linear contents: the ANOVA table, the GuideLine list and the
        /// coefficients.
        /// </summary>
        public RegressionQuadraticOutputAnalysisOfVariance AnalysisOfVariance { get; set; }

        public IList<RegressionQuadraticOutputGuideLine> GuideLine { get; set; }

        public RegressionQuadraticOutputRegression2 Regression { get; set; }

    }
    /// <summary>
    /// RegressionQuadraticOutput
    /// </summary>
    public class RegressionQuadraticOutput : RootOutput
    {
        /// <summary>
        /// Quadratic results are reached through Contents.
        /// </summary>
        public RegressionQuadraticOutputContents Contents { get; set; }

    }
    /// <summary>
    /// ReliabilityTotalInput
    /// </summary>
    public class ReliabilityTotalInput
    {
        /// <summary>
        /// BearingLifeTime, ConfidenceLevel and TimeForReliability are strings, while EstimatedMode
        /// and ReliabilityMode are ints that default to 0.
        /// </summary>
        public string BearingLifeTime { get; set; }

        public string ConfidenceLevel { get; set; }

        public int EstimatedMode { get; set; }

        /// <summary>
        /// Measures is a string list that may be null or empty; nothing here validates it.
        /// </summary>
        public IList<string> Measures { get; set; }

        public int ReliabilityMode { get; set; }

        public string TimeForReliability { get; set; }

    }
    /// <summary>
    /// ReliabilityTotalOutputBearingLife
    /// </summary>
    public class ReliabilityTotalOutputBearingLife
    {
        /// <summary>
        /// FailedRatio and Time are paired strings. Nothing here checks the ratio's range or the
        /// time's format.
        /// </summary>
        public string FailedRatio { get; set; }

        public string Time { get; set; }

    }
}
