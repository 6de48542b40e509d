/*
 * Fifteen test kinds, implicitly numbered zero to fourteen in declaration order; inserting a
 * member shifts every later value by one.
 */
namespace QI4A {
  public enum TestEstimationTestType {
    OnePopulationNonConformity,
    TwoPopulationNonConformity,
    OnePopulationProportion,
    TwoPopulationProportion,
    OnePopulationDefects,
    TwoPopulationDefects,
    OnePopulationRate,
    TwoPopulationRate,
    OneSampleZTest,
    OneSampleTTest,
    TwoSampleZTest,
    TwoSampleTTest,
    PairedTTest,
    OneVariance,
    TwoVariance,
  }
}
