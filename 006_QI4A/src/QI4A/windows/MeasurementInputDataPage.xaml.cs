/*
 * Fifth wizard step for a variable gage R&R study. It lays out a ReoGrid sheet with one row per
 * part and one column per operator-repeat pair, collects the typed measurements, sends them to the
 * analysis engine and stores the resulting reports. The constructor receives the earlier step's
 * operators, part numbers, general info and repeat count, fills the read-out text boxes and picks
 * an option set, then defers building the sheet until the page has loaded. On the next button the
 * sheet is read column by column into parallel measurement and sample lists. These go to one of
 * three engine calls: Xbar-R or crossed ANOVA for the repeat type, or nested ANOVA for the
 * no-repeat type. A successful call yields two HTML report files, a chart window and an
 * EngineResult handed to the main window, after which the wizard window closes.
 */
using CommonQILibrary;
using CommonQILibrary.Models;
using Newtonsoft.Json;
using NLog;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using unvell.ReoGrid;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.Events;

namespace QI4A
{
    public partial class MeasurementInputDataPage : Page
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Resolved once when the page is built; Single() throws unless exactly one MainWindow is
        /// open. It supplies the engine web client and receives finished results.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Set by the caller; decides the page title, which repeat options are shown, the default
        /// option set and which engine call the next button makes.
        /// </summary>
        private MsaWizardType msaWizardType = default;
        /// <summary>
        /// Static, so every instance of this page shares it; initUIElement overwrites grid and
        /// sheet with this page's control, and they stay null until a page has loaded.
        /// </summary>
        public static ReoGridControl grid { get; private set; }

        public static Worksheet sheet { get; private set; }

        /// <summary>
        /// Holds the column captions set just before report generation; the same value goes into
        /// the report builder and the chart parameters.
        /// </summary>
        public UserInputColumn userInputColumn;

        private PrevPageData prevPageData;

        /// <summary>
        /// Read-only bundle of the previous step's choices, kept so the deferred UI setup and the
        /// next button can both reach them.
        /// </summary>
        private class PrevPageData
        {
            public IList<string> operators { get; }
            public IList<string> partNumbers { get; }
            public MeasurementInputPage.GeneralInfo generallInfo { get; }
            /// <summary>
            /// Repeats per operator; multiplied by the operator count it gives the number of data
            /// columns.
            /// </summary>
            public int repeat { get; }

            public PrevPageData(IList<string> _operators, IList<string> _partNumbers, MeasurementInputPage.GeneralInfo _generalInfo, int _repeat)
            {
                operators = _operators;
                partNumbers = _partNumbers;
                generallInfo = _generalInfo;
                repeat = _repeat;
            }
        }

        public EngineResult EngineResult { get; set; } = new EngineResult();

        /// <summary>
        /// Sheet size set in initUIElement: columnCount is operators times repeat plus the label
        /// column, rowCount is parts plus the two header rows.
        /// </summary>
        private int columnCount;
        private int rowCount;
        /// <summary>
        /// Set by getColValidDataStringAndSamplesString when a data cell is empty and checked after
        /// each column, so the click stops before any engine call; it is reset at the start of
        /// every click.
        /// </summary>
        private bool blankCellFound;
        public MeasurementInputDataPage(MsaWizardType type, IList<string> operators, IList<string> partNumbers, MeasurementInputPage.GeneralInfo generalInfo
            , int repeat)
        {
            InitializeComponent();

            prevPageData = new PrevPageData(operators, partNumbers, generalInfo, repeat);

            msaWizardType = type;

            // Needs prevPageData and msaWizardType, so it must follow the two assignments above.
            initValues();

            // Queued at Loaded priority so the sheet work runs after layout and render have
            // finished, once reoGridControl is ready; the text boxes above can be filled at once.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                initUIElement();
            }));
        }
        /// <summary>
        /// One inner list per operator, built by grouping the engine input rows on operator in
        /// nextButton_Click and passed to the report and chart builders.
        /// </summary>
        public IList<IList<OperatorInfo>> inputs { get; private set; } = new List<IList<OperatorInfo>>();

        /// <summary>
        /// Picked in initValues and picked again on the next button for the repeat type; its
        /// StudyVariation, RemoveInteraction and Tolerance values are then filled from this page.
        /// </summary>
        public GageRnRStudyOption options { get; set; }
        /// <summary>
        /// Copies the earlier step's general info into the read-out text boxes and picks the
        /// default option set for the wizard type.
        /// </summary>
        private void initValues()
        {
            MeasurementInputPage.GeneralInfo generalInfo = prevPageData.generallInfo;

            estimatorNameTextBox.Text = generalInfo.estimatorName;
            sampleNameTextBox.Text = generalInfo.sampleName;
            attributeTextBox.Text = generalInfo.attribute;
            mNameTextBox.Text = generalInfo.mName;
            mNumberTextBox.Text = generalInfo.mNumber;
            // Shows the spec with half the tolerance as the ± band, rounded to two places: spec
            // "10" with tolerance "0.3" gives "10±0.15".
            specTextBox.Text = generalInfo.spec + "±" + Math.Round(Convert.ToDouble(generalInfo.tolerance) / 2, 2).ToString();
            mUnitTextBox.Text = generalInfo.mUnitFirst + generalInfo.mUnitSecond;
            studyVariationTextBox.Text = generalInfo.studyVariation;
            removeInteractionTextBox.Text = generalInfo.removeInteraction;

            // The first radio button selects Xbar-R and anything else crossed ANOVA; the no-repeat
            // type always uses nested ANOVA, and other wizard types leave options unchanged.
            switch (msaWizardType)
            {
                case MsaWizardType.MeasurementRepeat:
                    if (gageRnRStudyRadioButton1.IsChecked == true)
                    {
                        options = ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyXbarAndROption;
                    }
                    else
                    {
                        options = ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyAnovaOption;
                    }
                    break;
                case MsaWizardType.MeasurementNoRepeat:
                    options = ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyNestedAnovaOption;
                    break;
            }
        }

        /// <summary>
        /// Runs once after load: sets the title, publishes the grid and sheet statics, then sizes
        /// the sheet and writes the header rows and part labels.
        /// </summary>
        private void initUIElement()
        {
            switch (msaWizardType)
            {
                case MsaWizardType.MeasurementRepeat:
                    {
                        this.Title = "5단계 : (계량형 비파괴 검사) 측정값 입력";
                    }
                    break;
                case MsaWizardType.MeasurementNoRepeat:
                    {
                        this.Title = "5단계 : (계량형 파괴 검사) 측정값 입력";
                        // The no-repeat type always runs nested ANOVA, so these repeat-only
                        // options are hidden.
                        repeatOption1.Visibility = Visibility.Collapsed;
                        repeatOption2.Visibility = Visibility.Collapsed;
                    }
                    break;
            }

            grid = reoGridControl;
            sheet = grid.CurrentWorksheet;

            this.Background = Brushes.Transparent;

            // Back is enabled only when the navigation service has an earlier page to return to.
            beforeButton.IsEnabled = MsaManager.navigationService.CanGoBack == true ? true : false;
            nextButton.IsEnabled = true;

            // With 10 parts, 3 operators and 2 repeats the sheet is 12 rows by 7 columns: rows 0
            // and 1 are headers and column 0 holds labels.
            rowCount = prevPageData.partNumbers.Count() + 2;
            columnCount = prevPageData.operators.Count() * prevPageData.repeat + 1;


            sheet.Resize(rowCount, columnCount);
            sheet.SetRowsHeight(0, rowCount, 25);
            sheet.SetColumnsWidth(0, columnCount, 100);
            sheet.Ranges[RangePosition.FromCellPosition(0, 0, rowCount, columnCount)].Style.HorizontalAlign = ReoGridHorAlign.Center;

            // 측정값 리스트 상단의 항목을 7열로 측정자1 - 반복1, 측정자1 - 반복2, 측정자1 - 반복3, 측정자2 - 반복1, 측정자2 - 반복2, 측정자2 - 반복3 으로 구성되도록
            Queue<string> lPartNumbers = new Queue<string>(prevPageData.partNumbers);
            // Operator names repeated once per repeat in operator order, so the queue holds
            // exactly columnCount - 1 entries and the header loop drains it: operators A and B
            // with repeat 2 give A, A, B, B.
            var tmp1 = new List<string>();

            foreach (var item in prevPageData.operators)
            {
                for (int i = 0; i < prevPageData.repeat; i++)
                {
                    tmp1.Add(item);
                }
            }

            Queue<string> lOperators = new Queue<string>(tmp1);
            // Repeat labels restart at 1 for each operator, matching tmp1 position by position:
            // with repeat 2 the row reads 1회, 2회, 1회, 2회.
            var tmp2 = new List<string>();

            foreach (var item in prevPageData.operators)
            {
                for (int i = 1; i <= prevPageData.repeat; i++)
                {
                    tmp2.Add(i + "회");
                }
            }

            Queue<string> lNumberRepetitions = new Queue<string>(tmp2);

            // Row 0 carries operator names, row 1 repeat labels, and each later row takes the next
            // part number in column 0; the data cells to the right are left for the user.
            for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
            {
                if (rowIndex == 0)
                {
                    sheet[0, 0] = "측정자";
                    for (int cellIndex = 1; cellIndex < columnCount; cellIndex++)
                    {
                        sheet[0, cellIndex] = lOperators.Dequeue();
                    }
                }
                else if (rowIndex == 1)
                {
                    sheet[1, 0] = "부품";
                    for (int cellIndex = 1; cellIndex < columnCount; cellIndex++)
                    {
                        sheet[1, cellIndex] = lNumberRepetitions.Dequeue();
                    }
                }
                else
                {
                    sheet[rowIndex, 0] = lPartNumbers.Dequeue();
                }
            }

        }

        /// <summary>
        /// Reads the sheet, checks it, runs the selected engine study and writes reports; blank
        /// cells, empty input, engine error codes and QdaEngineException all return early and leave
        /// the wizard open.
        /// </summary>
        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            var columnList = new List<int>();
            var subValidDataList = new List<string>();
            var samplesList = new List<string>();

            var genAppraisers = new List<object>();
            var appraisers = new List<string>();

            // 편의성을 위해 전역변수를 지역변수처럼 사용하겠음.
            // getColValidDataStringAndSamplesString() 함수에서 참조하므로 반드시 선언해줘야함. 잘못 될 가능성도 있으나 성능이 중요하다.
            MsaManager.setCurrentAllValidContents(sheet);

            // Data columns only; column 0 holds the row labels.
            for (int i = 1; i < columnCount; i++)
            {
                columnList.Add(i);
            }

            blankCellFound = false;
            // Columns are read in order, so the lists come out column-major: every part for
            // operator 1 repeat 1, then operator 1 repeat 2, and so on.
            foreach (var col in columnList)
            {
                /// 각 측정자별로 subValidDataList, samplesList 수집
                getColValidDataStringAndSamplesString(col, ref subValidDataList, ref samplesList);
                if (blankCellFound)
                {
                    return;
                }
            }

            // No values read, or measurement and sample lists out of step, means there is nothing
            // usable to send, so the engine is not called.
            if (subValidDataList.Count == 0 || subValidDataList.Count != samplesList.Count)
            {
                MsaManager.msaWindow.showMessageAsync("알림", "데이터가 정상적으로 입력되지 않았습니다.");
                return;
            }

            // Builds appraisers from the measurement count and the operator names; the list is
            // sent as Operators alongside samplesList and subValidDataList.
            AttributeReportHelper.getAppraisersString(subValidDataList.Count, prevPageData.operators, ref appraisers);

            genAppraisers.Add(appraisers);
            genAppraisers.Add(samplesList);

            // Read again here because the user may have switched the radio button after the page
            // opened.
            if (msaWizardType == MsaWizardType.MeasurementRepeat)
            {
                options = gageRnRStudyRadioButton1.IsChecked == true
                    ? ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyXbarAndROption
                    : ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyAnovaOption;
            }

            // The text values come from this page's text boxes and the tolerance from the previous
            // step; they travel with options into the report and chart builders.
            options.StudyVariation.Value = studyVariationTextBox.Text;
            options.RemoveInteraction.Value = removeInteractionTextBox.Text;
            options.Tolerance.Value = prevPageData.generallInfo.tolerance;

            // Pairs samples, appraisers and measurements into OperatorInfo rows and groups them by
            // operator, giving one group per operator in first-seen order.
            var q = GageRnRReportHelper.createOperatorInfo(samplesList, appraisers, subValidDataList).GroupBy(x => x.op).Select(x => x);

            inputs.Clear(); // 엔진 오류 뒤 다시 누를 때 앞의 입력이 쌓이지 않도록
            for (int i = 0; i < q.Count(); i++)
                inputs.Add(q.ElementAt(i).Select(x => x).ToList());

            // Captions passed with userInputColumn into GenerateReportResult and the chart
            // parameters.
            userInputColumn.partNumbers = "부품번호";
            userInputColumn.operators = "측정자";
            userInputColumn.measurementData = "측정데이터";

            var generalInfo = prevPageData.generallInfo;

            // Numeric forms for the summary HTML builders; options keeps the text values.
            var studyVariation = Convert.ToDouble(generalInfo.studyVariation);
            var tolerance = Convert.ToDouble(generalInfo.tolerance);
            var removeInteraction = Convert.ToDouble(generalInfo.removeInteraction);

            // Only QdaEngineException is caught here; an engine reply with a failing code is
            // handled inside each branch by logging, a notice and a return.
            try
            {
                switch (msaWizardType)
                {
                    case MsaWizardType.MeasurementRepeat:
                        {
                            if (gageRnRStudyRadioButton1.IsChecked == true) // Xbar and R
                            {
                                var request = new GageRNRXbarRInput
                                {
                                    GageRNRMode = (int)QI_GAGERNR_MODE.QI_GAGERNR_XBARR,
                                    Samples = samplesList,
                                    Measures = subValidDataList,
                                    Operators = appraisers
                                };

                                // Waits synchronously with .Result until the engine reply arrives.
                                var response = mainWindow.WebClient.GageRNRXbarRAsync(request).Result;
                                // Returning here keeps the wizard window open, so the user can
                                // correct the data and press next again.
                                if (response.Code != Constant.QI_SUCCESS)
                                {
                                    log.Error(response.Message);
                                    MsaManager.msaWindow.showMessageAsync("알림", response.Message);
                                    return;
                                }

                                // One new id keys both report files and the EngineResult, so the
                                // two paths differ only by the report file kind.
                                var id = ProjectManager.GetNewId();
                                var engineFunctionType = EngineFunctionType.MsaProcessStudy;

                                string html1 = GageRnRReportHelper.createGageRnRResultXbarRHTML(prevPageData.operators.Count, prevPageData.repeat, tolerance
                                    , studyVariation, removeInteraction, response.Contents);
                                var path1 = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_RESULT);

                                System.IO.File.WriteAllText(path1, html1);

                                // Second report built from the per-operator inputs and options,
                                // next to the summary HTML written above.
                                string html2 = GageRnRReportHelper.GenerateReportResult(GageStudyType.nonDestructiveXbarAndR, response.Contents, inputs, userInputColumn, options);
                                var path2 = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_GAGE_RESULT);

                                System.IO.File.WriteAllText(path2, html2);

                                // Engine contents go in the sixth argument for Xbar-R; the crossed
                                // and nested branches put theirs in the fifth and seventh, with
                                // null in the other slots.
                                var chartParams = new GageRnRStudyChartParams(GageStudyType.nonDestructiveXbarAndR, userInputColumn, inputs, options, null, response.Contents, null);

                                var chartWindow = new GageRnRStudyChartWindow(chartParams);

                                // The result carries both report paths and the serialized chart
                                // parameters, keyed by the chart parameter type name.
                                var result = new EngineResult
                                {
                                    Id = id,
                                    EngineFunctionType = engineFunctionType,
                                    ReportFilePaths = new List<string> { path1, path2 },
                                    Title = "MSA 마법사 계량형 측정시스템 분석 - 평균범위법",
                                    JsonKey = chartParams.GetType().Name,
                                    JsonString = JsonConvert.SerializeObject(chartParams)
                                };

                                mainWindow.EngineResultAdd(result, chartWindow);
                            }
                            else
                            {
                                // Same flow as Xbar-R, but the crossed ANOVA request also carries
                                // the RemoveInteraction text from options.
                                var request = new QIEngineWrapper.Models.GageRNRAnovaCrossedInput
                                {
                                    GageRNRMode = (int)QI_GAGERNR_MODE.QI_GAGERNR_ANOVA_CROSSED,
                                    Samples = samplesList,
                                    Measures = subValidDataList,
                                    Operators = appraisers,
                                    RemoveInteraction = options.RemoveInteraction.Value
                                };

                                var response = mainWindow.WebClient.GageRNRAnovaCrossedAsync(request).Result;
                                if (response.Code != Constant.QI_SUCCESS)
                                {
                                    log.Error(response.Message);
                                    MsaManager.msaWindow.showMessageAsync("알림", response.Message);
                                    return;
                                }

                                var id = ProjectManager.GetNewId();
                                var engineFunctionType = EngineFunctionType.MsaProcessStudy;

                                string html1 = GageRnRReportHelper.createGageRnRResultANOVAHTML(prevPageData.operators.Count, prevPageData.repeat, tolerance, studyVariation
                                    , removeInteraction, response.Contents);
                                var path1 = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_RESULT);

                                System.IO.File.WriteAllText(path1, html1);

                                String html2 = GageRnRReportHelper.GenerateReportResult(GageStudyType.nonDestructiveANOVA, response.Contents, inputs, userInputColumn, options);
                                var path2 = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_GAGE_RESULT);

                                System.IO.File.WriteAllText(path2, html2);

                                var chartParams = new GageRnRStudyChartParams(GageStudyType.nonDestructiveANOVA, userInputColumn, inputs, options, response.Contents, null, null);

                                var chartWindow = new GageRnRStudyChartWindow(chartParams);

                                var result = new EngineResult
                                {
                                    Id = id,
                                    EngineFunctionType = engineFunctionType,
                                    ReportFilePaths = new List<string> { path1, path2 },
                                    Title = "MSA 마법사 계량형 측정시스템 분석 - 분산분석법-Crossed",
                                    JsonKey = chartParams.GetType().Name,
                                    JsonString = JsonConvert.SerializeObject(chartParams)
                                };

                                mainWindow.EngineResultAdd(result, chartWindow);
                            }

                            break;
                        }

                    case MsaWizardType.MeasurementNoRepeat:
                        {
                            // Nested ANOVA for the no-repeat type; unlike the crossed request it
                            // sends no RemoveInteraction value.
                            var request = new QIEngineWrapper.Models.GageRNRAnovaNestedInput
                            {
                                GageRNRMode = (int)QI_GAGERNR_MODE.QI_GAGERNR_ANOVA_NESTED,
                                Samples = samplesList,
                                Measures = subValidDataList,
                                Operators = appraisers,
                            };

                            var response = mainWindow.WebClient.GageRNRAnovaNestedAsync(request).Result;
                            if (response.Code != Constant.QI_SUCCESS)
                            {
                                log.Error(response.Message);
                                MsaManager.msaWindow.showMessageAsync("알림", response.Message);
                                return;
                            }

                            var id = ProjectManager.GetNewId();
                            var engineFunctionType = EngineFunctionType.MsaProcessStudy;

                            string html1 = GageRnRReportHelper.createGageRnRNestedANOVAResultHTML(prevPageData.operators.Count, prevPageData.repeat, tolerance
                                , studyVariation, removeInteraction, response.Contents);
                            var path1 = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_RESULT);

                            System.IO.File.WriteAllText(path1, html1);

                            string html2 = GageRnRReportHelper.GenerateReportResult(GageStudyType.destructiveANOVA, response.Contents, inputs, userInputColumn, options);
                            var path2 = ProjectManager.GetReportFileName(engineFunctionType, id, HTMLManager.REPORT_FILE_GAGE_RESULT);

                            System.IO.File.WriteAllText(path2, html2);

                            var chartParams = new GageRnRStudyChartParams(GageStudyType.destructiveANOVA, userInputColumn, inputs, options, null, null, response.Contents);

                            var chartWindow = new GageRnRStudyChartWindow(chartParams);

                            var result = new EngineResult
                            {
                                Id = id,
                                EngineFunctionType = engineFunctionType,
                                ReportFilePaths = new List<string> { path1, path2 },
                                Title = "MSA 마법사 계량형 측정시스템 분석 - 분산분석법-Nested",
                                JsonKey = chartParams.GetType().Name,
                                JsonString = JsonConvert.SerializeObject(chartParams)
                            };

                            mainWindow.EngineResultAdd(result, chartWindow);

                            break;
                        }
                    // Other wizard types make no engine call and fall through to closing the
                    // window.
                    default:
                        break;
                }
            }
            catch (QdaEngineException qex)
            {
                // A report creation failure shows a generic notice and keeps the wizard open.
                log.Error(qex);
                MsaManager.msaWindow.showMessageAsync("알림", "보고서가 정상적으로 생성되지 않았습니다.");
                return;
            }


            // Reached only after a successful branch or the default case, since every handled
            // failure above returns first.
            MsaManager.msaWindow.Close();
        }

        /// <summary>
        /// Appends the non-header cells of one column from MsaManager.sheetAllValidCells to the two
        /// lists: the cell text to subDataList and its 1-based position within that column to
        /// samplesList. For parts in rows 2 to 4 the samples added are "1", "2", "3", so numbering
        /// restarts in every column and sample numbers line up across operators and repeats. On the
        /// first empty cell it sets blankCellFound, shows a notice and stops, leaving that column's
        /// earlier values in the lists.
        /// </summary>
        private void getColValidDataStringAndSamplesString(int column, ref List<string> subDataList, ref List<string> samplesList)
        {
            var i = 0;

            foreach (var cell in MsaManager.sheetAllValidCells)
            {
                /// 헤더 Row 제외 and 지정된 Column만
                if (cell.Row > 1 && cell.Column == column)
                {
                    // Counted before the blank check, so the position counts every non-header cell
                    // seen so far in this column.
                    i++;
                    if (cell.Data.ToString() == "")
                    {
                        blankCellFound = true;
                        MsaManager.msaWindow.showMessageAsync("알림", "보고서가 정상적으로 생성되지 않았습니다.");
                        return;
                    }
                    subDataList.Add(cell.Data.ToString());
                    samplesList.Add(Convert.ToString(i));
                }
            }
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            // Guarded because NavigationService.GoBack throws when there is no back entry.
            if (MsaManager.navigationService.CanGoBack)
            {
                MsaManager.navigationService.GoBack();
            }
        }
    }
}
