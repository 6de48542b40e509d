/*
 * Nine two-sample defects and rate option keys, implicitly numbered zero to eight.
 */
namespace QI4A {
  public enum TwoSampleDefectsAndRateOptionElementType {
    comboBoxSelectedIndex,
    frequencies1,
    frequencies2,
    hypothesisTestIsChecked,
    hypothesizedDataDifference,
    sampleCount,
    sampleCount2,
    eventCount,
    eventCount2,
  }
}
