/*
 * Describes a basic statistics result. BasicStatisticsOutput inherits Code and Message from
 * RootOutput and adds one Contents object. Contents carries each summary figure (mean, quartiles,
 * spread, shape, counts and interval bounds) as a string rather than a number.
 */
using System;
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class BasicStatisticsOutputContents
    {
        public string CoefficientOfVariation { get; set; }
        public string IQR { get; set; }
        public string Kurtosis { get; set; }
        public string MSSD { get; set; }
        public string MaximumValue { get; set; }
        public string Mean { get; set; }
        /// <summary>
        /// MeanLower and MeanUpper, like the median and standard deviation pairs below, are
        /// separate strings; nothing in this class ties them to the input's ConfidenceLevel.
        /// </summary>
        public string MeanLower { get; set; }
        public string MeanUpper { get; set; }
        public string MedianLower { get; set; }
        public string MedianUpper { get; set; }
        public string MinimumValue { get; set; }

        /// <summary>
        /// Mode is the only list field here, so it can hold more than one value; NumberOfMode is a
        /// separate string, and nothing in this class keeps the two in step.
        /// </summary>
        public IList<string> Mode { get; set; }

        public string NumberOfMode { get; set; }
        public string Q1 { get; set; }
        public string Q2 { get; set; }
        public string Q3 { get; set; }
        public string Range { get; set; }
        public string RelativeVariance { get; set; }
        public string Skewness { get; set; }
        public string StandardDeviation { get; set; }
        public string StandardDeviationLower { get; set; }
        public string StandardDeviationUpper { get; set; }
        public string StandardError { get; set; }
        public string SumOfSquares { get; set; }
        public string TotalCount { get; set; }
        public string TrimmedMean { get; set; }
        public string Variance { get; set; }

    }
    public class BasicStatisticsOutput : RootOutput
    {
        /// <summary>
        /// Contents is never created by this class, so it stays null until something assigns it.
        /// </summary>
        public BasicStatisticsOutputContents Contents { get; set; }
    }
}
