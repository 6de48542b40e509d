/*
 * Two wizard data sources: new input is zero and sheet data is one.
 */
namespace QI4A {
  public enum SpcWizardInputDataType {
    InputNewData,
    InputSheetData,
  }
}
