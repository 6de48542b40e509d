/*
 * Twelve option keys for two-sample Z and T tests, numbered zero to eleven, with equalVariance
 * last.
 */
namespace QI4A {
  public enum TwoSampleZandTTestOptionElementType {
    comboBoxSelectedIndex,
    hypothesisTestIsChecked,
    hypothesizedMeanDifference,
    knownStandardDeviation,
    knownStandardDeviation2,
    sampleCount,
    sampleCount2,
    sampleMean,
    sampleMean2,
    sampleTTestData,
    sampleTTestData2,
    equalVariance,
  }
}
