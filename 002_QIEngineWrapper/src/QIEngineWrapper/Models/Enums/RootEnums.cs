/*
 * Defines the integer codes that pick an analysis function and its options. Most option enums
 * start at 1 and count up by one, so the default value 0 of those types names no member. The
 * yes/no flag enums instead use 0 for false and 1 for true. The input models in this document hold
 * their mode choices as plain int fields, not as these enum types, so nothing in the type system
 * checks that a passed number matches a member here.
 */
namespace QIEngineWrapper.Models.Enums
{
    public enum EFunctionType
    {
        BoxCox,
        AttributeRnR,
        DistributionTestNormal,
        BasicStatistics,
        RandomGenerate,
        CalculateProbability,
        GageRnR,
        GageVariation,
        ProcessCapability,
        ControlChartXbarR,
        ControlChartXbarS,
        ControlChartXRm,
        ControlChartNP,
        ControlChartP,
        ControlChartC,
        ControlChartU,
        SampleSize,
        Reliability,
        TestAndEstimation,
        Regression,
        Histogram,
        /// <summary>
        /// None is the last member, with implicit value 21, so default(EFunctionType) is BoxCox at
        /// 0, not None.
        /// </summary>
        None
    }


    public enum QI_DISTIBUTION_CODE
    {
        QI_DIST_NORMAL = 1,
        /// <summary>
        /// Implicit values continue from 1: EXPONENTIAL is 2, LOGNORMAL 3, and so on up to GAMMA at
        /// 7.
        /// </summary>
        QI_DIST_EXPONENTIAL,
        QI_DIST_LOGNORMAL,
        QI_DIST_WEIBULL,
        QI_DIST_UNIFORM,
        QI_DIST_TRIANGULAR,
        QI_DIST_GAMMA
    }

    public enum QI_EQUAL_VARIANCE_MODE
    {
        QI_EQUAL_VARIANCE_FALSE = 0,
        QI_EQUAL_VARIANCE_TRUE = 1,
    }

    public enum QI_ESTIMATION_MODE
    {
        /// <summary>
        /// Counts up by one: LESS_THAN is 2 and GREATER_THAN is 3.
        /// </summary>
        QI_ESTIMATION_NOT_EQUAL = 1,
        QI_ESTIMATION_LESS_THAN,
        QI_ESTIMATION_GREATER_THAN
    }

    public enum QI_GAGERNR_MODE
    {
        /// <summary>
        /// Counts up by one: ANOVA_CROSSED is 2 and ANOVA_NESTED is 3.
        /// </summary>
        QI_GAGERNR_XBARR = 1,
        QI_GAGERNR_ANOVA_CROSSED,
        QI_GAGERNR_ANOVA_NESTED,
    }

    public enum QI_GAGEVARIATION_MODE
    {
        /// <summary>
        /// Counts up by one from 1, so RANGE is 5.
        /// </summary>
        QI_GAGEVARIATION_BIAS = 1,
        QI_GAGEVARIATION_REPEATABILITY,
        QI_GAGEVARIATION_REPRODUCIBILITY,
        QI_GAGEVARIATION_LINEARITY,
        QI_GAGEVARIATION_RANGE,
    }

    public enum QI_HISTOGRAM_MODE
    {
        QI_HISTOGRAM_MID_POINT = 1,
        QI_HISTOGRAM_CUT_POINT
    }

    public enum QI_HYPOTHESIS_TEST_MODE
    {

        QI_HYPOTHESIS_TEST_FALSE = 0,
        QI_HYPOTHESIS_TEST_TRUE = 1
    }

    public enum QI_LANEY_MODE
    {
        QI_USE_LANEY_FALSE = 0,
        QI_USE_LANEY_TRUE = 1
    }

    /// <summary>
    /// Each value equals the count it names, so casting to int gives 1 or 2 directly.
    /// </summary>
    public enum QI_POPULATION_COUNT
    {
        QI_POPULATION_1 = 1,
        QI_POPULATION_2 = 2
    }

    public enum QI_PROBABILITY_CALCUATE_MODE
    {
        QI_PROB_CALC_PROBABILITY_DENSITY = 1,
        QI_PROB_CALC_CUMULATIVE_DISTRIBUTION = 2,
        QI_PROB_CALC_INVERSE_CDF = 3
    }

    public enum QI_PROBABILITY_ESTIMATE_METHOD
    {
        /// <summary>
        /// Values are explicit, 1 to 3, so reordering the members keeps their numbers.
        /// </summary>
        QI_EST_MTHD_MD = 1,
        QI_EST_MTHD_MN = 2,
        QI_EST_MTHD_KM = 3
    }

    /// <summary>
    /// Internal, unlike every other enum here, so it cannot appear in a public signature of this
    /// assembly.
    /// </summary>
    internal enum QI_REGRESSION_CONSTANT
    {
        QI_CONSTANT_FALSE = 0,  // Do not use constant
        QI_CONSTANT_TRUE = 1,   // Use constant
    }

    public enum QI_RELIABILITY_MODE
    {
        QI_RELIABILITY_TOTAL = 1,
        QI_RELIABILITY_TYPE1 = 2,
        QI_RELIABILITY_TYPE2 = 3
    }

    public enum QI_RETURN_CODE
    {
        /// <summary>
        /// The error code is negative and success is 0, so any nonzero value signals an error.
        /// </summary>
        QI_ERROR = -1,
        QI_SUCCESS = 0
    }
    public enum QI_ROUNDED_VALUE
    {
        QI_USE_ROUNDED_VALUE_FALSE = 0,
        QI_USE_ROUNDED_VALUE_TRUE = 1
    }
    public enum QI_SAMPLE_SIZE_METHOD
    {
        QI_SS_MTHD_Z = 1,
        QI_SS_MTHD_T = 2,
        QI_SS_MTHD_P = 3,
        QI_SS_MTHD_R = 4,
    }
    public enum QI_SEED_MODE
    {
        QI_USE_SEED_FALSE = 0,
        QI_USE_SEED_TRUE = 1,
    }
    /// <summary>
    /// Starts at 0, unlike most option enums here, so default(QI_SET_MODE) is QI_SET_SAMPLES.
    /// </summary>
    public enum QI_SET_MODE
    {
        QI_SET_SAMPLES = 0,
        QI_SET_POPULATIONS = 1,
    }
    public enum QI_STANDARDDEVIATION_ESTIMATE_MODE
    {
        /// <summary>
        /// Counts up by one: RANGE is 2, POOL 3, the two moving range modes 4 and 5, and MSSD 6.
        /// </summary>
        QI_STANDARDDEVIATION_ESTIMATE_STDEV = 1,
        QI_STANDARDDEVIATION_ESTIMATE_RANGE,
        QI_STANDARDDEVIATION_ESTIMATE_POOL,
        QI_STANDARDDEVIATION_ESTIMATE_MOVINGRANGE_AVERAGE,
        QI_STANDARDDEVIATION_ESTIMATE_MOVINGRANGE_MEDIAN,
        QI_STANDARDDEVIATION_ESTIMATE_MSSD,
    }
    public enum QI_TAIL_MODE
    {
        QI_TAIL_1 = 1,
        QI_TAIL_2 = 2
    }
    public enum QI_TEST_MODE
    {
        /// <summary>
        /// Counts up by one from 1 to 16: 2_POP_VARIANCE is 5, 2_POP_PROPORTION 9,
        /// 2_POP_CORRELATION 14, 2_POP_COVARIANCE 15 and 2_POP_LINEAR_REGRESSION 16.
        /// </summary>
        QI_TEST_1_POP_MEAN = 1,
        QI_TEST_2_POP_MEAN,
        QI_TEST_1_POP_2MEAN,
        QI_TEST_1_POP_VARIANCE,
        QI_TEST_2_POP_VARIANCE,
        QI_TEST_1_POP_NON_CONFORMING,
        QI_TEST_2_POP_NON_CONFORMING,
        QI_TEST_1_POP_PROPORTION,
        QI_TEST_2_POP_PROPORTION,
        QI_TEST_1_POP_DEFECT,
        QI_TEST_2_POP_DEFECT,
        QI_TEST_1_POP_DEFECT_RATE,
        QI_TEST_2_POP_DEFECT_RATE,
        QI_TEST_2_POP_CORRELATION,
        QI_TEST_2_POP_COVARIANCE,
        QI_TEST_2_POP_LINEAR_REGRESSION
    }
    public enum QI_UBC_MODE
    {
        QI_USE_UBC_FALSE = 0,
        QI_USE_UBC_TRUE = 1
    }
}
