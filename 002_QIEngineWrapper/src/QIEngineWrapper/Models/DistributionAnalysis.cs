/*
 * Carries requests and results for fitting data to four distribution families: exponential,
 * lognormal, normal and Weibull. Each family has its own input, guide line, point, contents and
 * output classes with matching members, so the types differ only by name, except that Weibull
 * contents add a section with Scale and Shape. Outputs extend RootOutput and put results under
 * Contents. Values and statistics are strings with no parsing or checks in these classes.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
  /// <summary>
  /// ConfidenceLevel is a string while DistributionCode and EstimatedMode are ints that default to
  /// 0 if unset; Values stays null until assigned.
  /// </summary>
  public class DistributionTestExponentialInput {
    public string ConfidenceLevel { get; set; }

    public int DistributionCode { get; set; }

    public int EstimatedMode { get; set; }

    public IList<string> Values { get; set; }
  }

  /// <summary>
  /// One guide line entry, pairing a ProbabilityReference and ZReference with lower, center and
  /// upper values; the contents list may hold any number of these.
  /// </summary>
  public class DistributionTestExponentialOutputGuideLine {
    public string CenterValue { get; set; }

    public string LowerValue { get; set; }

    public string ProbabilityReference { get; set; }

    public string UpperValue { get; set; }

    public string ZReference { get; set; }
  }

  /// <summary>
  /// One plotted point pairing a data value with its Z coordinate, both as strings.
  /// </summary>
  public class DistributionTestExponentialOutputPoint {
    public string Value { get; set; }

    public string Z { get; set; }
  }

  /// <summary>
  /// Every statistic here is a string, and the GuideLine and Points lists are null until set, so
  /// readers must check before iterating.
  /// </summary>
  public class DistributionTestExponentialOutputContents {
    public string AD { get; set; }

    public string ADStar { get; set; }

    public IList<DistributionTestExponentialOutputGuideLine> GuideLine { get; set; }

    public string Mean { get; set; }

    public string N { get; set; }

    public string P { get; set; }

    public IList<DistributionTestExponentialOutputPoint> Points { get; set; }

    public string RSquare { get; set; }

    public string StandardDeviation { get; set; }
  }

  public class DistributionTestExponentialOutput : RootOutput {
    public DistributionTestExponentialOutputContents Contents { get; set; }
  }

  /// <summary>
  /// Same members as the exponential input; each family keeps its own type, so inputs are not
  /// interchangeable.
  /// </summary>
  public class DistributionTestLognormalInput {
    public string ConfidenceLevel { get; set; }

    public int DistributionCode { get; set; }

    public int EstimatedMode { get; set; }

    public IList<string> Values { get; set; }
  }

  public class DistributionTestLognormalOutputGuideLine {
    public string CenterValue { get; set; }

    public string LowerValue { get; set; }

    public string ProbabilityReference { get; set; }

    public string UpperValue { get; set; }

    public string ZReference { get; set; }
  }

  public class DistributionTestLognormalOutputPoint {
    public string Value { get; set; }

    public string Z { get; set; }
  }

  public class DistributionTestLognormalOutputContents {
    public string AD { get; set; }

    public string ADStar { get; set; }

    public IList<DistributionTestLognormalOutputGuideLine> GuideLine { get; set; }

    public string Mean { get; set; }

    public string N { get; set; }

    public string P { get; set; }

    public IList<DistributionTestLognormalOutputPoint> Points { get; set; }

    public string RSquare { get; set; }

    public string StandardDeviation { get; set; }
  }

  public class DistributionTestLognormalOutput : RootOutput {
    public DistributionTestLognormalOutputContents Contents { get; set; }
  }

  public class DistributionTestNormalInput {
    public string ConfidenceLevel { get; set; }

    public int DistributionCode { get; set; }

    public int EstimatedMode { get; set; }

    public IList<string> Values { get; set; }
  }

  public class DistributionTestNormalOutputGuideLine {
    public string CenterValue { get; set; }

    public string LowerValue { get; set; }

    public string ProbabilityReference { get; set; }

    public string UpperValue { get; set; }

    public string ZReference { get; set; }
  }

  public class DistributionTestNormalOutputPoint {
    public string Value { get; set; }

    public string Z { get; set; }
  }

  public class DistributionTestNormalOutputContents {
    public string AD { get; set; }

    public string ADStar { get; set; }

    public IList<DistributionTestNormalOutputGuideLine> GuideLine { get; set; }

    public string Mean { get; set; }

    public string N { get; set; }

    public string P { get; set; }

    public IList<DistributionTestNormalOutputPoint> Points { get; set; }

    public string RSquare { get; set; }

    public string StandardDeviation { get; set; }
  }

  public class DistributionTestNormalOutput : RootOutput {
    public DistributionTestNormalOutputContents Contents { get; set; }
  }

  public class DistributionTestWeibullInput {
    public string ConfidenceLevel { get; set; }

    public int DistributionCode { get; set; }

    public int EstimatedMode { get; set; }

    public IList<string> Values { get; set; }
  }

  public class DistributionTestWeibullOutputGuideLine {
    public string CenterValue { get; set; }

    public string LowerValue { get; set; }

    public string ProbabilityReference { get; set; }

    public string UpperValue { get; set; }

    public string ZReference { get; set; }
  }

  public class DistributionTestWeibullOutputPoint {
    public string Value { get; set; }

    public string Z { get; set; }
  }

  /// <summary>
  /// Weibull-only section; none of the other families' contents have an equivalent member.
  /// </summary>
  public class DistributionTestWeibullOutputWeibull {
    public string Scale { get; set; }

    public string Shape { get; set; }
  }

  /// <summary>
  /// Matches the other families' contents plus the Weibull section, which stays null unless set.
  /// </summary>
  public class DistributionTestWeibullOutputContents {
    public string AD { get; set; }

    public string ADStar { get; set; }

    public IList<DistributionTestWeibullOutputGuideLine> GuideLine { get; set; }

    public string Mean { get; set; }

    public string N { get; set; }

    public string P { get; set; }

    public IList<DistributionTestWeibullOutputPoint> Points { get; set; }

    public string RSquare { get; set; }

    public string StandardDeviation { get; set; }

    public DistributionTestWeibullOutputWeibull Weibull { get; set; }
  }

  public class DistributionTestWeibullOutput : RootOutput {
    public DistributionTestWeibullOutputContents Contents { get; set; }
  }
}
