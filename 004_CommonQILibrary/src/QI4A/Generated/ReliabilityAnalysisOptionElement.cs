/*
 * Nine reliability analysis option keys, implicitly numbered zero through eight in declaration
 * order.
 */
namespace QI4A {
  public enum ReliabilityAnalysisOptionElementType {
    sampleName,
    comboBoxSelectedIndex,
    confidenceLevel,
    estimatedMethod,
    time,
    timeUnit,
    bearingLifeTime,
    type1CensoredTime,
    type2CensoredCount,
  }
}
