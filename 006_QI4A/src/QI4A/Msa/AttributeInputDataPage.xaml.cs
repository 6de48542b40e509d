/*
 * Builds the data-entry step of the attribute MSA wizard. It lays out a ReoGrid sheet with one
 * column per operator trial and one row per part, then on Next gathers the entered values and
 * sends them to the analysis engine. The constructor copies the previous step's choices into
 * PrevPageData and the text boxes and records the wizard type; only then does it build the grid,
 * because the layout switches on that type. The static grid and sheet are set during layout and
 * read back in nextButton_Click through MsaManager. A successful engine call writes two HTML
 * reports, hands them to the main window and closes the wizard, while the early returns on bad
 * input or an engine error leave the wizard open.
 */
using CommonQILibrary;
using NLog;
using QIEngineWrapper;
using QIEngineWrapper.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using unvell.ReoGrid;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QI4A
{
    /// <summary>
    /// AttributeInputDataPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AttributeInputDataPage : Page
    {
        /// <summary>
        /// Found once when the page is created, since Single throws unless exactly one MainWindow
        /// is open. Later used for the engine web client and for registering the finished result.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        /// <summary>
        /// Chooses both the grid layout and the engine call. It is set in the constructor before
        /// initUIElement reads it.
        /// </summary>
        private MsaWizardType msaWizardType;
        /// <summary>
        /// Extra settings gathered on Next (confidence level, tolerance). It is cleared at the
        /// start of each click so that Dictionary.Add does not throw on a key left from an earlier
        /// click.
        /// </summary>
        private IDictionary<string, string> options = new Dictionary<string, string>();

        /// <summary>
        /// Static, so these properties expose the grid and sheet of the most recently built page.
        /// Both are assigned in initUIElement.
        /// </summary>
        public static ReoGridControl grid { get; private set; }
        public static Worksheet sheet { get; private set; }
        /// <summary>
        /// Operators, part numbers, general info and repeat count handed over by the previous
        /// wizard step.
        /// </summary>
        private PrevPageData prevPageData;
        /// <summary>
        /// Sheet size computed in initUIElement and reused in nextButton_Click to know where the
        /// measurement columns end.
        /// </summary>
        private int rowCount, columnCount;


        /// <summary>
        /// repeat is the number of trials each operator makes and multiplies the operator count
        /// when sizing the columns.
        /// </summary>
        public AttributeInputDataPage(MsaWizardType type,
            IList<string> operators, IList<string> partNumbers, AttributeInputPage.GeneralInfo generalInfo, int repeat)
        {
            InitializeComponent();
            prevPageData = new PrevPageData(operators, partNumbers, generalInfo, repeat);
            initValues();
            // Must be set before initUIElement, whose switch on this type picks the column count
            // and headers; with the order swapped the field would not yet hold the passed type.
            msaWizardType = type;

            // 그리드 초기화
            initUIElement();
        }
        private void initValues()
        {
            var info = prevPageData.generallInfo;
            estimatorNameTextBox.Text = info.appraiser;
            sampleNameTextBox.Text = info.sampleName;
            attributeTextBox.Text = info.attribute;
            successValueTextBox.Text = info.successValue;
            confidenceLevelTextBox.Text = info.confidenceLevel;
        }
        /// <summary>
        /// Lays out two header rows over one row per part. The leading columns hold labels and
        /// reference values, and the rest hold one column per operator trial.
        /// </summary>
        private void initUIElement()
        {
            grid = reoGridControl;
            sheet = grid.CurrentWorksheet;

            this.Background = Brushes.Transparent;
            // Back is enabled only when the shared navigation service has a page to return to,
            // while Next is always enabled here.
            beforeButton.IsEnabled = MsaManager.navigationService.CanGoBack;
            nextButton.IsEnabled = true;

            // 행 계산 (측정자 명 + 공정 + 부품)
            rowCount = prevPageData.partNumbers.Count() + 2;

            // 열 계산 (부품 + 기준 값 + (측정자 * 반복))
            switch (msaWizardType)
            {
                // 1) 기준 값을 모를 때
                case MsaWizardType.AttributeStandardKnownVariableStandardUnknown:
                    this.Title = "4단계 : (계수형 - 계량형 기준 값 모를 때) 측정값 입력";
                    // Unknown-standard layout has a part column and a reference-value column, then
                    // one per operator trial; 2 operators × 3 repeats gives 6 + 2 = 8 columns.
                    columnCount = prevPageData.operators.Count() * prevPageData.repeat + 2;
                    break;
                // 2) 기준 값을 알 때
                case MsaWizardType.AttributeStandardKnownVariableStandardKnown:
                    this.Title = "4단계 : (계수형 - 계량형 기준 값 알 때) 측정값 입력";
                    // The known-standard layout adds a variable reference column, so the same 2 ×
                    // 3 case gives 9 columns.
                    columnCount = prevPageData.operators.Count() * prevPageData.repeat + 3;
                    break;
            }

            // Rows are two headers plus one per part, so 4 parts give 6 rows.
            sheet.Resize(rowCount, columnCount);

            // 그리드에서 크기 재조정
            sheet.SetRowsHeight(0, rowCount, 25);
            // Every row is 25 units high and every column 100 wide; all cells are then centred.
            sheet.SetColumnsWidth(0, columnCount, 100);

            // 가운데 정렬 (기본이 좌측 정렬)
            sheet.Ranges[RangePosition.FromCellPosition(0, 0, rowCount, columnCount)].Style.HorizontalAlign = ReoGridHorAlign.Center;

            // Part numbers keep their given order, one per data row starting at row 2.
            var partQue = new Queue<string>(prevPageData.partNumbers);
            // Each operator name is repeated once per trial, operator by operator: operators A, B
            // with repeat 2 give A, A, B, B, matching the column order.
            var appQue = new List<string>();
            foreach (var app in prevPageData.operators)
            {
                for (int i = 0; i < prevPageData.repeat; i++)
                {
                    appQue.Add(app);
                }
            }
            var appQueue = new Queue<string>(appQue);

            // Trial labels restart for each operator, so the same case gives 1회, 2회, 1회, 2회 under
            // A, A, B, B.
            var repQue = new List<string>();
            foreach (var op in prevPageData.operators)
            {
                for (int i = 1; i <= prevPageData.repeat; i++)
                {
                    repQue.Add(i.ToString() + "회");
                }
            }

            // Both queues hold exactly operators × repeat items, the number of measurement
            // columns, so the header loops below empty them without running dry.
            var repeatQueue = new Queue<string>(repQue);

            for (int i = 0; i < rowCount; i++)
            {
                // [0] 측정자
                if (i == 0)
                {
                    sheet[0, 0] = "측정자";
                    switch (msaWizardType)
                    {
                        case MsaWizardType.AttributeStandardKnownVariableStandardUnknown:
                            // The operator label spans the two leading columns in this layout and
                            // the three leading columns in the other, sitting above the part and
                            // reference headers.
                            sheet.MergeRange("A0:B0");
                            for (int j = 2; j < columnCount; j++)
                            {
                                sheet[0, j] = appQueue.Dequeue();
                            }
                            break;
                        case MsaWizardType.AttributeStandardKnownVariableStandardKnown:
                            sheet.MergeRange("A0:C0");
                            for (int j = 3; j < columnCount; j++)
                            {
                                sheet[0, j] = appQueue.Dequeue();
                            }
                            break;
                    }
                }
                // [1] 기준 값 or 부품
                else if (i == 1)
                {
                    sheet[1, 0] = "부품";
                    switch (msaWizardType)
                    {
                        case MsaWizardType.AttributeStandardKnownVariableStandardUnknown:
                            // Column 1 holds the reference value, which nextButton_Click reads
                            // back as column 1.
                            sheet[1, 1] = "기준 값";
                            for (int j = 2; j < columnCount; j++)
                            {
                                sheet[1, j] = repeatQueue.Dequeue();
                            }
                            break;
                        case MsaWizardType.AttributeStandardKnownVariableStandardKnown:
                            sheet[1, 1] = "기준 값";
                            // Column 2 holds the variable reference value, read back as column 2
                            // on Next.
                            sheet[1, 2] = "계량형 기준 값";

                            for (int j = 3; j < columnCount; j++)
                            {
                                sheet[1, j] = repeatQueue.Dequeue();
                            }
                            break;
                    }
                }
                // [2, ...] 첫 열
                else
                {
                    // Only column 0 of a data row is filled; its value cells are left empty for
                    // the user to enter.
                    sheet[i, 0] = partQue.Dequeue();
                }
            }

        }

        /// <summary>
        /// Validates the sheet and text boxes and flattens the measurement columns into parallel
        /// lists. It then calls the engine for the chosen wizard type and, on success, saves two
        /// reports and closes the wizard.
        /// </summary>
        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            var cols = new List<int>();
            var getOperatorList = new List<string>();
            var getAttributes = new List<string>();
            var getAccAttributes = new List<string>();
            var validContentList = new List<object>();
            var operatorList = new List<string>();
            var samples = new List<string>();
            var knownStandard = new List<string>();
            var knownStandard2 = new List<string>();
            var successValueList2 = new List<string>();


            options.Clear();

            // Called with the current sheet before any of the MsaManager column reads below.
            MsaManager.setCurrentAllValidContents(sheet);

            switch (msaWizardType)
            {
                case MsaWizardType.AttributeStandardKnownVariableStandardUnknown:
                    // Measurement columns start after the two leading columns, giving columnCount
                    // − 2 indexes in this layout.
                    for (int i = 2; i < columnCount; i++)
                    {
                        cols.Add(i);
                    }

                    // Checks that the number of measurement columns equals operators × repeat, the
                    // same product used to size the sheet.
                    if (cols.Count != prevPageData.operators.Count * prevPageData.repeat)
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "입력된 컬럼의 수가 측정자*측정횟수와 일치하지 않습니다.");
                        return;
                    }

                    // Columns are read left to right, so attributes and samples accumulate in
                    // header order, operator by operator and trial by trial.
                    foreach (int col in cols)
                    {
                        this.getColValidDataStringAndSamplesString(col, ref getAttributes, ref samples);
                    }

                    // If no values were collected from any measurement column, the click stops
                    // here before the engine is called.
                    if (getAttributes.Count == 0)
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "데이터가 정상적으로 입력되지 않았습니다.");
                        return;
                    }

                    // Given the total attribute count and the operator names, fills operatorList,
                    // which the engine receives as Appraisers.
                    AttributeReportHelper.getAppraisersString(getAttributes.Count, prevPageData.operators, ref operatorList);

                    // Reads the reference-value column (column 1).
                    MsaManager.getColValidDataString(1, ref getOperatorList);

                    // Appends the reference values once per measurement column so they line up
                    // with the concatenated attributes; for example, 3 reference values and 4
                    // columns give 12 entries.
                    foreach (var col in cols)
                    {
                        getAccAttributes.AddRange(getOperatorList);
                    }

                    validContentList.Add(operatorList);
                    validContentList.Add(samples);
                    validContentList.Add(getAccAttributes);

                    if (successValueTextBox.Text == "")
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "양품 값을 입력하지 않았습니다.");
                        return;
                    }
                    else
                    {
                        // Several accepted values can be given, separated by commas. "OK,Good"
                        // yields two entries, each kept exactly as split with no trimming.
                        var getSuccessValues = successValueTextBox.Text.Split(',');
                        foreach (string getSuccessValue in getSuccessValues)
                        {
                            successValueList2.Add(getSuccessValue);
                        }
                    }
                    validContentList.Add(successValueList2);

                    if (confidenceLevelTextBox.Text == "")
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "신뢰 수준 값을 입력하지 않았습니다.");
                    }
                    else
                    {
                        // Stored only when the box is filled in.
                        this.options.Add("confidenceLevel", confidenceLevelTextBox.Text);
                    }

                    break;
                case MsaWizardType.AttributeStandardKnownVariableStandardKnown:
                    // Known-signal layout: measurement columns start at index 3, after the part,
                    // reference and variable reference columns.
                    for (int i = 3; i < columnCount; i++)
                    {
                        cols.Add(i);
                    }

                    if (cols.Count != prevPageData.operators.Count * prevPageData.repeat)
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "입력된 컬럼의 수가 측정자*측정횟수와 일치하지 않습니다.");
                        return;
                    }

                    foreach (int col in cols)
                    {
                        this.getColValidDataStringAndSamplesString(col, ref getAttributes, ref samples);
                    }

                    if (getAttributes.Count == 0)
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "데이터가 정상적으로 입력되지 않았습니다.");
                        return;
                    }

                    AttributeReportHelper.getAppraisersString(getAttributes.Count, prevPageData.operators, ref operatorList);

                    MsaManager.getColValidDataString(1, ref getOperatorList);
                    // Column 2 holds the variable reference values.
                    MsaManager.getColValidDataString(2, ref knownStandard2);

                    foreach (var col in cols)
                    {
                        getAccAttributes.AddRange(getOperatorList);
                    }

                    // Repeated once per measurement column, like the reference values, so both
                    // lists follow the same length pattern.
                    foreach (var col in cols)
                    {
                        knownStandard.AddRange(knownStandard2);
                    }

                    validContentList.Add(operatorList);
                    validContentList.Add(samples);
                    validContentList.Add(getAccAttributes);
                    validContentList.Add(knownStandard);

                    if (successValueTextBox.Text == "")
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "양품 값을 입력하지 않았습니다.");
                        return;
                    }
                    else
                    {
                        var getSuccessValues = successValueTextBox.Text.Split(',');
                        foreach (string getSuccessValue in getSuccessValues)
                        {
                            successValueList2.Add(getSuccessValue);
                        }
                    }
                    validContentList.Add(successValueList2);

                    if (string.IsNullOrEmpty(confidenceLevelTextBox.Text))
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "신뢰 수준 값을 입력하지 않았습니다.");
                    }
                    else
                    {
                        this.options.Add("confidenceLevel", confidenceLevelTextBox.Text);
                    }

                    // A tolerance of zero counts as not entered and ends the click. Otherwise its
                    // text form goes into options, which guarantees that options["tolerance"]
                    // exists when input2 is built.
                    if (prevPageData.generallInfo.tolerance == 0)
                    {
                        MsaManager.msaWindow.showMessageAsync("알림", "공차 값을 입력하지 않았습니다.");
                        return;
                    }
                    else
                    {
                        this.options.Add("tolerance", prevPageData.generallInfo.tolerance.ToString());
                    }
                    break;
            }


            try
            {
                switch (msaWizardType)
                {
                    case MsaWizardType.AttributeStandardKnownVariableStandardUnknown:

                        var input = new AttributeRNRKnownInput()
                        {
                            Appraisers = operatorList,
                            Samples = samples,
                            Attributes = getAttributes,
                            KnownStandard = getAccAttributes,
                            SuccessValue = successValueList2
                        };

                        // Blocks on the task's Result until the engine replies.
                        var result = mainWindow.WebClient.AttributeRNRKnownAsync(input).Result;

                        // A non-success code logs the engine message, shows it and returns,
                        // leaving the wizard open.
                        if (result.Code != Constant.QI_SUCCESS)
                        {
                            log.Error(result.Message);
                            MsaManager.msaWindow.showMessageAsync("알림", result.Message);
                            return;
                        }

                        // The appraiser count comes from the engine's accuracy result, not from
                        // the local operator list, and it sizes the result table.
                        int appraiserNumber = result.Contents.Accuracy.Appraisers.Count;


                        // The unknown-standard result goes in the third argument and the fourth
                        // stays null; the known-signal branch below swaps them.
                        string html = AttributeReportHelper.createAttributeAgreementAnalysisKnownResultTable(null, appraiserNumber, result.Contents, null);

                        // One new id ties both report files and the registered result together.
                        var id = ProjectManager.GetNewId();
                        var functionType = EngineFunctionType.ATTRIBUTE;
                        var resultHtml = html;

                        var fileName = ProjectManager.GetReportFileName(functionType, id, HTMLManager.REPORT_FILENAME_ATTRIBUTE_RESULT);
                        File.WriteAllText(fileName, resultHtml);

                        string resultHtmlFileName = string.Empty;
                        // Builds the second report and returns, through the out parameter, the
                        // file name it is saved under.
                        string resultHtmlString = createAttributeAgreementAnalysisResultHTML(MsaWizardType.AttributeStandardKnownVariableStandardUnknown, out resultHtmlFileName, result.Contents, null);

                        var resultHtmlFilePath = ProjectManager.GetReportFileName(functionType, id, resultHtmlFileName);
                        File.WriteAllText(resultHtmlFilePath, resultHtmlString);

                        // Lists the table report first and the second report after it.
                        var engineResult = new EngineResult()
                        {
                            Id = id,                    // 새로운 아이디 부여
                            EngineFunctionType = functionType,
                            ReportFilePaths = new List<string>() { fileName, resultHtmlFilePath },        // 리포트 파일 이름
                            Title = "MSA 마법사 계수형 측정시스템 분석",
                        };

                        // Hands the result with both report paths to the main window.
                        mainWindow.EngineResultAdd(engineResult, null);
                        break;
                    case MsaWizardType.AttributeStandardKnownVariableStandardKnown:

                        // Uses the same collected lists as above, plus the variable reference
                        // values and the tolerance text.
                        var input2 = new AttributeRNRKnownSignalInput()
                        {
                            Appraisers = operatorList,
                            Samples = samples,
                            Attributes = getAttributes,
                            KnownStandard = getAccAttributes,
                            KnownStandard2 = knownStandard,
                            SuccessValue = successValueList2,
                            Tolerance = options["tolerance"]
                        };

                        var result2 = mainWindow.WebClient.AttributeRNRKnownSignalAsync(input2).Result;

                        if (result2.Code != Constant.QI_SUCCESS)
                        {
                            log.Error(result2.Message);
                            MsaManager.msaWindow.showMessageAsync("알림", result2.Message);
                            return;
                        }

                        int appraiserNumber2 = result2.Contents.Accuracy.Appraisers.Count;

                        // Contents are passed in the fourth argument, with the third left null.
                        string html2 = AttributeReportHelper.createAttributeAgreementAnalysisKnownResultTable(null, appraiserNumber2, null, result2.Contents);

                        var id2 = ProjectManager.GetNewId();
                        var functionType2 = EngineFunctionType.ATTRIBUTE;
                        var resultHtml2 = html2;

                        var fileName2 = ProjectManager.GetReportFileName(functionType2, id2, HTMLManager.REPORT_FILENAME_ATTRIBUTE_RESULT);
                        File.WriteAllText(fileName2, resultHtml2);

                        string resultHtmlFileName2 = string.Empty;
                        string resultHtmlString2 = createAttributeAgreementAnalysisResultHTML(MsaWizardType.AttributeStandardKnownVariableStandardKnown, out resultHtmlFileName2, null, result2.Contents);

                        var resultHtmlFilePath2 = ProjectManager.GetReportFileName(functionType2, id2, resultHtmlFileName2);
                        File.WriteAllText(resultHtmlFilePath2, resultHtmlString2);

                        var engineResult2 = new EngineResult()
                        {
                            Id = id2,                    // 새로운 아이디 부여
                            EngineFunctionType = functionType2,
                            ReportFilePaths = new List<string>() { fileName2, resultHtmlFilePath2 },        // 리포트 파일 이름
                            Title = "MSA 마법사 계수형 측정시스템 분석",
                        };

                        mainWindow.EngineResultAdd(engineResult2, null);
                        break;
                }
            }
            catch (QdaEngineException ex)
            {
                // Only QdaEngineException is handled here. The message shown is generic and the
                // wizard stays open.
                log.Error(ex);
                MsaManager.msaWindow.showMessageAsync("알림", "보고서가 정상적으로 생성되지 않았습니다.");
                return;
            }

            // Every early return above skips this close.
            MsaManager.msaWindow.Close();
        }
    }
}
