/*
 * Defines plain data carriers for control chart requests and results. Input classes hold the
 * measures and settings, and each output class extends RootOutput with a Contents object that
 * holds one or two chart sections. Each section holds a center line, control limits at chart or
 * point level, and a list of plotted points. Every numeric value is a string that no member
 * validates or converts, so parsing and formatting fall to the code that fills or reads these
 * objects. Reference properties start out null and int properties start at 0.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
  /// <summary>
  /// One plotted point of the NP chart; both coordinates are strings, so any numeric parsing
  /// happens outside these classes.
  /// </summary>
  public class ControlChartNPOutputPoint {
    public string X { get; set; }

    public string Y { get; set; }
  }

  /// <summary>
  /// The NP section holds a single CenterLine, LCL and UCL for the whole chart, so every entry in
  /// Points is judged against the same limits, unlike the P and U sections where each point carries
  /// its own.
  /// </summary>
  public class ControlChartNPOutputNP {
    public string CenterLine { get; set; }

    public string LCL { get; set; }

    public IList<ControlChartNPOutputPoint> Points { get; set; }

    public string UCL { get; set; }
  }

  /// <summary>
  /// Contents and NP stay null until assigned, so a reader of an NP result must check each level
  /// before reaching Points.
  /// </summary>
  public class ControlChartNPOutputContents {
    public ControlChartNPOutputNP NP { get; set; }
  }

  public class ControlChartNPOutput : RootOutput {
    public ControlChartNPOutputContents Contents { get; set; }
  }

  /// <summary>
  /// Measures and SubgroupSizes are separate lists; nothing here checks that they have the same
  /// length or pairs them by index.
  /// </summary>
  public class ControlChartPInput {
    public IList<string> Measures { get; set; }

    public string StandardDeviationFromCenterLine { get; set; }

    public IList<string> SubgroupSizes { get; set; }
  }

  /// <summary>
  /// Each P point carries its own LCL and UCL, so a chart of 10 points holds 10 limit pairs rather
  /// than one shared pair.
  /// </summary>
  public class ControlChartPOutputPoint {
    public string LCL { get; set; }

    public string UCL { get; set; }

    public string X { get; set; }

    public string Y { get; set; }
  }

  public class ControlChartPOutputP {
    public string CenterLine { get; set; }

    public IList<ControlChartPOutputPoint> Points { get; set; }
  }

  public class ControlChartPOutputContents {
    public ControlChartPOutputP P { get; set; }
  }

  public class ControlChartPOutput : RootOutput {
    public ControlChartPOutputContents Contents { get; set; }
  }

  /// <summary>
  /// Same members as the P input but a distinct type, so one cannot be passed where the other is
  /// expected.
  /// </summary>
  public class ControlChartUInput {
    public IList<string> Measures { get; set; }

    public string StandardDeviationFromCenterLine { get; set; }

    public IList<string> SubgroupSizes { get; set; }
  }

  public class ControlChartUOutputPoint {
    public string LCL { get; set; }

    public string UCL { get; set; }

    public string X { get; set; }

    public string Y { get; set; }
  }

  public class ControlChartUOutputU {
    public string CenterLine { get; set; }

    public IList<ControlChartUOutputPoint> Points { get; set; }
  }

  public class ControlChartUOutputContents {
    public ControlChartUOutputU U { get; set; }
  }

  public class ControlChartUOutput : RootOutput {
    public ControlChartUOutputContents Contents { get; set; }
  }

  /// <summary>
  /// SubgroupSize is a single string here, where the P and U inputs take a list; both int fields
  /// default to 0 when a caller leaves them unset.
  /// </summary>
  public class ControlChartXbarRInput {
    public IList<string> Measures { get; set; }

    public int StandardDeviationEstimateMode { get; set; }

    public string StandardDeviationFromCenterLine { get; set; }

    public string SubgroupSize { get; set; }

    public int UseUBCForStandardDeviation { get; set; }
  }

  public class ControlChartXbarROutputPoint {
    public string X { get; set; }

    public string Y { get; set; }
  }

  public class ControlChartXbarROutputRange {
    public string CenterLine { get; set; }

    public string LCL { get; set; }

    public IList<ControlChartXbarROutputPoint> Points { get; set; }

    public string UCL { get; set; }
  }

  /// <summary>
  /// Point2 has the same members as ControlChartXbarROutputPoint but is a separate type, so a list
  /// of one cannot be assigned to the Points of the section that expects the other.
  /// </summary>
  public class ControlChartXbarROutputPoint2 {
    public string X { get; set; }

    public string Y { get; set; }
  }

  public class ControlChartXbarROutputXbar {
    public string CenterLine { get; set; }

    public string LCL { get; set; }

    public IList<ControlChartXbarROutputPoint2> Points { get; set; }

    public string UCL { get; set; }
  }

  /// <summary>
  /// Holds two sections, Range and Xbar, each with its own center line, limits and point list.
  /// </summary>
  public class ControlChartXbarROutputContents {
    public ControlChartXbarROutputRange Range { get; set; }

    public ControlChartXbarROutputXbar Xbar { get; set; }
  }

  public class ControlChartXbarROutput : RootOutput {
    public ControlChartXbarROutputContents Contents { get; set; }
  }

  public class ControlChartXbarSInput {
    public IList<string> Measures { get; set; }

    public int StandardDeviationEstimateMode { get; set; }

    public string StandardDeviationFromCenterLine { get; set; }

    public string SubgroupSize { get; set; }

    public int UseUBCForStandardDeviation { get; set; }
  }

  public class ControlChartXbarSOutputPoint {
    public string X { get; set; }

    public string Y { get; set; }
  }

  public class ControlChartXbarSOutputStandardDeviation {
    public string CenterLine { get; set; }

    public string LCL { get; set; }

    public IList<ControlChartXbarSOutputPoint> Points { get; set; }

    public string UCL { get; set; }
  }

  public class ControlChartXbarSOutputPoint2 {
    public string X { get; set; }

    public string Y { get; set; }
  }

  public class ControlChartXbarSOutputXbar {
    public string CenterLine { get; set; }

    public string LCL { get; set; }

    public IList<ControlChartXbarSOutputPoint2> Points { get; set; }

    public string UCL { get; set; }
  }

  /// <summary>
  /// StandardDeviation takes the place of the Range section in the XbarR contents; the Xbar section
  /// has the same layout in both.
  /// </summary>
  public class ControlChartXbarSOutputContents {
    public ControlChartXbarSOutputStandardDeviation StandardDeviation { get; set; }

    public ControlChartXbarSOutputXbar Xbar { get; set; }
  }

  public class ControlChartXbarSOutput : RootOutput {
    public ControlChartXbarSOutputContents Contents { get; set; }
  }

  /// <summary>
  /// Only measures and the standard deviation setting; unlike the Xbar inputs, there is no subgroup
  /// size field.
  /// </summary>
  public class ControlChartXRmInput {
    public IList<string> Measures { get; set; }

    public string StandardDeviationFromCenterLine { get; set; }
  }

  public class ControlChartXRmOutputPoint {
    public string X { get; set; }

    public string Y { get; set; }
  }

  public class ControlChartXRmOutputMovingRange {
    public string CenterLine { get; set; }

    public string LCL { get; set; }

    public IList<ControlChartXRmOutputPoint> Points { get; set; }

    public string UCL { get; set; }
  }

  public class ControlChartXRmOutputPoint2 {
    public string X { get; set; }

    public string Y { get; set; }
  }

  public class ControlChartXRmOutputX {
    public string CenterLine { get; set; }

    public string LCL { get; set; }

    public IList<ControlChartXRmOutputPoint2> Points { get; set; }

    public string UCL { get; set; }
  }

  /// <summary>
  /// MovingRange uses ControlChartXRmOutputPoint and X uses Point2; the members match but the types
  /// do not.
  /// </summary>
  public class ControlChartXRmOutputContents {
    public ControlChartXRmOutputMovingRange MovingRange { get; set; }

    public ControlChartXRmOutputX X { get; set; }
  }

  public class ControlChartXRmOutput : RootOutput {
    public ControlChartXRmOutputContents Contents { get; set; }
  }
}
