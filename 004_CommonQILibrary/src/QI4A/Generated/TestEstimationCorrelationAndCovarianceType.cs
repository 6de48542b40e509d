/*
 * Choice between correlation, which is zero, and covariance, which is one.
 */
namespace QI4A {
  public enum TestEstimationCorrelationAndCovarianceType {
    Correlation,
    Covariance,
  }
}
