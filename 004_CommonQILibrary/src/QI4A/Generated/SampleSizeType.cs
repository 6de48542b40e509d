/*
 * Four sample-size kinds, numbered in order with P1 at zero and Z at three.
 */
namespace QI4A {
  public enum SampleSizeType {
    P1,
    P2,
    T,
    Z,
  }
}
