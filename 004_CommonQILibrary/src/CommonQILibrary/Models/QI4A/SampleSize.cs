/*
 * Uses one SampleSizeOption shape for the P1, P2, T and Z cases; each holds tail mode, confidence
 * level, power and two name-value options.
 */
namespace CommonQILibrary.Models
{
    public class SampleSize
    {
        public SampleSizeOption SampleSizeP1 { get; set; }
        public SampleSizeOption SampleSizeP2 { get; set; }
        public SampleSizeOption SampleSizeT { get; set; }
        public SampleSizeOption SampleSizeZ { get; set; }
    }
    public class SampleSizeOption
    {
        public IntegerOption TailMode { get; set; }
        public Option ConfidenceLevel { get; set; }
        public Option StatisticalPower { get; set; }
        public OptionNameValue Option1 { get; set; }
        public OptionNameValue Option2 { get; set; }
    }
}
