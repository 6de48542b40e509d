using CommonLibrary;
using CommonQILibrary;
using MahApps.Metro.Controls.Dialogs;
using NLog;
using OxyPlot;
using QIEngineWrapper.Models;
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
                    case MsaWizardType.AttributeStandardKnownVariableStandardUnknown:
                        AttributeReportHelper.setJudgementTable(ref result1, attributeRNRKnownResults: kpiValues);

                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.effectiveness, attributeRNRKnownResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.standardKappa, attributeRNRKnownResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.alphaError, attributeRNRKnownResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.betaError, attributeRNRKnownResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.signalDetection, attributeRNRKnownResults: kpiValues));

                        result1 = Regex.Replace(result1, "@{conclusion}", AttributeReportHelper.getConclusionString(attributeRNRKnownResults: kpiValues));
                        break;

                    case MsaWizardType.AttributeStandardKnownVariableStandardKnown:

                        AttributeReportHelper.setJudgementTable(ref result1, attributeRNRKnownSignalResults: kpiValues);
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.effectiveness, attributeRNRKnownSignalResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.standardKappa, attributeRNRKnownSignalResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.alphaError, attributeRNRKnownSignalResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.betaError, attributeRNRKnownSignalResults: kpiValues));
                        stringBuilder.Append(createResultReportTrHTML(AttributeAnalysisResultType.signalDetection, attributeRNRKnownSignalResults: kpiValues));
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
