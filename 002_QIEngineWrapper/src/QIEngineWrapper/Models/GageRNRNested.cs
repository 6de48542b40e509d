/*
 * Carries the request and result of a nested GageRNR ANOVA, laid out like the crossed models but
 * with a single ANOVA table whose samples row is nested on operators, and a component breakdown
 * without Operators or SamplesCrossOperators rows. The output extends RootOutput with Contents,
 * and all statistics are strings.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
  /// <summary>
  /// Same lists as the crossed input but no RemoveInteraction field; GageRNRMode defaults to 0 if
  /// unset.
  /// </summary>
  public class GageRNRAnovaNestedInput {
    public int GageRNRMode { get; set; }

    public IList<string> Measures { get; set; }

    public IList<string> Operators { get; set; }

    public IList<string> Samples { get; set; }
  }

  public class GageRNRAnovaNestedOutputPartToPart {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaNestedOutputRepeatability {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaNestedOutputReproducibility {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaNestedOutputTotalGageRNR {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  public class GageRNRAnovaNestedOutputTotalVariation {
    public string StandardDeviation { get; set; }

    public string VariacePercentage { get; set; }

    public string Variance { get; set; }
  }

  /// <summary>
  /// Five component rows, none for Operators or SamplesCrossOperators, unlike the crossed GageRNR
  /// section.
  /// </summary>
  public class GageRNRAnovaNestedOutputGageRNR {
    public GageRNRAnovaNestedOutputPartToPart PartToPart { get; set; }

    public GageRNRAnovaNestedOutputRepeatability Repeatability { get; set; }

    public GageRNRAnovaNestedOutputReproducibility Reproducibility { get; set; }

    public GageRNRAnovaNestedOutputTotalGageRNR TotalGageRNR { get; set; }

    public GageRNRAnovaNestedOutputTotalVariation TotalVariation { get; set; }
  }

  public class GageRNRAnovaNestedOutputOperators {
    public string DegreeOfFreedom { get; set; }

    public string F { get; set; }

    public string MeanSquares { get; set; }

    public string P { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaNestedOutputRepeatability2 {
    public string DegreeOfFreedom { get; set; }

    public string MeanSquares { get; set; }

    public string SumOfSquares { get; set; }
  }

  /// <summary>
  /// Takes the place of the crossed design's Samples and SamplesCrossOperators rows and, like the
  /// Operators row, carries F and P.
  /// </summary>
  public class GageRNRAnovaNestedOutputSamplesOnOperators {
    public string DegreeOfFreedom { get; set; }

    public string F { get; set; }

    public string MeanSquares { get; set; }

    public string P { get; set; }

    public string SumOfSquares { get; set; }
  }

  public class GageRNRAnovaNestedOutputTotal {
    public string DegreeOfFreedom { get; set; }

    public string SumOfSquares { get; set; }
  }

  /// <summary>
  /// A single table, where the crossed contents carry two; its Repeatability and Total rows have no
  /// F or P.
  /// </summary>
  public class GageRNRAnovaNestedOutputTable {
    public GageRNRAnovaNestedOutputOperators Operators { get; set; }

    public GageRNRAnovaNestedOutputRepeatability2 Repeatability { get; set; }

    public GageRNRAnovaNestedOutputSamplesOnOperators SamplesOnOperators { get; set; }

    public GageRNRAnovaNestedOutputTotal Total { get; set; }
  }

  public class GageRNRAnovaNestedOutputContents {
    public GageRNRAnovaNestedOutputGageRNR GageRNR { get; set; }

    public GageRNRAnovaNestedOutputTable Table { get; set; }
  }

  public class GageRNRAnovaNestedOutput : RootOutput {
    public GageRNRAnovaNestedOutputContents Contents { get; set; }
  }
}
