/*
 * Holds gage study settings as Option properties for bias, linearity and bias, range and linear
 * regression. Shared inputs such as ConfidenceLevel or Tolerance are declared separately in each
 * class, with no base class between them.
 */
namespace CommonQILibrary.Models
{
    public class GageBias
    {
        public Option MeasurementData { get; set; }
        public Option KnownStandardDeviation { get; set; }
        public Option Tolerance { get; set; }
        public Option StandardValue { get; set; }
        public Option EstimatingRepeatabilityMode { get; set; }
        public Option ConfidenceLevel { get; set; }
    }
    public class GageLinearityAndBias
    {
        public Option StudyVariation { get; set; }
        public Option EstimatingRepeatabilityMode { get; set; }
        public Option ConfidenceLevel { get; set; }
    }
    public class GageRange
    {
        public Option Tolerance { get; set; }
        public Option StudyVariation { get; set; }
        public Option StandardDeviationEstimateMode { get; set; }
    }
    public class LinearRegression
    {
        public Option ConfidenceLevel { get; set; }
    }
}
