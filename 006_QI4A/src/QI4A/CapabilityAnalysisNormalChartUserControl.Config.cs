/*
 * Picks which stored configuration sections the normal capability chart reads, based on whether it
 * was opened from its own menu or from the SPC wizard, and sets the characteristic item label with
 * a fallback.
 */
using CommonLibrary;
using MathNet.Numerics;
using NLog;
using System.Windows.Controls;

namespace QI4A {
    public partial class CapabilityAnalysisNormalChartUserControl : UserControl {
        #region Initialize
        private void setConfigElementAndCharacteristicItem(ControlChartNormalityTestCapabilityAnalysisNormalCallerType callerType) {
            // Every caller type other than singleMenu takes the wizard branch.
            if (callerType == ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu) {
                configElement = ProjectManager.Config.Qda.CapabilityAnalysis.Normal.NormalWindow;
                configOptionsElement = ProjectManager.Config.Qda.CapabilityAnalysis.Normal.NormalOptions;
                // A null or empty option falls back to the window's ColumnDatas value.
                characteristicItem = string.IsNullOrEmpty(configOptionsElement.CharacteristicItem.Value) ? configElement.ColumnDatas.Value : configOptionsElement.CharacteristicItem.Value;
            } else {
                configElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow;
                configOptionsElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions;
                // Here the fallback is a fixed text rather than a column value.
                characteristicItem = string.IsNullOrEmpty(configOptionsElement.CharacteristicItem.Value) ? "특성 항목" : configOptionsElement.CharacteristicItem.Value;
            }
        }
        #endregion
    }
}
