/*
 * Eight two-variance option keys, implicitly numbered zero to seven in declaration order.
 */
namespace QI4A {
  public enum TwoVarianceOptionElementType {
    comboBoxSelectedIndex,
    hypothesisTestIsChecked,
    hypothesisTestComboBoxSelectedIndex,
    hypothesizedData,
    sampleCount,
    sampleCount2,
    sampleData,
    sampleData2,
  }
}
