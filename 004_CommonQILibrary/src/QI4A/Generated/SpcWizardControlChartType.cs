/*
 * Control chart choices for the SPC wizard; auto is zero, so it is the default value.
 */
namespace QI4A {
  public enum SpcWizardControlChartType {
    auto,
    XbarR,
    XbarS,
  }
}
