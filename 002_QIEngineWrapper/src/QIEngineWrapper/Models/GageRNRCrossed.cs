/*
 * Carries the request and result of a crossed GageRNR ANOVA. The input gives measures with
 * operator and sample lists as separate string lists, and the output extends RootOutput with
 * Contents holding a variance component breakdown and two ANOVA tables, one with and one without a
 * SamplesCrossOperators row. Row classes that share a shape are kept as separate numbered types
 * per table. Every statistic is a string, left for other code to parse.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
  /// <summary>
  /// GageRNRMode is an int defaulting to 0, while RemoveInteraction is a string, not a bool;
  /// Measures, Operators and Samples are separate lists with no length check here.
  /// </summary>
  public class GageRNRAnovaCrossedInput {
    public int GageRNRMode { get; set; }

    public IList<string> Measures { get; set; }

    public IList<string> Operators { get; set; }

    public string RemoveInteraction { get; set; }

    public IList<string> Samples { get; set; }
  }

  /// <summary>
  /// Each variance component row holds StandardDeviation, VariacePercentage and Variance as
  /// strings; the seven row classes share this shape but are distinct types.
  /// </summary>
  public class GageRNRAnovaCrossedOutputOperators {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaCrossedOutputPartToPart {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaCrossedOutputRepeatability {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaCrossedOutputReproducibility {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaCrossedOutputSamplesCrossOperators {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaCrossedOutputTotalGageRNR {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaCrossedOutputTotalVariation {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  /// <summary>
  /// Groups the variance component rows; each is its own property and may be null independently of
  /// the others.
  /// </summary>
  public class GageRNRAnovaCrossedOutputGageRNR {
    public GageRNRAnovaCrossedOutputOperators Operators { get; set; }

    public GageRNRAnovaCrossedOutputPartToPart PartToPart { get; set; }

    public GageRNRAnovaCrossedOutputRepeatability Repeatability { get; set; }

    public GageRNRAnovaCrossedOutputReproducibility Reproducibility { get; set; }

    public GageRNRAnovaCrossedOutputSamplesCrossOperators SamplesCrossOperators { get; set; }

    public GageRNRAnovaCrossedOutputTotalGageRNR TotalGageRNR { get; set; }

    public GageRNRAnovaCrossedOutputTotalVariation TotalVariation { get; set; }
  }

  /// <summary>
  /// ANOVA row with F and P; the Repeatability and Total rows have no F or P members.
  /// </summary>
  public class GageRNRAnovaCrossedOutputOperators2 {
    public string DegreeOfFreedom { get; set; }

    public string F { get; set; }

    public string MeanSquares { get; set; }

    public string P { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaCrossedOutputRepeatability2 {
    public string DegreeOfFreedom { get; set; }

    public string MeanSquares { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaCrossedOutputSamples {
    public string DegreeOfFreedom { get; set; }

    public string F { get; set; }

    public string MeanSquares { get; set; }

    public string P { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaCrossedOutputSamplesCrossOperators2 {
    public string DegreeOfFreedom { get; set; }

    public string F { get; set; }

    public string MeanSquares { get; set; }

    public string P { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaCrossedOutputTotal {
    public string DegreeOfFreedom { get; set; }

    public string SumOfSquares { get; set; }
  }

  /// <summary>
  /// Table that includes the SamplesCrossOperators row; the suffixes 2 and 3 on row types only keep
  /// same-shaped rows of the two tables apart.
  /// </summary>
  public class GageRNRAnovaCrossedOutputTableWithInteraction {
    public GageRNRAnovaCrossedOutputOperators2 Operators { get; set; }

    public GageRNRAnovaCrossedOutputRepeatability2 Repeatability { get; set; }

    public GageRNRAnovaCrossedOutputSamples Samples { get; set; }

    public GageRNRAnovaCrossedOutputSamplesCrossOperators2 SamplesCrossOperators { get; set; }

    public GageRNRAnovaCrossedOutputTotal Total { get; set; }
  }

  public class GageRNRAnovaCrossedOutputOperators3 {
    public string DegreeOfFreedom { get; set; }

    public string F { get; set; }

    public string MeanSquares { get; set; }

    public string P { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaCrossedOutputRepeatability3 {
    public string DegreeOfFreedom { get; set; }

    public string MeanSquares { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaCrossedOutputSamples2 {
    public string DegreeOfFreedom { get; set; }

    public string F { get; set; }

    public string MeanSquares { get; set; }

    public string P { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaCrossedOutputTotal2 {
    public string DegreeOfFreedom { get; set; }

    public string SumOfSquares { get; set; }
  }

  /// <summary>
  /// Same rows as the table with interaction, minus SamplesCrossOperators.
  /// </summary>
  public class GageRNRAnovaCrossedOutputTableWithoutInteraction {
    public GageRNRAnovaCrossedOutputOperators3 Operators { get; set; }

    public GageRNRAnovaCrossedOutputRepeatability3 Repeatability { get; set; }

    public GageRNRAnovaCrossedOutputSamples2 Samples { get; set; }

    public GageRNRAnovaCrossedOutputTotal2 Total { get; set; }
  }

  /// <summary>
  /// Holds both tables side by side; which are filled is up to the producer, so readers should
  /// check each for null.
  /// </summary>
  public class GageRNRAnovaCrossedOutputContents {
    public GageRNRAnovaCrossedOutputGageRNR GageRNR { get; set; }

    public GageRNRAnovaCrossedOutputTableWithInteraction TableWithInteraction { get; set; }

    public GageRNRAnovaCrossedOutputTableWithoutInteraction TableWithoutInteraction { get; set; }
  }

  public class GageRNRAnovaCrossedOutput : RootOutput {
    public GageRNRAnovaCrossedOutputContents Contents { get; set; }
  }
}
