using CommonLibrary;
using CommonQILibrary;
using MahApps.Metro.Controls.Dialogs;
using NLog;
using OxyPlot;
using QDA.hDelta;
using QDA_manager;
using QI4A.VM.MainWindow;
using QI4A._3_Analysis_window._1_VM;
using QIEngineWrapper.Models;
using QIStandardLibrary;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using unvell.ReoGrid;
using unvell.ReoGrid.DataFormat;
using static QI4A.MainWindow;
using static QI4A.Windows.MSA_Wizard.MsaReportHelper;

namespace QI4A
{
    /// <summary>
    /// AttributeInputDataPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AttributeInputDataPage : Page
    {

        private string createAttributeAgreementAnalysisResultHTML(MsaWizardType type, out string resultFilename, AttributeRNRKnownOutputContents attributeRNRKnownResults = null, AttributeRNRKnownSignalOutputContents attributeRNRKnownSignalResults = null)
        {
            resultFilename = "msa_wizard.html";
            string result1 = System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory + @"\Report", HTMLManager.REPORT_FILE_MEASUREMENT_ATTRIBUTE));
            StringBuilder stringBuilder = new StringBuilder();
            AttributeInputPage.GeneralInfo generallInfo = prevPageData.generallInfo;

            try
            {
                dynamic kpiValues = ((object)attributeRNRKnownResults != null) ? (object)attributeRNRKnownResults : attributeRNRKnownSignalResults;

                #region 결과영역
                switch (type)
                {
                    case MsaWizardType.ATTRIBUTE_KAPPA_AIAG:
                        AttributeReportHelper.setJudgementTable(ref result1, attributeRNRKnownResults: kpiValues);

                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.WITHIN_APPRAISER, attributeRNRKnownResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.APPRAISER_TO_STANDARD, attributeRNRKnownResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.EACH_APPRAISER_TO_STANDARD, attributeRNRKnownResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.BETWEEN_APPRAISER, attributeRNRKnownResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.FINAL_APPRAISER_TO_STANDARD, attributeRNRKnownResults: kpiValues));

                        result1 = Regex.Replace(result1, "@{conclusion}", AttributeReportHelper.getConclusionString(attributeRNRKnownResults: kpiValues));
                        break;

                    case MsaWizardType.ATTRIBUTE_KAPPA_AIAG_SIGNAL:

                        AttributeReportHelper.setJudgementTable(ref result1, attributeRNRKnownSignalResults: kpiValues);
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.WITHIN_APPRAISER, attributeRNRKnownSignalResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.APPRAISER_TO_STANDARD, attributeRNRKnownSignalResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.EACH_APPRAISER_TO_STANDARD, attributeRNRKnownSignalResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.BETWEEN_APPRAISER, attributeRNRKnownSignalResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.FINAL_APPRAISER_TO_STANDARD, attributeRNRKnownSignalResults: kpiValues));
                        result1 = Regex.Replace(result1, "@{conclusion}", AttributeReportHelper.getConclusionString(attributeRNRKnownSignalResults: kpiValues));
                        break;
                }

                result1 = Regex.Replace(result1, "@{info.sampleName}", generallInfo.sampleName);
                result1 = Regex.Replace(result1, "@{info.attribute}", generallInfo.attribute);
                result1 = Regex.Replace(result1, "@{date}", DateTime.Now.ToString("yyyy/MM/dd"));
                result1 = Regex.Replace(result1, "@{info.appraiser}", generallInfo.appraiser);
                result1 = Regex.Replace(result1, "@{info.confidenceLevel}", generallInfo.confidenceLevel);

                result1 = Regex.Replace(result1, "@{reportTableTr}", stringBuilder.ToString());

                System.IO.File.WriteAllText(HTMLManager.MakeTargetReportPath(resultFilename), result1);
                #endregion
            }
            catch (QdaEngineException e)
            {
                log.Error(e);
                MsaManager.msaWindow.showMessageAsync("알림", "보고서가 정상적으로 생성되지 않았습니다.");
            }

            return result1;
        }

    }
}
