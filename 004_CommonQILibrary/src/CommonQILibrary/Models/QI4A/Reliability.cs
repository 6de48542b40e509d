/*
 * Groups reliability settings into a sample-size part and an analysis part. The sample-size part
 * holds confidence level and required reliability. The analysis part holds sample name, combo-box
 * and estimation indexes, time and unit, bearing life, and type 1 and type 2 censoring inputs.
 */
namespace CommonQILibrary.Models
{
    public class Reliability
    {
        public ReliabilitySampleSize ReliabilitySampleSize { get; set; }
        public ReliabilityAnalysis ReliabilityAnalysis { get; set; }
    }
    public class ReliabilityAnalysis
    {
        public Option SampleName { get; set; }
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimatedMethod { get; set; }
        public Option Time { get; set; }
        public Option TimeUnit { get; set; }
        public Option BearingLifeTime { get; set; }
        public Option Type1CensoredTime { get; set; }
        public Option Type2CensoredCount { get; set; }
    }
    public class ReliabilitySampleSize
    {
        public Option ConfidenceLevel { get; set; }
        public Option RequiredReliability { get; set; }
    }
}
