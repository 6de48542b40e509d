/*
 * Six option keys shared by tests and estimations, numbered zero to five.
 */
namespace QI4A {
  public enum TestEstimationCommonOptions {
    confidenceLevel,
    hypothesisTestIsChecked,
    characteristicItem,
    characteristicItem2,
    estimationMode,
    equalVariance,
  }
}
