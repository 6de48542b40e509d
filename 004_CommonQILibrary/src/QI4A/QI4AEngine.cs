/*
 * Declares the enums that name engine kinds, wizard and chart types, distributions and the option
 * elements of each settings group. No member has an explicit value, so each number is the member's
 * position from zero, and inserting or reordering members shifts every later number.
 */
using QIEngineWrapper;
using System;

namespace QI4A
{
    #region Enum
    public enum AttributeAnalysisResultType
    {
        effectiveness,
        standardKappa,
        alphaError,
        betaError,
        signalDetection
    }
    public enum AttributAnalysisMSAType
    {
        AttributeStandardKnown,
        AttributeStandardUnKnown
    }
    public enum AttributAnalysisType
    {
        effectivenessPmissBetaPfaAlpha,
        RnR
    }
    /// <summary>
    /// The first six members match NormalWindow properties by name, and several later ones match
    /// SpcWizardOptions, though UBCForOverall is cased differently from UbcForOverall. Values run
    /// from inputTypeIndex 0 through upperSpec 5 to UBCForWithin 13.
    /// </summary>
    public enum CapabilityAnalysisNormalElementType
    {
        inputTypeIndex,
        subGroupSize,
        singleColumnDatas,
        multiColumnDatas,
        lowerSpec,
        upperSpec,
        target,
        tolerance,
        display,
        characteristicItem,
        title,
        standardDeviationMode,
        UBCForOverall,
        UBCForWithin
    }
    /// <summary>
    /// These four members are numbered independently from 0 to 3, so subgroupSize is 0 here while
    /// subGroupSize is 1 in the enum above.
    /// </summary>
    public enum CapabilityAnalysisNormalUserInputType
    {
        subgroupSize,
        lowerSpec,
        upperSpec,
        display
    }
    /// <summary>
    /// Numbered 0 to 44, from NormalTest to ReliabilityType2. The three AttributeRnr members sit at
    /// 5 to 7 here but at 3 to 5 in MsaWizardEngineType, so casting between the two enums by number
    /// picks a different member.
    /// </summary>
    public enum QI4AEngineType
    {
        NormalTest,
        GageRnRStudyAnova,
        GageRnRStudyXbarAndR,
        GageRnRStudyNestedAnova,
        ProcessCapabilityNormal,
        AttributeRnrKnownAttributeKnownVariable,
        AttributeRnrKnownAttributeUnknownVariable,
        AttributeRnrUnknownAttribute,
        ControlChartC,
        ControlChartNP,
        ControlChartP,
        ControlChartU,
        ControlChartXbarR,
        ControlChartXbars,
        ControlChartXrm,
        DisplayDescriptiveStatistics,
        RandomData,
        DistTest,
        ProbabilityDistribution,
        BoxCoxTransformation,
        TestEstimation1Pop1MeanZTest,
        TestEstimation1Pop1MeanTTest,
        TestEstimation2Pop2MeanZTest,
        TestEstimation2Pop2MeanTTest,
        TestEstimation1Pop2MeanPairedTTest,
        TestEstimation1Pop1Variance,
        TestEstimation2Pop2Variance,
        TestEstimation1PopNonconformity,
        TestEstimation2PopNonconformity,
        TestEstimation1PopProportion,
        TestEstimation2PopProportion,
        TestEstimation1PopDefects,
        TestEstimation2PopDefects,
        TestEstimation1PopRate,
        TestEstimation2PopRate,
        TestEstimationCorrelation,
        TestEstimationCovariance,
        TestEstimationLinearRegression,
        GageVariationLinearityAndBias,
        GageVariationBias,
        GageVariationRange,
        ReliabilitySampleSize,
        ReliabilityComplete,
        ReliabilityType1,
        ReliabilityType2
    }
    public enum ControlChartNormalityTestCapabilityAnalysisNormalCallerType
    {
        singleMenu,
        spcWizardSingleView,
        spcWizard,
        EWMACCHART
    }
    /// <summary>
    /// Values run 0 to 14, with XbarR 0, LaneyP 6 and S 14. The order differs from the property
    /// order of ControlChart, so a position in one does not name the same chart in the other.
    /// </summary>
    public enum ControlChartType
    {
        XbarR,
        XbarS,
        XbarRange,
        XbarStDev,
        Xrm,
        XrmMR,
        LaneyP,
        P,
        NP,
        U,
        LaneyU,
        C,
        Xbar,
        R,
        S
    }
    public enum GageBiasOptionElementType
    {
        tolerance,
        standardValue,
        estimatingRepeatabilityMode,
        confidenceLevel
    }
    /// <summary>
    /// Repeats the four GageBias members at the same values 0 to 3, then appends studyVariation 4
    /// and managementStandardDeviation 5. GageRangeOptionElementType puts studyVariation at 1
    /// instead.
    /// </summary>
    public enum GageLinearityAndBiasOptionElementType
    {
        tolerance,
        standardValue,
        estimatingRepeatabilityMode,
        confidenceLevel,
        studyVariation,
        managementStandardDeviation

    }
    public enum GageRangeOptionElementType
    {
        tolerance,
        studyVariation
    }
    public enum GageStudyType
    {
        nonDestructiveANOVA,
        nonDestructiveXbarAndR,
        destructiveANOVA
    }
    public enum MsaWizardEngineType
    {
        MeasurementXBarR,
        MeasurementANOVA,
        MeasurementNestedANOVA,
        AttributeRnrKnownAttributeKnownVariable,
        AttributeRnrKnownAttributeUnknownVariable,
        AttributeRnrUnknownAttribute
    }
    public enum MsaWizardType
    {
        MeasurementRepeat,
        MeasurementNoRepeat,
        AttributeStandardKnownVariableStandardUnknown,
        AttributeStandardKnownVariableStandardKnown
    }
    /// <summary>
    /// Each of the following OptionElementType enums lists the leading properties of one testing
    /// option class in order; here eventCount is 5.
    /// </summary>
    public enum OneSampleAttributeOptionElementType
    {
        comboBoxSelectedIndex,
        eventText,
        hypothesisTestIsChecked,
        hypothesizedData,
        sampleCount,
        eventCount
    }
    public enum OneVarianceOptionElementType
    {
        comboBoxSelectedIndex,
        hypothesisTestIsChecked,
        hypothesisTestComboBoxSelectedIndex,
        hypothesizedData,
        sampleCount,
        sampleData
    }
    public enum OneSampleDefectsAndRateOptionElementType
    {
        comboBoxSelectedIndex,
        hypothesisTestIsChecked,
        hypothesizedData,
        sampleCount,
        eventCount
    }
    public enum OneSampleZandTTestOptionElementType
    {
        comboBoxSelectedIndex,
        knownStandardDeviation,
        hypothesisTestIsChecked,
        hypothesizedMean,
        sampleCount,
        sampleMean,
        sampleTTestData
    }
    public enum PairedTTestOptionElementType
    {
        comboBoxSelectedIndex,
        hypothesisTestIsChecked,
        hypothesizedMeanDifference,
        sampleCount,
        sampleMean,
        sampleStandardDeviation
    }
    public enum ProbabilityDistributionTestingOptionElementType
    {
        inputTypeIndex,
        confidenceLevel,
        probabilityEstimatedMethod,
        characteristicItem
    }
    public enum ProbabilityDistributionType
    {
        Uniform,
        Normal,
        Exponential,
        Lognormal,
        Triangular,
        Weibull,
        Gamma
    }
    /// <summary>
    /// Follows the QbtChart property order from Histogram 0 to PieChart 4, and the next enum
    /// follows the QbtChartOptions property order.
    /// </summary>
    public enum QbtChartType
    {
        Histogram,
        BoxPlot,
        ScatterPlot,
        BarChart,
        PieChart
    }
    public enum QbtChartOptionElementType
    {
        titleText,
        horizontalAxisTitleText,
        verticalAxisTitleText,
        displayedOnOneScreenChecked
    }
    /// <summary>
    /// Lists the same seven distributions as ProbabilityDistributionType but in a different order,
    /// so Normal is 1 in both while Gamma is 2 here and 6 there.
    /// </summary>
    public enum RandomDataType
    {
        Uniform,
        Normal,
        Gamma,
        Triangular,
        Exponential,
        Lognormal,
        Weibull
    }
    #endregion

}
