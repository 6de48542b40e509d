/*
 * Runs a gage-bias (accuracy) study on one column of the current ReoGrid sheet and turns the
 * engine's answer into an HTML report. The constructor fills the three numeric boxes from
 * ProjectManager.Config.Qda.GageBias, then lists, after loading, every column that has valid
 * cells. Double-click or Select puts the chosen column into singleListItemWrapPanel as a single
 * removable tag, and Options edits confidence level and mode on the same config element. OK
 * validates the form, gathers the tagged column's values, saves the boxes to the config and calls
 * the engine synchronously. It then writes a report file, registers it with MainWindow and closes;
 * closing by any route also saves tolerance and standard value.
 */
using NLog;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using unvell.ReoGrid;

namespace QI4A
{
    public partial class GageBiasWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Field initializers run before the constructor, and Single throws unless exactly one
        /// MainWindow is open when this window is created.
        /// </summary>
        private readonly MainWindow mainWindow =
            Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Shared with GageBiasOptionsWindow, which reads this property from its owner; OK and
        /// Window_Closing write the text boxes back into it.
        /// </summary>
        public CommonQILibrary.Models.GageBias configOptionsElement { get; set; } = ProjectManager.Config.Qda.GageBias;
        /// <summary>
        /// One entry per listed column, kept in the same order as itemListBox, so a list-box
        /// SelectedIndex also indexes this list.
        /// </summary>
        public List<SheetManager.ColumnItemForList> listItemContainer { get; private set; } =
            new List<SheetManager.ColumnItemForList>();

        public GageBiasWindow()
        {
            InitializeComponent();
            InitLangugeResource();

            // If reading the stored values throws, the alert is shown and the column list is never
            // loaded, leaving the list box empty.
            if (!this.optionValueInit())
            {
                this.alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            // Deferred through the dispatcher at Loaded priority, so the list is filled once the
            // window has loaded rather than during construction; an empty result disables Select.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if (this.inputColumnreadItemListBox() == 0)
                {
                    this.alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    this.selectButton.IsEnabled = false;
                }
            }));
        }

        private void InitLangugeResource()
        {
            titleTextBlock.Text = ResourceManager.resources.GetString("menuAccuracyBias");
            measurementDataTextBlock.Text = ResourceManager.resources.GetString("textBlockMeasurementData");
            knownStandardDeviationTextBlock.Text = ResourceManager.resources.GetString("textBlockKnownStandardDeviation");
            toleranceTextBlock.Text = ResourceManager.resources.GetString("textBlockTolerance");
            standardValueTextBlock.Text = ResourceManager.resources.GetString("textBlockStandardValue");
            optionalTextBlock.Text = ResourceManager.resources.GetString("textBlockOptional");
            optionalTextBlock2.Text = ResourceManager.resources.GetString("textBlockOptional");

            optionsButton.Content = ResourceManager.resources.GetString("buttonOptions");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private bool optionValueInit()
        {
            try
            {
                knownStandardDeviationTextBox.Text = configOptionsElement.KnownStandardDeviation.Value;
                toleranceTextBox.Text = configOptionsElement.Tolerance.Value;
                standardValueTextBox.Text = configOptionsElement.StandardValue.Value;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the column list from the current sheet and returns how many columns it holds. A
        /// return of 0 means no valid cells or a failed lookup.
        /// </summary>
        private int inputColumnreadItemListBox()
        {
            listItemContainer.Clear();
            itemListBox.Items.Clear();

            Worksheet sheet = SheetManager.getCurSheet();
            // With no valid cells OK is disabled as well. The loop below reads
            // SheetManager.sheetAllValidCells after this call.
            if (!SheetManager.setCurrentAllValidContents(sheet))
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                okButton.IsEnabled = false;

                return 0;
            }

            foreach (Cell cell in SheetManager.sheetAllValidCells)
            {
                int idx = cell.Column;

                bool flag = false;
                // Linear scan over the entries added so far, so each column is added once however
                // many valid cells it has.
                foreach (SheetManager.ColumnItemForList itemEntry in listItemContainer)
                {
                    if (itemEntry.index.Equals(idx))
                    {
                        flag = true;
                    }
                }
                if (flag == false)
                {
                    string cellData = string.Empty;
                    try
                    {
                        // Row 0 is used as the column's header text; an empty cell leaves the
                        // header as an empty string.
                        if (sheet.Cells[0, idx].Data != null)
                        {
                            cellData = sheet.Cells[0, idx].Data.ToString();
                        }
                        // Single throws when sheetColumns has no entry, or more than one entry,
                        // for this index; the catch logs it and returns 0 before anything is added
                        // to the list box.
                        SheetManager.ColumnItemForList newItem = new SheetManager.ColumnItemForList(idx,
                            SheetManager.sheetColumns.Where(z => z.Item1 == idx).Single().Item2, cellData);

                        this.listItemContainer.Add(newItem);
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        return 0;
                    }
                }
            }

            // Sorted by column index so list-box positions match list positions; valid cells in
            // columns 3, 1, 3 give entries for 1 then 3.
            this.listItemContainer = this.listItemContainer.OrderBy(x => x.index).ToList();
            foreach (SheetManager.ColumnItemForList columnData in this.listItemContainer)
            {
                ListBoxItem item = new ListBoxItem();
                // PadRight(6) aligns headers for short names: "B" with header "Weight" shows as "B
                // Weight", while names of six or more characters get no padding.
                item.Content = columnData.columnName.PadRight(6) + columnData.columnData.ToString();
                this.itemListBox.Items.Add(item);
            }

            return this.listItemContainer.Count;
        }

        private void alertTextBlockState(bool isVisible, string message = "")
        {
            if (isVisible)
            {
                this.alertTextBlock.Visibility = Visibility.Visible;
                this.alertTextBlock.Text = message;
            }
            else
            {
                this.alertTextBlock.Visibility = Visibility.Hidden;
                this.alertTextBlock.Text = string.Empty;
            }
        }

        private void addColumnFromListBox()
        {
            // SelectedIndex is -1 when nothing is selected in the list box.
            if (this.itemListBox.SelectedIndex == -1)
            {
                this.alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            var selItem = this.listItemContainer[this.itemListBox.SelectedIndex];
            var panel = this.singleListItemWrapPanel;
            // If a tag already shows the selected column's name or header, the method returns and
            // leaves the panel and the alert as they are.
            var borderRect = MainWindow.FindVisualChildren<Border>(panel);
            foreach (Border borderWithText in borderRect)
            {
                TextBlock textBlock = borderWithText.Child as TextBlock;
                if (textBlock == null)
                {
                    continue;
                }

                if (textBlock.Text.Equals(selItem.columnName) ||
                    textBlock.Text.Equals(selItem.columnData))
                {
                    return;
                }
            }

            // Clearing first keeps at most one tag in the panel, so choosing another column
            // replaces the current one.
            panel.Children.Clear();
            if(selItem.columnData != string.Empty)
            {
                // The tag shows the header when there is one and the column name otherwise;
                // okButton_Click maps the panel back to column indexes through listItemContainer.
                panel.Children.Add(this.makeBorderTextBlock(selItem.columnData));
            }
            else
            {
                panel.Children.Add(this.makeBorderTextBlock(selItem.columnName));
            }
            this.alertTextBlockState(false, "");
        }

        private Border makeBorderTextBlock(string text)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.Foreground = Brushes.Black;
            textBlock.Padding = new Thickness(5, 2, 5, 2);
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            Border borderWithText = new Border()
            {
                Child = textBlock,
                Background = Brushes.Silver,
                Margin = new Thickness(2),
                CornerRadius = new CornerRadius(3),
            };
            // Each tag removes itself when clicked, through border_MouseLeftButtonDown.
            borderWithText.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(border_MouseLeftButtonDown);

            return borderWithText;
        }

        private void itemListBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!(sender is ListBox listbox))
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            this.addColumnFromListBox();
        }

        private void border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Border border = sender as Border;
            if (border == null)
            {
                return;
            }

            TextBlock textBlock = border.Child as TextBlock;
            if (textBlock == null)
            {
                return;
            }

            WrapPanel panel = border.Parent as WrapPanel;
            if (panel == null)
            {
                return;
            }

            // Finds the first child whose text equals the clicked tag's text; every child is cast
            // to Border by the foreach.
            foreach (Border child in panel.Children)
            {
                TextBlock innerTextBlock = child.Child as TextBlock;
                if (innerTextBlock == null)
                {
                    return;
                }

                if (innerTextBlock.Text.Equals(textBlock.Text))
                {
                    // Returning right after Remove matters, because continuing the foreach over a
                    // collection that has just changed would throw.
                    panel.Children.Remove(child);
                    return;
                }
            }
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // 옵션 버튼 창을 띄고.
            GageBiasOptionsWindow gageBiasOptionsWindow = new GageBiasOptionsWindow(this);
            // ShowDialog blocks until the options dialog closes, and its OK writes confidence
            // level and mode into configOptionsElement, which okButton_Click reads.
            gageBiasOptionsWindow.ShowDialog();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> listBoxColumnDatas = new List<string>();

            // An empty column list fails silently; an empty standard value shows the alert. On
            // failure the window stays open.
            if (!this.checkValidation())
            {
                return;
            }
            // Valid contents are re-read from the current sheet before the tagged columns' values
            // are fetched.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());
            List<int> listBoxColumnIndex = PanelTool.getColumnIndexList(this.singleListItemWrapPanel, this.listItemContainer);
            foreach (int index in listBoxColumnIndex)
            {
                // Each call appends to the same list through ref, so with several indexes the
                // values are concatenated in index order.
                SheetManager.getColValidDataString(index, ref listBoxColumnDatas);
            }

            // The boxes are saved into the config before the request is built, so the request and
            // the stored config hold the same values.
            this.configOptionsElement.KnownStandardDeviation.Value = knownStandardDeviationTextBox.Text;
            this.configOptionsElement.Tolerance.Value = toleranceTextBox.Text;
            this.configOptionsElement.StandardValue.Value = standardValueTextBox.Text;

            GageVariationBiasInput gageVariationBiasInput = new GageVariationBiasInput()
            {
                GageVariationMode = (int)QI_GAGEVARIATION_MODE.QI_GAGEVARIATION_BIAS,
                Measures = listBoxColumnDatas,
                KnownStandardDeviation = this.configOptionsElement.KnownStandardDeviation.Value,
                ConfidenceLevel = this.configOptionsElement.ConfidenceLevel.Value,
                Tolerance = this.configOptionsElement.Tolerance.Value,
                StandardValue = this.configOptionsElement.StandardValue.Value,
                StandardDeviationEstimateMode = Convert.ToInt32(this.configOptionsElement.EstimatingRepeatabilityMode.Value),
            };

            try
            {
                // Result blocks the UI thread until the engine call finishes.
                GageVariationBiasOutput ret = this.mainWindow.WebClient.GageVariationBiasAsync(gageVariationBiasInput).Result;

                if (ret.Code == Constant.QI_SUCCESS)
                {
                    // Headers and values are built in parallel; the tolerance-based pair is added
                    // to both lists only when BiasPercentageTolerance parses as a double. With an
                    // empty tolerance result, both lists hold five entries and stay aligned.
                    IList<string> biasHeaders = new List<string>(new string[]
                    {
                        "편의",
                        "편의 하한",
                        "편의 상한",
                    });
                    if (Double.TryParse(ret.Contents.BiasPercentageTolerance, out double _))
                    {
                        biasHeaders.Add("% 공차대비 편의");
                    }
                    biasHeaders.Add("% 공정대비 편의");
                    biasHeaders.Add("유의 확률(P)값");

                    IList<string> biasValues = new List<string>();
                    biasValues.Add(ret.Contents.Bias);
                    biasValues.Add(ret.Contents.BiasLowerLimit);
                    biasValues.Add(ret.Contents.BiasUpperLimit);
                    if (Double.TryParse(ret.Contents.BiasPercentageTolerance, out _))
                    {
                        biasValues.Add(ret.Contents.BiasPercentageTolerance + "%");
                    }
                    biasValues.Add(ret.Contents.BiasPercentageStudyVariation + "%");
                    biasValues.Add(ret.Contents.P);

                    // 결과 제목 추가
                    string title = "Accuracy (bias)";
                    string logmessage = $"{title}를 표시합니다.";
                    log.Debug(logmessage);
                    // The literal title is used only for this log and status text; the next
                    // statement replaces it with the first tagged column's letter plus a bias
                    // suffix, passing the zero-based index plus one.
                    ResponseManager.SetStateTextAsync(logmessage, StateTextType.NORMAL);

                    // 결과 타이틀
                    title = SheetManager.GetIntToExcelColumn(listBoxColumnIndex.First() + 1) + " 편의";

                    // 결과 부제목 추가
                    string subTitle = $"{ResourceManager.resources.GetString("textBlockConfidenceLevel")} {configOptionsElement.ConfidenceLevel.Value}";
                    // The subtitle is HTML, hence the &emsp; spacer. A mode that matches neither
                    // case leaves only the confidence-level part.
                    switch (Convert.ToInt32(configOptionsElement.EstimatingRepeatabilityMode.Value))
                    {
                        case (int)QI_STANDARDDEVIATION_ESTIMATE_MODE.QI_STANDARDDEVIATION_ESTIMATE_STDEV:
                            subTitle += $"&emsp; {ResourceManager.resources.GetString("textBlockEstimatingRepeatabilityMode")} "
                                      + $"{ResourceManager.resources.GetString("textBlockEstimateRepeatabilityStdev")}";
                            break;
                        case (int)QI_STANDARDDEVIATION_ESTIMATE_MODE.QI_STANDARDDEVIATION_ESTIMATE_RANGE:
                            subTitle += $"&emsp; {ResourceManager.resources.GetString("textBlockEstimatingRepeatabilityMode")} "
                                      + $"{ResourceManager.resources.GetString("textBlockEstimateRepeatabilityRange")}";
                            break;
                        default:
                            break;
                    }

                    // 결과 테이블
                    StringBuilder tableBuldier = HTMLManager.createUnincludeThTableHTML(
                        biasHeaders, biasValues, null, subTitle, null);

                    // conclusion 추가
                    string conclusion = getConclusion(ret.Contents);

                    // 결과페이지
                    string htmlForResult = HTMLManager.GetHtmlForResultTable();
                    // Regex.Replace substitutes every match, not only the first. The conclusion
                    // table therefore lands only where the next marker still appears after the
                    // results table has replaced the earlier ones.
                    string htmlContents = Regex.Replace(htmlForResult, "@{title}", title);
                    htmlContents = Regex.Replace(htmlContents, "<div id=\"next\"></div>", tableBuldier.ToString());
                    htmlContents = Regex.Replace(htmlContents, "<div id=\"next\"></div>",
                        HTMLManager.createResultsTableHTML(conclusion, 20));

                    // 결과 표시
                    int id = ProjectManager.GetNewId();
                    var engineFunctionType = EngineFunctionType.GageVariationBias;
                    string html = htmlContents;
                    // A fresh id from ProjectManager names the report file, and File.WriteAllText
                    // replaces any file already at that path.
                    string path = ProjectManager.GetReportFileName(engineFunctionType,
                        id, HTMLManager.REPORT_FILE_RESULT);
                    File.WriteAllText(path, html);

                    var result = new EngineResult
                    {
                        Id = id,
                        EngineFunctionType = engineFunctionType,
                        ReportFilePaths = new List<string> { path },
                        Title = title
                    };
                    // Registration hands the report path and title to the main window; the window
                    // closes only after this succeeds.
                    this.mainWindow.EngineResultAdd(result, null);
                }
                else
                {
                    // On an engine error code the message is shown in the alert, and the window
                    // stays open for another try.
                    log.Error(ret.Message);
                    this.alertTextBlockState(true, ret.Message);
                    return;
                }
            }
            catch (QdaEngineException qdaex)
            {
                // Engine exceptions are reported in a message box, and the window also stays open.
                log.Error(qdaex);
                ResponseManager.popUpErrorUserMessageBox(qdaex.Message);
                return;
            }

            log.Debug("결과 데이터를 정상적으로 정의하였습니다. 결과를 표시합니다.");
            this.Close();
        }

        /// <summary>
        /// Builds the conclusion sentence from the two percentages, classed as under 5 acceptable,
        /// under 10 conditional, otherwise unacceptable. For example, tolerance 7.2 and process 3.0
        /// give a conditional tolerance clause followed by an acceptable process clause.
        /// </summary>
        private string getConclusion(GageVariationBiasOutputContents gageVariationBiasOutputContents)
        {
            // Starting from null is fine for +=, since concatenation treats null as empty; if
            // neither value parses, null is returned.
            string conclusion = null;

            if (Double.TryParse(gageVariationBiasOutputContents.BiasPercentageTolerance, out double ratioTolerance))
            {
                conclusion += "공차대비 편의는 " + gageVariationBiasOutputContents.BiasPercentageTolerance + "%로 ";
                // The class comes from the parsed double, while the text repeats the engine's
                // original string.
                if (ratioTolerance < 5) conclusion += "적합하고 , ";
                else if (ratioTolerance < 10) conclusion += "조건부적합하여 개선할 필요가 있고 , ";
                else conclusion += "부적합하여 매우 개선할 필요가 있고 , ";
            }
            if (Double.TryParse(gageVariationBiasOutputContents.BiasPercentageStudyVariation, out double ratioProcess))
            {
                conclusion += "공정대비 편의는 " + gageVariationBiasOutputContents.BiasPercentageStudyVariation + "%로 ";
                if (ratioProcess < 5) conclusion += "적합하다. ";
                else if (ratioProcess < 10) conclusion += "조건부적합하여 개선할 필요가 있다.";
                else conclusion += "부적합하여 매우 개선할 필요가 있다.";
            }

            return conclusion;
        }

        private bool checkValidation()
        {
            // Fails without an alert when the sheet produced no columns.
            if (this.listItemContainer.Count == 0)
            {
                return false;
            }

            if (this.standardValueTextBox.Text == "")
            {
                this.alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return false;
            }

            return true;
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.itemListBox == null)
            {
                log.Error("리스트박스 객체를 취득 할 수 없습니다.");
                return;
            }
            this.addColumnFromListBox();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, including Cancel and X, so edits to these two boxes persist.
            // Known standard deviation is saved only by OK.
            this.configOptionsElement.Tolerance.Value = this.toleranceTextBox.Text;
            this.configOptionsElement.StandardValue.Value = this.standardValueTextBox.Text;
        }

        private void toleranceTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled input is discarded, so the box only receives text that
            // TextboxTool.isDoubleText accepts; the standard-value box uses the same rule.
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }

        private void standardValueTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !TextboxTool.isDoubleText(e.Text);
        }
    }
}
