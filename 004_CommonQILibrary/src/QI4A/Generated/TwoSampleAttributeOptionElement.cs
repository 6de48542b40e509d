/*
 * Nine two-sample attribute option keys; each member ending in 2 pairs with an unsuffixed member.
 */
namespace QI4A {
  public enum TwoSampleAttributeOptionElementType {
    comboBoxSelectedIndex,
    eventText,
    eventText2,
    hypothesisTestIsChecked,
    hypothesizedDataDifference,
    sampleCount,
    sampleCount2,
    eventCount,
    eventCount2,
  }
}
