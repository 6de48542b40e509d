/*
 * Builds one control chart view for a requested chart type and adds it to the main window. For
 * each supported type, the code fills the matching engine input from the data list, the subgroup
 * size and the options panel, then calls the matching web client method and waits for its result.
 * It turns the returned contents into one line series, or two for the Xbar-R, Xbar-S and X-Rm
 * types. Those series and the config elements go into a ControlChartParams, which drives a new
 * ControlChartViewUserControl. An EngineResult then stores the params as JSON, and the result and
 * the control go to the main window. An engine error, a series that fails to initialise, or an
 * unhandled type ends the method with false before anything is added.
 */
using QIEngineWrapper;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using QI4A.Properties;
using Newtonsoft.Json;

namespace QI4A
{
    /// <summary>
    /// ControlChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ControlChartWindow : Window
    {
        /// <summary>
        /// Returns true only after the chart has been added to the main window. dataList supplies
        /// the measures for every type. subgroupSize is sent to the engine only for XbarR, XbarS,
        /// NP, Xbar, R and S, but every series constructor receives it. subDataList, which defaults
        /// to null, is read only by P, LaneyP, U and LaneyU, which send it as SubgroupSizes and
        /// pass it to the series constructor; every other type ignores it.
        /// </summary>
        bool viewChart(ControlChartType type, IList<string> dataList, int subgroupSize, IList<string> subDataList = null)
        {
            // The subgroup series is assigned only for the two-panel types (XbarR, XbarS, Xrm).
            // Every other type leaves it null and uses the ControlChartParams constructor that
            // takes a single series.
            ResultControlChartLineSeries resultControlChartLineSeriesSubgroup = null, resultControlChartLineSeries = null;

            // Each successful case sets this. After the switch it is written to the debug log and
            // shown as the normal-state status text.
            string log_msg = string.Empty;
            // Shared by every series-initialisation failure below. It is logged at Debug only and
            // is never shown in the alert text block, unlike engine error messages.
            string not_init_msg = "입력데이터를 정상적으로 초기화 하지 못했습니다.";

            // The id is requested before the switch, so it is requested even on paths that later
            // return false.
            int view_id = ProjectManager.GetNewId();
            // Every chart built here is recorded under the ControlChart function type, whatever
            // the chart type.
            EngineFunctionType functionType = EngineFunctionType.ControlChart;

            // Only the default branch leaves this null, and that branch returns before the value
            // is used.
            ControlChartParams controlChartParams = null;

            switch (type)
            {
                case ControlChartType.XbarR:
                    // init param
                    ControlChartXbarRInput XbarR_input = new ControlChartXbarRInput();
                    XbarR_input.Measures = dataList;
                    // The estimate mode and the UBC flag come from the options panel. Only the
                    // XbarR-based and XbarS-based inputs carry them.
                    XbarR_input.StandardDeviationEstimateMode = (int)configOptionsElement.StandardDeviationEstimateMode.Value;
                    // IsChecked is a nullable bool, and Convert.ToBoolean turns a null
                    // (indeterminate) state into false. An unchecked or indeterminate box
                    // therefore sends 0, and only a checked box sends 1.
                    XbarR_input.UseUBCForStandardDeviation = Convert.ToBoolean(configOptionsElement.UseUBCForStandardDeviation.IsChecked) ? 1 : 0;
                    // The engine input takes the subgroup size as text, so a size of 5 is sent as
                    // "5".
                    XbarR_input.SubgroupSize = subgroupSize.ToString();
                    // Every chart type fills StandardDeviationFromCenterLine from this same
                    // Option1 control, cast directly to string.
                    XbarR_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;

                    // get result
                    ControlChartXbarROutput XbarR_output = mainWindow.WebClient.ControlChartXbarRAsync(XbarR_input).Result;
                    // The call above waits on the task with .Result, which blocks the calling
                    // thread until the web call finishes. Any code other than QI_SUCCESS shows the
                    // engine message in the alert text block, logs it as an error and ends the
                    // method.
                    if (XbarR_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, XbarR_output.Message);
                        log.Error(XbarR_output.Message);
                        return false;
                    }

                    // The main (upper) series is built from the engine contents as an XbarR
                    // series, together with the raw measures, the options and the subgroup size.
                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.XbarR, dataList, XbarR_output.Contents, configOptionsElement, subgroupSize);
                    // The same engine contents are read a second time under the XbarRange type to
                    // build the companion series, so a single engine call serves both panels.
                    resultControlChartLineSeriesSubgroup
                        = new ResultControlChartLineSeries(
                        ControlChartType.XbarRange, dataList, XbarR_output.Contents, configOptionsElement, subgroupSize);

                    // Only the main series gets a title. The subgroup series keeps whatever title
                    // its constructor set.
                    resultControlChartLineSeries.title = "Xbar-R 관리도";

                    // Both series must report bInit. If either one fails, the method returns false
                    // with a debug log entry only and no user-visible alert.
                    if (!resultControlChartLineSeries.bInit || !resultControlChartLineSeriesSubgroup.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "Xbar-R 차트를 표시합니다.";

                    // The caller type is singleMenu in every case of this method. The two-panel
                    // constructor receives both series, main series first.
                    controlChartParams = new ControlChartParams(ControlChartType.XbarR, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries, resultControlChartLineSeriesSubgroup);

                    break;
                // Follows the XbarR case step for step, but calls the XbarS engine endpoint and
                // builds the companion series as XbarStDev.
                case ControlChartType.XbarS:
                    // init param
                    ControlChartXbarSInput XbarS_input = new ControlChartXbarSInput();
                    XbarS_input.Measures = dataList;
                    XbarS_input.StandardDeviationEstimateMode = (int)configOptionsElement.StandardDeviationEstimateMode.Value;
                    XbarS_input.UseUBCForStandardDeviation = Convert.ToBoolean(configOptionsElement.UseUBCForStandardDeviation.IsChecked) ? 1 : 0;
                    XbarS_input.SubgroupSize = subgroupSize.ToString();
                    XbarS_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;

                    // get result
                    ControlChartXbarSOutput XbarS_output = mainWindow.WebClient.ControlChartXbarSAsync(XbarS_input).Result;
                    if (XbarS_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, XbarS_output.Message);
                        log.Error(XbarS_output.Message);
                        return false;
                    }

                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.XbarS, dataList, XbarS_output.Contents, configOptionsElement, subgroupSize);
                    resultControlChartLineSeriesSubgroup
                        = new ResultControlChartLineSeries(
                        ControlChartType.XbarStDev, dataList, XbarS_output.Contents, configOptionsElement, subgroupSize);

                    resultControlChartLineSeries.title = "Xbar-S 관리도";

                    if (!resultControlChartLineSeries.bInit || !resultControlChartLineSeriesSubgroup.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "Xbar-S 차트를 표시합니다.";

                    controlChartParams = new ControlChartParams(ControlChartType.XbarS, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries, resultControlChartLineSeriesSubgroup);

                    break;
                // The X-Rm input carries only the measures and the Option1 value: no subgroup
                // size, estimate mode or UBC flag. The series constructors below still receive
                // subgroupSize.
                case ControlChartType.Xrm:
                    // init param
                    ControlChartXRmInput XRm_input = new ControlChartXRmInput();
                    XRm_input.Measures = dataList;
                    XRm_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;

                    // get result
                    ControlChartXRmOutput XRm_output = mainWindow.WebClient.ControlChartXRmAsync(XRm_input).Result;
                    // A failure here follows the same path as the other engine calls: the alert
                    // shows the message, an error is logged, and the method returns false.
                    if (XRm_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, XRm_output.Message);
                        log.Error(XRm_output.Message);
                        return false;
                    }

                    // Both the X-Rm series and its XrmMR companion come from the same XRm engine
                    // contents.
                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.Xrm, dataList, XRm_output.Contents, configOptionsElement, subgroupSize);
                    resultControlChartLineSeriesSubgroup
                        = new ResultControlChartLineSeries(
                        ControlChartType.XrmMR, dataList, XRm_output.Contents, configOptionsElement, subgroupSize);

                    resultControlChartLineSeries.title = "X-Rm(I-MR) 관리도";

                    // As in the other two-panel cases, both series must initialise before the
                    // chart is accepted.
                    if (!resultControlChartLineSeries.bInit || !resultControlChartLineSeriesSubgroup.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "X-Rm(I-MR) 차트를 표시합니다.";

                    controlChartParams = new ControlChartParams(ControlChartType.Xrm, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries, resultControlChartLineSeriesSubgroup);

                    break;
                // NP is the only single-series type that sends the scalar subgroup size to the
                // engine. From here on every case builds one series and uses the single-series
                // params constructor.
                case ControlChartType.NP:
                    // init param
                    ControlChartNPInput NP_input = new ControlChartNPInput();
                    NP_input.Measures = dataList;
                    NP_input.SubgroupSize = subgroupSize.ToString();
                    NP_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;

                    // get result
                    ControlChartNPOutput NP_output = mainWindow.WebClient.ControlChartNPAsync(NP_input).Result;
                    // A non-success code stops the method before any series is built.
                    if (NP_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, NP_output.Message);
                        log.Error(NP_output.Message);
                        return false;
                    }

                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.NP, dataList, NP_output.Contents, configOptionsElement, subgroupSize);

                    resultControlChartLineSeries.title = "NP 관리도";

                    // Only the single NP series needs to initialise.
                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "NP 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.NP, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;
                // The C input carries just the measures and the Option1 value. subgroupSize
                // reaches only the series constructor.
                case ControlChartType.C:
                    // init param
                    ControlChartCInput C_input = new ControlChartCInput();

                    C_input.Measures = dataList;
                    C_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;

                    // get result
                    ControlChartCOutput C_output = mainWindow.WebClient.ControlChartCAsync(C_input).Result;
                    if (C_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, C_output.Message);
                        log.Error(C_output.Message);
                        return false;
                    }

                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.C, dataList, C_output.Contents, configOptionsElement, subgroupSize);

                    resultControlChartLineSeries.title = "C 관리도";

                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "C 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.C, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;
                // P sends per-subgroup sizes taken from subDataList rather than one scalar size.
                // The same list is also handed to the series constructor as its sixth argument.
                case ControlChartType.P:
                    // init param
                    ControlChartPInput P_input = new ControlChartPInput();
                    P_input.Measures = dataList;
                    P_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;
                    // If the caller omitted subDataList, this assigns null to SubgroupSizes.
                    P_input.SubgroupSizes = subDataList;

                    // get result
                    ControlChartPOutput P_output = mainWindow.WebClient.ControlChartPAsync(P_input).Result;
                    if (P_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, P_output.Message);
                        log.Error(P_output.Message);
                        return false;
                    }

                    // This constructor call receives subDataList along with subgroupSize, so the
                    // series sees the same per-subgroup sizes that were sent to the engine.
                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.P, dataList, P_output.Contents, configOptionsElement, subgroupSize, subDataList);

                    resultControlChartLineSeries.title = "P 관리도";

                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "P 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.P, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;
                // Mirrors the P case but uses the separate LaneyP endpoint. The input also sets
                // UseLaney to QI_USE_LANEY_TRUE.
                case ControlChartType.LaneyP:
                    // init param
                    ControlChartLaneyPInput Laney_P_input = new ControlChartLaneyPInput();
                    Laney_P_input.Measures = dataList;
                    Laney_P_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;
                    Laney_P_input.SubgroupSizes = subDataList;
                    // The Laney mode is fixed to true here. It is not read from the options panel.
                    Laney_P_input.UseLaney = (int)QI_LANEY_MODE.QI_USE_LANEY_TRUE;

                    // get result
                    ControlChartLaneyPOutput Laney_P_output = mainWindow.WebClient.ControlChartLaneyPAsync(Laney_P_input).Result;
                    if (Laney_P_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, Laney_P_output.Message);
                        log.Error(Laney_P_output.Message);
                        return false;
                    }

                    // The series is built with the LaneyP type, so the LaneyP output is read in
                    // that mode, with the same subDataList that was sent to the engine.
                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.LaneyP, dataList, Laney_P_output.Contents, configOptionsElement, subgroupSize, subDataList);

                    resultControlChartLineSeries.title = "Laney P' 관리도";

                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "Laney P' 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.LaneyP, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;
                // U takes the same inputs as P: measures, the Option1 value and subDataList as
                // SubgroupSizes, with no Laney flag.
                case ControlChartType.U:
                    // init param
                    ControlChartUInput U_input = new ControlChartUInput();
                    U_input.Measures = dataList;
                    U_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;
                    U_input.SubgroupSizes = subDataList;

                    // get result
                    ControlChartUOutput U_output = mainWindow.WebClient.ControlChartUAsync(U_input).Result;
                    if (U_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, U_output.Message);
                        log.Error(U_output.Message);
                        return false;
                    }

                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.U, dataList, U_output.Contents, configOptionsElement, subgroupSize, subDataList);

                    resultControlChartLineSeries.title = "U 관리도";

                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "U 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.U, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;
                // Mirrors the U case on the LaneyU endpoint, again with UseLaney fixed to
                // QI_USE_LANEY_TRUE.
                case ControlChartType.LaneyU:
                    // init param
                    ControlChartLaneyUInput Laney_U_input = new ControlChartLaneyUInput();
                    Laney_U_input.Measures = dataList;
                    Laney_U_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;
                    Laney_U_input.SubgroupSizes = subDataList;
                    Laney_U_input.UseLaney = (int)QI_LANEY_MODE.QI_USE_LANEY_TRUE;

                    // get result
                    ControlChartLaneyUOutput Laney_U_output = mainWindow.WebClient.ControlChartLaneyUAsync(Laney_U_input).Result;
                    if (Laney_U_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, Laney_U_output.Message);
                        log.Error(Laney_U_output.Message);
                        return false;
                    }

                    // subDataList goes to the series constructor here as in the other
                    // per-subgroup-size cases.
                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.LaneyU, dataList, Laney_U_output.Contents, configOptionsElement, subgroupSize, subDataList);

                    resultControlChartLineSeries.title = "Laney U' 관리도";

                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "Laney U' 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.LaneyU, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;
                // The Xbar input variable declared in the XbarR case is reused here because all
                // switch sections share one scope. It is assigned a fresh input object before use.
                // The request is identical to the XbarR case, but only the Xbar series is built
                // from the result.
                case ControlChartType.Xbar:
                    XbarR_input = new ControlChartXbarRInput();
                    XbarR_input.Measures = dataList;
                    XbarR_input.StandardDeviationEstimateMode = (int)configOptionsElement.StandardDeviationEstimateMode.Value;
                    XbarR_input.UseUBCForStandardDeviation = Convert.ToBoolean(configOptionsElement.UseUBCForStandardDeviation.IsChecked) ? 1 : 0;
                    XbarR_input.SubgroupSize = subgroupSize.ToString();
                    XbarR_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;

                    // get result
                    ControlChartXbarROutput XbarR_single_value_output = mainWindow.WebClient.ControlChartXbarRAsync(XbarR_input).Result;
                    // This check guards the XbarR engine call made for the single Xbar chart, with
                    // the same alert, log and return false as the other failures.
                    if (XbarR_single_value_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, XbarR_single_value_output.Message);
                        log.Error(XbarR_single_value_output.Message);
                        return false;
                    }

                    // Reading the XbarR contents under the Xbar type gives just the averages
                    // panel, with no companion series.
                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.Xbar, dataList, XbarR_single_value_output.Contents, configOptionsElement, subgroupSize);

                    resultControlChartLineSeries.title = "Xbar 관리도";

                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "Xbar 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.Xbar, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;
                // R also reuses the XbarR endpoint and input. Only the R series is built from the
                // contents.
                case ControlChartType.R:
                    // init param
                    XbarR_input = new ControlChartXbarRInput();
                    XbarR_input.Measures = dataList;
                    XbarR_input.StandardDeviationEstimateMode = (int)configOptionsElement.StandardDeviationEstimateMode.Value;
                    XbarR_input.UseUBCForStandardDeviation = Convert.ToBoolean(configOptionsElement.UseUBCForStandardDeviation.IsChecked) ? 1 : 0;
                    XbarR_input.SubgroupSize = subgroupSize.ToString();
                    XbarR_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;

                    // get result
                    ControlChartXbarROutput R_output = mainWindow.WebClient.ControlChartXbarRAsync(XbarR_input).Result;
                    if (R_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, R_output.Message);
                        log.Error(R_output.Message);
                        return false;
                    }

                    // The series type R selects the range panel from the same XbarR contents.
                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.R, dataList, R_output.Contents, configOptionsElement, subgroupSize);

                    resultControlChartLineSeries.title = "R 관리도";

                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "R 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.R, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;

                // S reuses the XbarS input variable and endpoint. Only the S series is built from
                // its contents.
                case ControlChartType.S:
                    // init param
                    XbarS_input = new ControlChartXbarSInput();
                    XbarS_input.Measures = dataList;
                    XbarS_input.StandardDeviationEstimateMode = (int)configOptionsElement.StandardDeviationEstimateMode.Value;
                    XbarS_input.UseUBCForStandardDeviation = Convert.ToBoolean(configOptionsElement.UseUBCForStandardDeviation.IsChecked) ? 1 : 0;
                    XbarS_input.SubgroupSize = subgroupSize.ToString();
                    XbarS_input.StandardDeviationFromCenterLine = (string)configOptionsElement.Option1.Value;

                    // get result
                    ControlChartXbarSOutput S_output = mainWindow.WebClient.ControlChartXbarSAsync(XbarS_input).Result;
                    if (S_output.Code != Constant.QI_SUCCESS)
                    {
                        alertTextBlockState(true, S_output.Message);
                        log.Error(S_output.Message);
                        return false;
                    }

                    // The series type S selects the standard-deviation panel from the XbarS
                    // contents.
                    resultControlChartLineSeries
                        = new ResultControlChartLineSeries(
                        ControlChartType.S, dataList, S_output.Contents, configOptionsElement, subgroupSize);

                    resultControlChartLineSeries.title = "S 관리도";

                    if (!resultControlChartLineSeries.bInit)
                    {
                        log.Debug(not_init_msg);
                        return false;
                    }

                    log_msg = "S 차트를 표시합니다";

                    controlChartParams = new ControlChartParams(ControlChartType.S, ControlChartNormalityTestCapabilityAnalysisNormalCallerType.singleMenu, configElement, configOptionsElement, resultControlChartLineSeries);

                    break;
                // Any chart type not listed above returns false here, before a view or result
                // exists.
                default:
                    return false;
            }

            // The control must be built before the EngineResult, because the result's Title is
            // read from the control's titleTextBlock after the control has processed the params.
            ControlChartViewUserControl controlChartViewUserControl = new ControlChartViewUserControl(controlChartParams);

            // The result carries the id taken at the start, the ControlChart function type, the
            // params' runtime type name as JsonKey, and the params serialised with Newtonsoft.Json
            // as JsonString.
            EngineResult resultControlChart = new EngineResult()
            {
                Id = view_id,
                EngineFunctionType = functionType,
                Title = controlChartViewUserControl.titleTextBlock.Text,
                JsonKey = controlChartParams.GetType().Name,
                JsonString = JsonConvert.SerializeObject(controlChartParams)

            };

            // The result and its view control are passed to the main window together. Only after
            // that are the debug log and the status text written.
            mainWindow.EngineResultAdd(resultControlChart, controlChartViewUserControl);
            log.Debug(log_msg);
            // SetStateTextAsync is called without awaiting, so the method returns without waiting
            // for it to finish.
            ResponseManager.SetStateTextAsync(log_msg, StateTextType.NORMAL);

            // Reached only when a case has broken out of the switch with params built, a view
            // created and the result added.
            return true;
        }
    }
}
