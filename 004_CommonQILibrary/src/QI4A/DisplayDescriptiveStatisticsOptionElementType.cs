/*
 * Models a closed set of descriptive-statistics options as a type-safe enumeration, where each
 * option is one shared instance holding a name string and a fixed boolean. The constructor is
 * private, so the twenty static fields below are the only instances and callers can compare
 * options by reference. ToString yields the name and ToValue yields the boolean, and neither can
 * change after construction.
 */
using System;

namespace QI4A
{
    /// <summary>
    /// Sealed, so no subclass can add instances beyond the static fields.
    /// </summary>
    public sealed class DisplayDescriptiveStatisticsOptionElementType
    {
        /// <summary>
        /// Returned by ToString, and each instance passes a string equal to its own field name.
        /// </summary>
        private readonly string name;
        /// <summary>
        /// Set once per instance; ten options carry true and ten carry false.
        /// </summary>
        private readonly Boolean value;

        /// <summary>
        /// Private, so only the static initializers below can create options.
        /// </summary>
        private DisplayDescriptiveStatisticsOptionElementType(string name, Boolean value)
        {
            this.name = name; this.value = value;
        }

        /// <summary>
        /// Gives the name string, so printing an option shows for example "q1" rather than the type
        /// name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Returns the boolean fixed at creation, for example true for mean and false for variance.
        /// </summary>
        public Boolean ToValue()
        {
            return value;
        }

        //基本統計量及び分位点の処理オプション
        public static readonly DisplayDescriptiveStatisticsOptionElementType totalCount = new DisplayDescriptiveStatisticsOptionElementType("totalCount", true);
        public static readonly DisplayDescriptiveStatisticsOptionElementType mean = new DisplayDescriptiveStatisticsOptionElementType("mean", true);
        public static readonly DisplayDescriptiveStatisticsOptionElementType trimmedMean = new DisplayDescriptiveStatisticsOptionElementType("trimmedMean", false);
        public static readonly DisplayDescriptiveStatisticsOptionElementType standardDeviation = new DisplayDescriptiveStatisticsOptionElementType("standardDeviation", true);
        public static readonly DisplayDescriptiveStatisticsOptionElementType standardError = new DisplayDescriptiveStatisticsOptionElementType("standardError", true);
        public static readonly DisplayDescriptiveStatisticsOptionElementType variance = new DisplayDescriptiveStatisticsOptionElementType("variance", false );
        public static readonly DisplayDescriptiveStatisticsOptionElementType minimumValue = new DisplayDescriptiveStatisticsOptionElementType("minimumValue", true );
        public static readonly DisplayDescriptiveStatisticsOptionElementType maximumValue = new DisplayDescriptiveStatisticsOptionElementType("maximumValue", true );
        /// <summary>
        /// Each flag is set independently: range carries false even though minimumValue and
        /// maximumValue carry true.
        /// </summary>
        public static readonly DisplayDescriptiveStatisticsOptionElementType range = new DisplayDescriptiveStatisticsOptionElementType("range", false);
        public static readonly DisplayDescriptiveStatisticsOptionElementType coeffcientOfvariation = new DisplayDescriptiveStatisticsOptionElementType("coeffcientOfvariation", false );
        public static readonly DisplayDescriptiveStatisticsOptionElementType q1 = new DisplayDescriptiveStatisticsOptionElementType( "q1", true );
        public static readonly DisplayDescriptiveStatisticsOptionElementType q2 = new DisplayDescriptiveStatisticsOptionElementType("q2", true);
        public static readonly DisplayDescriptiveStatisticsOptionElementType q3 = new DisplayDescriptiveStatisticsOptionElementType("q3", true );
        public static readonly DisplayDescriptiveStatisticsOptionElementType relativeVariance = new DisplayDescriptiveStatisticsOptionElementType("relativeVariance", false);
        public static readonly DisplayDescriptiveStatisticsOptionElementType iqr = new DisplayDescriptiveStatisticsOptionElementType("iqr", true );
        public static readonly DisplayDescriptiveStatisticsOptionElementType mssd = new DisplayDescriptiveStatisticsOptionElementType("mssd", false );
        public static readonly DisplayDescriptiveStatisticsOptionElementType skewness = new DisplayDescriptiveStatisticsOptionElementType("skewness", false );
        public static readonly DisplayDescriptiveStatisticsOptionElementType kurtosis = new DisplayDescriptiveStatisticsOptionElementType("kurtosis", false);
        public static readonly DisplayDescriptiveStatisticsOptionElementType mode = new DisplayDescriptiveStatisticsOptionElementType("mode", false);
        /// <summary>
        /// The last instance, which carries false like mode just above it.
        /// </summary>
        public static readonly DisplayDescriptiveStatisticsOptionElementType nForMode = new DisplayDescriptiveStatisticsOptionElementType("nForMode", false);
    }
}
