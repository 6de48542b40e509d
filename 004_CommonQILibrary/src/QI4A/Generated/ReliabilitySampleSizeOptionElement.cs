/*
 * Two reliability sample-size option keys: confidenceLevel is zero, requiredReliability is one.
 */
namespace QI4A {
  public enum ReliabilitySampleSizeOptionElementType {
    confidenceLevel,
    requiredReliability,
  }
}
