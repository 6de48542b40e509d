/*
 * Shapes a two-group linear regression result, with every number held as a string. Contents
 * gathers the fitted line's Beta0, Beta1, R-square values and standard error; an analysis of
 * variance table split into regression, error and total rows; the correlation between the two
 * measure lists; and a GuideLine list of points. Each guide line entry pairs an X and a Y with
 * lower and upper bounds for the CI and the PI.
 */
using QIEngineWrapper.Models.Base;
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
    public class TwoGroupsAnalysisLinearRegressionOutputError
    {
        public string DegreeOfFreedom { get; set; }
        public string MeanSquares { get; set; }
        public string SumOfSquares { get; set; }
    }

    /// <summary>
    /// Only this row carries F and P; the Error row has no test statistic.
    /// </summary>
    public class TwoGroupsAnalysisLinearRegressionOutputRegression
    {
        public string DegreeOfFreedom { get; set; }
        public string F { get; set; }
        public string MeanSquares { get; set; }
        public string P { get; set; }
        public string SumOfSquares { get; set; }
    }
    /// <summary>
    /// Has no MeanSquares, unlike the Regression and Error rows.
    /// </summary>
    public class TwoGroupsAnalysisLinearRegressionOutputTotal
    {
        public string DegreeOfFreedom { get; set; }
        public string SumOfSquares { get; set; }
    }

    public class TwoGroupsAnalysisLinearRegressionOutputAnalysisOfVariance
    {
        public TwoGroupsAnalysisLinearRegressionOutputError Error { get; set; }
        public TwoGroupsAnalysisLinearRegressionOutputRegression Regression { get; set; }
        public TwoGroupsAnalysisLinearRegressionOutputTotal Total { get; set; }
    }

    /// <summary>
    /// Same three fields as TwoGroupsAnalysisCorrlationOutputContents, but a distinct type, so
    /// values are copied field by field between them.
    /// </summary>
    public class TwoGroupsAnalysisLinearRegressionOutputCorrelation
    {
        public string P { get; set; }
        public string R { get; set; }
        public string T { get; set; }
    }
    /// <summary>
    /// Each entry is one point: X and Y with the CI bounds and the PI bounds at that point.
    /// </summary>
    public class TwoGroupsAnalysisLinearRegressionOutputGuideLine
    {
        public string CILower { get; set; }
        public string CIUpper { get; set; }
        public string PILower { get; set; }
        public string PIUpper { get; set; }
        public string X { get; set; }
        public string Y { get; set; }
    }

    /// <summary>
    /// RSquareAdj is kept alongside RSquare, and StandardError sits with the line's coefficients.
    /// </summary>
    public class TwoGroupsAnalysisLinearRegressionOutputLinearRegression
    {
        public string Beta0 { get; set; }
        public string Beta1 { get; set; }
        public string RSquare { get; set; }
        public string RSquareAdj { get; set; }
        public string StandardError { get; set; }
    }

    public class TwoGroupsAnalysisLinearRegressionOutputContents
    {
        public TwoGroupsAnalysisLinearRegressionOutputAnalysisOfVariance AnalysisOfVariance { get; set; }
        public TwoGroupsAnalysisLinearRegressionOutputCorrelation Correlation { get; set; }
        /// <summary>
        /// A list rather than a single object, so it can hold any number of points, including none.
        /// </summary>
        public IList<TwoGroupsAnalysisLinearRegressionOutputGuideLine> GuideLine { get; set; }
        public TwoGroupsAnalysisLinearRegressionOutputLinearRegression LinearRegression { get; set; }

    }

    public class TwoGroupsAnalysisLinearRegressionOutput : RootOutput
    {
        public TwoGroupsAnalysisLinearRegressionOutputContents Contents { get; set; }
    }
}
