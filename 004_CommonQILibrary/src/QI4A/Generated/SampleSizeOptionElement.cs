/*
 * Five sample-size option keys, implicitly numbered zero to four in order.
 */
namespace QI4A {
  public enum SampleSizeOptionElementType {
    tailMode,
    confidenceLevel,
    statisticalPower,
    option1,
    option2,
  }
}
