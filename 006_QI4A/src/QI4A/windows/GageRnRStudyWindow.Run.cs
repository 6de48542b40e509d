/*
 * Runs a gage R&R study when OK is pressed. It reads the sample, operator and measurement lists
 * from the sheet in one of two layouts and copies the option text boxes into configOptionsElement.
 * It then calls the engine for the chosen study type, writes two HTML reports under a new result
 * id and hands the result and a chart window to the main window. Any failed check or engine error
 * shows an alert and returns with the window still open; only a finished run ends in Close.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Newtonsoft.Json;
using CommonQILibrary;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using CommonQILibrary.Models;

namespace QI4A
{
    /// <summary> GageRnRStudyWindow.xaml에 대한 상호 작용 논리
    /// GageRnRStudyWindow.xaml
    /// </summary>
    public partial class GageRnRStudyWindow : Window
    {
        /// <summary>
        /// Reads the inputs, runs the study and records the result. The shared fields inputs,
        /// numberOfOperators, numberOfTrials, userInputColumn and configOptionsElement are written
        /// here and then read by the report and chart helpers.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks the text boxes before any sheet data is touched, so nothing is read or sent
            // while a field is invalid.
            if(!checkTextBoxValidation())
            {
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }

            // Clears any alert left from an earlier attempt before this one starts.
            alertTextBlockState(false, "");
            // Trims the text boxes first, so the column lookups and number parses below see values
            // without surrounding spaces.
            SetTextBoxTrim();

            // The four lists start empty on every click. samples, operators and values are filled
            // in parallel, with one entry per measurement.
            List<int> selectedColumnIndexList = new List<int>();
            List<string> samples = new List<string>();
            List<string> operators = new List<string>();
            List<string> values = new List<string>();

            try{
                // Stacked layout: three columns hold the part number, the operator and the
                // measurement for each row. The other branch takes one column per operator-trial
                // pair.
                if (partnumbersRadioButton.IsChecked == true)
                {
                    // Validation 체크 작업 시작 시 이전 Validation 리스트 삭제 후 다시 생성
                    SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());

                    // Each text box names a column that is turned into an index. Only the valid
                    // cells of that column are appended to the matching list.
                    SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, partnumbersTextBox.Text), ref samples);
                    SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, operatorsTextBox.Text), ref operators);
                    SheetManager.getColValidDataString(TextboxTool.getColumnIndex(listItemContainer, measurementDataTextBox.Text), ref values);

                    // The three lists from the stacked columns must pass this check before they
                    // are used.
                    if (!checkValidation(samples, operators, values)) // validation check
                    {
                        alertTextBlockState(true, "입력된 시트의 데이터가 올바르지 않습니다.");
                        return;
                    }
                }
                else
                {
                    // data 추출 및 validation check
                    selectedColumnIndexList = getColumnIndexList(multiListItemWrapPanel);

                    // No columns picked in the multi-column panel means there is nothing to study.
                    if (selectedColumnIndexList.Count == 0)
                    {
                        alertTextBlockState(true, "데이터가 입력되지 않았습니다.");
                        return;
                    }

                    // Both counts are required in this layout because they decide how many columns
                    // are expected.
                    if (numberOfOperatorsTextBox.Text.Length == 0 || numberOfTrialsTextBox.Text.Length == 0)
                    {
                        alertTextBlockState(true, "데이터가 입력되지 않았습니다.");
                        return;
                    }

                    // Stores the counts in fields, which the report builders read later. A
                    // non-numeric entry throws here and is caught below.
                    numberOfOperators = int.Parse(numberOfOperatorsTextBox.Text);
                    numberOfTrials = int.Parse(numberOfTrialsTextBox.Text);

                    // The column count must equal operators times trials. For example, 3 operators
                    // with 2 trials need exactly 6 selected columns.
                    if (selectedColumnIndexList.Count != numberOfOperators * numberOfTrials)
                    {
                        alertTextBlockState(true, "입력된 컬럼의 수가 측정자*측정횟수와 일치하지 않습니다.");
                        return;
                    }

                    // Columns are read in selection order, and each one appends to values and
                    // samples. Both lists grow across all columns.
                    foreach (int columnIndex in selectedColumnIndexList)
                    {
                        getColValidDataStringAndSamplesString(columnIndex, ref values, ref samples);
                    }

                    // Runs after the loop so that values.Count covers every selected column when
                    // the operator list is built.
                    getOperatorsString(values.Count, numberOfOperators, ref operators);
                }
            }
            catch (Exception ex)
            {
                // Logs any error from reading the sheet, shows the exception message to the user
                // and stops before the engine is called.
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox(ex.Message);
                return;
            }

            // These option values go into configOptionsElement, which is passed to the report and
            // chart helpers further down.
            configOptionsElement.StudyVariation.Value = studyVariationTextBox.Text;
            configOptionsElement.RemoveInteraction.Value = removeInteractionTextBox.Text;
            configOptionsElement.Tolerance.Value = toleranceTextBox.Text;

            // 입력 데이터 추출
            var query = from x in GageRnRReportHelper.createOperatorInfo(samples, operators, values)
                        group x by x.op;

            // The existing comment on this line applies.
            inputs.Clear(); // 엔진 오류 뒤 다시 확인할 때 앞의 입력이 쌓이지 않도록
            // Each operator group becomes one list in inputs. GroupBy keeps the order in which
            // each operator key first appears. The query is deferred, so Count and ElementAt run
            // the grouping again on each pass.
            for (int i = 0; i < query.Count(); i++)
            {
                inputs.Add((from x in query.ElementAt(i)
                            select x).ToList());
            }

            // Both counts are derived from the grouped data only when both are still zero. For
            // example, 3 groups whose first group holds 30 records give 3 operators and 30 trials.
            if (numberOfOperators.Equals(0))
            {
                if (numberOfTrials.Equals(0))
                {
                    numberOfOperators = inputs.Count;
                    numberOfTrials = inputs.First().Count; // 일단 측정 횟수를 가장 첫번째 측정자의 데이터 길이로 한다
                }
            }

            string title = string.Empty;

            // Picks the report title for the study type. A type not listed here leaves the title
            // empty.
            switch (type)
            {
                case GageStudyType.nonDestructiveANOVA:
                    title = "측정시스템 재현성 및 반복성 (비파괴 분산분석) 보고서";
                    break;
                case GageStudyType.nonDestructiveXbarAndR:
                    title = "측정시스템 재현성 및 반복성 (비파괴 평균 범위법) 보고서";
                    break;
                case GageStudyType.destructiveANOVA:
                    title = "측정시스템 재현성 및 반복성 (파괴 분산분석) 보고서";
                    break;
            }

            // An empty tolerance is treated as 0. Study variation and remove interaction are
            // parsed as they are, with no fallback.
            double tolerance = string.IsNullOrEmpty(configOptionsElement.Tolerance.Value) ? 0 : double.Parse(configOptionsElement.Tolerance.Value);
            var studyVariation = double.Parse(configOptionsElement.StudyVariation.Value);
            var removeInteraction = double.Parse(configOptionsElement.RemoveInteraction.Value);

            try
            {
                // A blank column name falls back to a fixed default label. These names are used by
                // the report and chart helpers.
                userInputColumn.partNumbers = partnumbersTextBox.Text.Length < 1 ? "부품번호" : partnumbersTextBox.Text;
                userInputColumn.operators = operatorsTextBox.Text.Length < 1 ? "측정자" : operatorsTextBox.Text;
                userInputColumn.measurementData = measurementDataTextBox.Text.Length < 1 ? "측정데이터" : measurementDataTextBox.Text;

                switch (type)
                {
                    case GageStudyType.nonDestructiveANOVA:
                        {
                            // Crossed ANOVA is the only request here that also carries the
                            // remove-interaction option.
                            QIEngineWrapper.Models.GageRNRAnovaCrossedInput gageRNRInput = new QIEngineWrapper.Models.GageRNRAnovaCrossedInput()
                            {
                                GageRNRMode = (int)QI_GAGERNR_MODE.QI_GAGERNR_ANOVA_CROSSED,
                                Samples = samples,
                                Measures = values,
                                Operators = operators,
                                RemoveInteraction = configOptionsElement.RemoveInteraction.Value,
                            };

                            // The call blocks until the engine replies. If the call throws, the
                            // exception reaches the catch below, which logs it and shows a generic
                            // failure message.
                            GageRNRAnovaCrossedOutput gageRNROutput = mainWindow.WebClient.GageRNRAnovaCrossedAsync(gageRNRInput).Result;

                            // A non-success code shows the engine's message and returns, leaving
                            // the window open so the user can try again.
                            if (gageRNROutput.Code != QIEngineWrapper.Models.Constant.QI_SUCCESS)
                            {
                                log.Error(gageRNROutput.Message);
                                alertTextBlockState(true, gageRNROutput.Message);
                                return;
                            }

                            // Result 생성
                            int resultId = ProjectManager.GetNewId();
                            // One new result id names both report files and the EngineResult,
                            // which ties them together.
                            EngineFunctionType factory = EngineFunctionType.GAGE_STUDY;

                            // URID HTML 작업 먼저
                            string resultHTML = GageRnRReportHelper.createGageRnRResultANOVAHTML(numberOfOperators, numberOfTrials, tolerance,
                                studyVariation, removeInteraction, gageRNROutput.Contents);

                            // The first file holds the summary report built from the counts and
                            // options. The second holds the full gage study report.
                            string resultReportFilePath = ProjectManager.GetReportFileName(factory, resultId, HTMLManager.REPORT_FILE_RESULT);
                            File.WriteAllText(resultReportFilePath, resultHTML);

                            // URID HTML 작업
                            dynamic gageStudyHTML = GageRnRReportHelper.GenerateReportResult(type, (dynamic)gageRNROutput.Contents, inputs, userInputColumn, configOptionsElement);
                            string gageStudyReportFilePath = ProjectManager.GetReportFileName(factory, resultId, HTMLManager.REPORT_FILE_GAGE_RESULT);
                            File.WriteAllText(gageStudyReportFilePath, gageStudyHTML);

                            // The chart parameters have one slot per study type. This branch fills
                            // the crossed ANOVA slot and passes null for the other two.
                            GageRnRStudyChartParams gageRnRChartParams = new GageRnRStudyChartParams(type, userInputColumn, inputs, configOptionsElement, gageRNROutput.Contents, null, null);

                            GageRnRStudyChartWindow chartWindow = new GageRnRStudyChartWindow(gageRnRChartParams);

                            //EngineResult
                            EngineResult engineResult = new EngineResult()
                            {
                                Id = resultId,
                                EngineFunctionType = factory,
                                ReportFilePaths = new List<string>() { resultReportFilePath, gageStudyReportFilePath },
                                Title = title,
                                JsonKey = gageRnRChartParams.GetType().Name,
                                JsonString = JsonConvert.SerializeObject(gageRnRChartParams)
                            };

                            // Hands the result and its chart window to the main window, which owns
                            // them from here on.
                            mainWindow.EngineResultAdd(engineResult, chartWindow);

                            break;
                        }
                    case GageStudyType.nonDestructiveXbarAndR:
                        {
                            GageRNRXbarRInput gageRNRinput = new GageRNRXbarRInput()
                            {
                                GageRNRMode = (int)QI_GAGERNR_MODE.QI_GAGERNR_XBARR,
                                Samples = samples,
                                Measures = values,
                                Operators = operators,
                            };

                            // Runs the average-and-range study, using the same sample, measure and
                            // operator lists as the other branches.
                            GageRNRXbarROutput resultStudy = mainWindow.WebClient.GageRNRXbarRAsync(gageRNRinput).Result;

                            if (resultStudy.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(resultStudy.Message);
                                alertTextBlockState(true, resultStudy.Message);
                                return;
                            }

                            // Result 생성
                            int resultId = ProjectManager.GetNewId();
                            EngineFunctionType factory = EngineFunctionType.GAGE_STUDY;

                            // URID HTML 작업 먼저
                            string resultHTML = GageRnRReportHelper.createGageRnRResultXbarRHTML(numberOfOperators, numberOfTrials, tolerance,
                                studyVariation, removeInteraction, resultStudy.Contents);

                            string resultReportFilePath = ProjectManager.GetReportFileName(factory, resultId, HTMLManager.REPORT_FILE_RESULT);
                            File.WriteAllText(resultReportFilePath, resultHTML);

                            // URID HTML 작업
                            dynamic gageStudyHTML = GageRnRReportHelper.GenerateReportResult(type, (dynamic)resultStudy.Contents, inputs, userInputColumn, configOptionsElement);
                            string gageStudyReportFilePath = ProjectManager.GetReportFileName(factory, resultId, HTMLManager.REPORT_FILE_GAGE_RESULT);
                            File.WriteAllText(gageStudyReportFilePath, gageStudyHTML);

                            // Fills the average-and-range slot of the chart parameters, passing
                            // null for both ANOVA slots.
                            GageRnRStudyChartParams gageRnRChartParams = new GageRnRStudyChartParams(type, userInputColumn, inputs, configOptionsElement, null, resultStudy.Contents, null);

                            GageRnRStudyChartWindow chartWindow = new GageRnRStudyChartWindow(gageRnRChartParams);

                            //EngineResult
                            EngineResult engineResult = new EngineResult()
                            {
                                Id = resultId,
                                EngineFunctionType = factory,
                                ReportFilePaths = new List<string>() { resultReportFilePath, gageStudyReportFilePath },
                                Title = title,
                                JsonKey = gageRnRChartParams.GetType().Name,
                                JsonString = JsonConvert.SerializeObject(gageRnRChartParams)
                            };

                            mainWindow.EngineResultAdd(engineResult, chartWindow);
                            break;
                        }
                    case GageStudyType.destructiveANOVA:
                        {
                            GageRNRAnovaNestedInput gageRNRinput = new GageRNRAnovaNestedInput()
                            {
                                GageRNRMode = (int)QI_GAGERNR_MODE.QI_GAGERNR_ANOVA_NESTED,
                                Samples = samples,
                                Measures = values,
                                Operators = operators,
                            };

                            // Runs the nested ANOVA for destructive studies.
                            GageRNRAnovaNestedOutput resultStudy = mainWindow.WebClient.GageRNRAnovaNestedAsync(gageRNRinput).Result;

                            if (resultStudy.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(resultStudy.Message);
                                alertTextBlockState(true, resultStudy.Message);
                                return;
                            }

                            // Result 생성
                            int resultId = ProjectManager.GetNewId();
                            EngineFunctionType factory = EngineFunctionType.GAGE_STUDY;

                            // removeInteraction is passed to the report builder here even though
                            // the nested request does not carry it.
                            string resultHTML = GageRnRReportHelper.createGageRnRNestedANOVAResultHTML(numberOfOperators, numberOfTrials, tolerance,
                                studyVariation, removeInteraction,
                                resultStudy.Contents);

                            string resultReportFilePath = ProjectManager.GetReportFileName(factory, resultId, HTMLManager.REPORT_FILE_RESULT);
                            File.WriteAllText(resultReportFilePath, resultHTML);

                            //URID HTML 작업
                            dynamic gageStudyHTML = GageRnRReportHelper.GenerateReportResult(type, (dynamic)resultStudy.Contents, inputs, userInputColumn, configOptionsElement);
                            string gageStudyReportFilePath = ProjectManager.GetReportFileName(factory, resultId, HTMLManager.REPORT_FILE_GAGE_RESULT);
                            File.WriteAllText(gageStudyReportFilePath, gageStudyHTML);

                            // Fills the third slot, for the nested result, and passes null for the
                            // first two.
                            GageRnRStudyChartParams gageRnRChartParams = new GageRnRStudyChartParams(type, userInputColumn, inputs, configOptionsElement, null, null, resultStudy.Contents);

                            GageRnRStudyChartWindow chartWindow = new GageRnRStudyChartWindow(gageRnRChartParams);

                            //EngineResult
                            EngineResult engineResult = new EngineResult()
                            {
                                Id = resultId,
                                EngineFunctionType = factory,
                                ReportFilePaths = new List<string>() { resultReportFilePath, gageStudyReportFilePath },
                                Title = title,
                                JsonKey = gageRnRChartParams.GetType().Name,
                                JsonString = JsonConvert.SerializeObject(gageRnRChartParams)
                            };

                            mainWindow.EngineResultAdd(engineResult, chartWindow);
                            break;
                        }
                    default:
                        // An unknown study type writes only a log entry. The code still goes on to
                        // the status text and Close below.
                        log.Error("switch condition error");
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Any failure while building requests, calling the engine or writing reports ends
                // here with a generic message, and the window stays open.
                ResponseManager.popUpErrorUserMessageBox("리포트 생성에 실패하였습니다");
                return;
            }
            // This status message and the Close below run only when the switch finishes without an
            // early return or exception.
            ResponseManager.SetStateTextAsync(title + "를 표시합니다.", StateTextType.NORMAL);


            Close();
        }
    }
}
