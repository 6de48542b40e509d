/*
 * Provides a dialog that sets up a control chart of one of several types from the current
 * worksheet's columns. The constructor picks the chart's settings and captions in initValues,
 * restores saved input mode and subgroup size in optionValueInit, and hides the inputs the chosen
 * chart type does not use. Worksheet reading is deferred to the dispatcher: readItemListBox fills
 * the column list and its backing tuple list, then readPanelData rebuilds the chosen-column panel
 * from the saved pipe-separated text. configElement is shared state, so initValues must run before
 * anything that reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text.RegularExpressions;

using unvell.ReoGrid;


namespace QI4A
{
    public partial class ControlChartWindow : Window
    {

        /// <summary>
        /// Chart kind passed to the constructor; it decides which settings branch, captions and
        /// visible inputs the dialog uses.
        /// </summary>
        public ControlChartType type { get; private set; }

        /// <summary>
        /// Window-level settings for the chosen chart (input mode index, subgroup size, saved
        /// column text), read late-bound through dynamic, so a missing member fails only at run
        /// time.
        /// </summary>
        public dynamic configElement { get; set; }
        public dynamic configOptionsElement { get; set; }

        /// <summary>
        /// Resolved when the field is initialised, before the constructor body runs; Single throws
        /// unless exactly one MainWindow is open.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// One entry per worksheet column that has valid cells: Item1 is the column index, Item2
        /// the header label, Item3 the first-row text. Kept sorted by column index.
        /// </summary>
        public List<Tuple<int, string, string>> listItemContainer { get; private set; } = new List<Tuple<int, string, string>>();

        private string targetControl = String.Empty;

        /// <summary>
        /// Holds the subgroup size box's starting border and background so its look can be put back
        /// after it has been changed.
        /// </summary>
        private OrigTextBoxInfo origTextBoxInfo = new OrigTextBoxInfo();
        private Queue<TextBox> targetTextBox = new Queue<TextBox>();

        /// <summary>
        /// Stays None until initValues picks a key for the chart type.
        /// </summary>
        public HelpDocumentKeyType HelpDocumentKeyType { get; set; } = HelpDocumentKeyType.None;

        public ControlChartWindow(ControlChartType _type)
        {
            InitializeComponent();

            // Owner is set first so the dialog belongs to the main window before any later step
            // can show it.
            this.Owner = this.mainWindow;
            this.type = _type;

            subGroupCommentTextBlock.Visibility = Visibility.Hidden;
            alertTextBlock.Visibility = Visibility.Hidden;

            InitLangugeResource();

            // initValues must run before optionValueInit, because it assigns the configElement
            // that optionValueInit reads.
            initValues();
            if (optionValueInit() == false)
            {
                log.Debug("초기값을 입력하지 못했습니다.");
            }

            observationColumnRowComboBox_SelectionChangedEvent(); ;

            // XbarR and XbarS match no case here and keep every input visible; Xrm and C also hide
            // the subgroup panel.
            switch (this.type)
            {
                case ControlChartType.Xrm:
                case ControlChartType.C:
                    observationColumnRowComboBox.Visibility = Visibility.Hidden;
                    subgroupStackPanel.Visibility = Visibility.Hidden;
                    break;
                case ControlChartType.NP:
                    observationColumnRowComboBox.Visibility = Visibility.Hidden;
                    break;
                case ControlChartType.LaneyP:
                case ControlChartType.P:
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                    observationColumnRowComboBox.Visibility = Visibility.Hidden;
                    var toolCtrl = new ToolTip();
                    toolCtrl.Content = ResourceManager.resources.GetString("textBlockEnterANumberOrColumn");
                    subgroupSizeTextBox.ToolTip = toolCtrl;
                    break;
            }

            // Loaded priority defers worksheet reading until the window has been laid out, so the
            // list box and wrap panel exist when they are filled.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                // A count of zero means no column had valid cells, so the alert is shown and
                // column selection is turned off.
                if (readItemListBox() == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    selectButton.IsEnabled = false;
                }
                readPanelData();
            }));
        }

        private void InitLangugeResource()
        {
            variablesTextBlock.Text = ResourceManager.resources.GetString("textBlockVariables");
            textBlock.Text = ResourceManager.resources.GetString("textBlockSubgroupSizes");
            subGroupCommentTextBlock.Text = ResourceManager.resources.GetString("textBlockEnterANumberOfIDColumn");
            selectButton.Content = ResourceManager.resources.GetString("buttonSelect");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");

            allObservationsComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemAllObservations");
            observationsForComboBoxItem.Content = ResourceManager.resources.GetString("comboBoxItemObservationsFor");
        }

        /// <summary>
        /// Each case points configElement and configOptionsElement at that chart's settings branch
        /// and sets the title, the options button caption and the help key. An unknown type is only
        /// logged, which leaves configElement unset.
        /// </summary>
        private void initValues()
        {
            switch (this.type)
            {
                case ControlChartType.XbarR:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.XbarR.XbarRWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.XbarR.XbarROptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuXbarR");
                    xbarROptionsButton.Content = "Xbar-R " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.XbarR;
                    break;
                case ControlChartType.XbarS:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.XbarS.XbarSWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.XbarS.XbarSOptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuXbarS");
                    xbarROptionsButton.Content = "Xbar-S " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.XbarS;
                    break;
                case ControlChartType.Xrm:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.Xrm.XrmWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.Xrm.XrmOptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuXRm");
                    xbarROptionsButton.Content = "X-Rm " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.XrmS;
                    break;
                case ControlChartType.NP:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.Np.NpWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.Np.NpOptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuNP");
                    xbarROptionsButton.Content = "NP Chart " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.NP;
                    break;
                case ControlChartType.C:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.C.CWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.C.COptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuC");
                    xbarROptionsButton.Content = "C Chart " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.C;
                    break;
                case ControlChartType.P:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.P.PWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.P.POptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuControlChartP");
                    xbarROptionsButton.Content = "P Chart " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.P;
                    break;
                case ControlChartType.LaneyP:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.LaneyP.LaneyPWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.LaneyP.LaneyPOptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuLaneyP");
                    xbarROptionsButton.Content = "Laney P' Chart " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.LaneyP;
                    break;
                case ControlChartType.U:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.U.UWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.U.UOptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuU");
                    xbarROptionsButton.Content = "U Chart " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.U;
                    break;
                case ControlChartType.LaneyU:
                    this.configElement = ProjectManager.Config.Qda.ControlChart.LaneyU.LaneyUWindow;
                    this.configOptionsElement = ProjectManager.Config.Qda.ControlChart.LaneyU.LaneyUOptions;
                    titleTextBlock.Text = ResourceManager.resources.GetString("menuLaneyU");
                    xbarROptionsButton.Content = "Laney U' Chart " + ResourceManager.resources.GetString("buttonOptions");
                    this.HelpDocumentKeyType = HelpDocumentKeyType.LaneyU;
                    break;
                default:
                    log.Fatal("switch case invalid");
                    break;
            }

            // 텍스트 박스
            this.origTextBoxInfo.borderBrush = subgroupSizeTextBox.BorderBrush;
            this.origTextBoxInfo.backgroundBrush = subgroupSizeTextBox.Background;
            this.origTextBoxInfo.thickness = subgroupSizeTextBox.BorderThickness;

            // Alt 키 동작을 위한 기능
            targetControl = "listItemWrapPanel";
        }

        private bool optionValueInit()
        {
            try
            {
                // The saved index picks the input mode: 0 lets the list box select one column, 1
                // lets it select several. Any other value leaves the selection mode as it was and
                // is only logged.
                this.observationColumnRowComboBox.SelectedIndex = Convert.ToInt32(this.configElement.InputTypeIndex.Value);

                switch (this.observationColumnRowComboBox.SelectedIndex)
                {
                    case -1:
                        log.Debug(this.observationColumnRowComboBox.ToString() + ": 선택된 아이템이 없습니다.");
                        break;
                    case 0:
                        this.itemListBox.SelectionMode = SelectionMode.Single;
                        break;
                    case 1:
                        this.itemListBox.SelectionMode = SelectionMode.Extended;
                        break;
                    default:
                        log.Error(this.observationColumnRowComboBox.ToString() + ": 유효하지 않은 인덱스입니다.");
                        break;
                }

                // Assigning a dynamic value to Text binds at run time, so a value that is not a
                // string throws here and is caught below.
                this.subgroupSizeTextBox.Text = this.configElement.SubGroupSize.Value;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing settings member or a value that cannot be
                // converted, ends with false; the constructor then only logs it and carries on.
                log.Error(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the chosen-column panel from the saved text, one bordered block per
        /// pipe-separated piece, so "A|C" gives two blocks.
        /// </summary>
        private void readPanelData()
        {
            var columnDatas = this.configElement.ColumnDatas.Value;

            // An empty saved string adds nothing. A trailing pipe is not trimmed, so "A|" also
            // adds a block for an empty piece.
            if (columnDatas == string.Empty)
            { return; }

            var splitColumnData = columnDatas.Split('|');

            foreach (var strItem in splitColumnData)
            {
                this.listItemWrapPanel.Children.Add(makeBorderTextBlock(strItem));
            }
        }

        /// <summary>
        /// Collects the distinct columns of the current sheet's valid cells, sorts them, adds one
        /// list box entry per column and returns how many columns it found.
        /// </summary>
        private int readItemListBox()
        {
            // Only the backing list is cleared here; itemListBox.Items is not, so calling this
            // again would add entries after the old ones.
            this.listItemContainer.Clear();
            Worksheet workSheet = SheetManager.getCurSheet();
            // With no valid cells the OK button is disabled and 0 is returned before the list box
            // is touched.
            if (SheetManager.setCurrentAllValidContents(workSheet) == false)
            {
                log.Debug("현재 시트에 유효한 셀이 없습니다.");
                okButton.IsEnabled = false;
                return 0;
            }

            foreach (var cell in SheetManager.sheetAllValidCells)
            {
                int curColumnIndex = cell.Column;

                // Linear scan of the columns found so far; a cell whose column is already listed
                // adds nothing, so each column appears once.
                bool isEqual = false;
                foreach (var listItem in this.listItemContainer)
                {
                    if (listItem.Item1 == curColumnIndex)
                    {
                        isEqual = true;
                    }
                }
                if (isEqual == false)
                {
                    string strColumnHeaderEntity = workSheet.ColumnHeaders[curColumnIndex].Text;
                    // With no header text, the label comes from the cell address: the lazy first
                    // group keeps what comes before the first digits, so "B12" gives "B".
                    if (strColumnHeaderEntity == null)
                    {
                        strColumnHeaderEntity = Regex.Match(cell.Address, "(.*?)([0-9]+)").Groups[1].ToString();
                    }

                    string strCell = String.Empty;
                    try
                    {
                        // 첫번째 로우의 스트링 추출
                        if (workSheet.Cells[0, curColumnIndex].Data != null)
                        {
                            strCell = workSheet.Cells[0, curColumnIndex].Data.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                    // Item3 stays empty when the first-row cell has no data or reading it throws.
                    var newListItem = new Tuple<int, string, string>(curColumnIndex, strColumnHeaderEntity, strCell);
                    listItemContainer.Add(newListItem);
                }
            }

            // Sorting makes list box positions match column order, so position i in itemListBox
            // describes listItemContainer[i]. OrderBy builds a new list, which replaces the old
            // one.
            this.listItemContainer = listItemContainer.OrderBy(x => x.Item1).ToList();
            foreach (var item in listItemContainer)
            {
                ListBoxItem listBoxItem = new ListBoxItem();
                // The label is padded to six characters before the first-row text, so column "B"
                // with "Weight" shows as "B     Weight".
                listBoxItem.Content = (item.Item2.PadRight(6) + item.Item3.ToString());
                itemListBox.Items.Add(listBoxItem);
            }
            return listItemContainer.Count;
        }

        /// <summary>
        /// Shows the alert with the given message, or hides it and empties its text.
        /// </summary>
        private void alertTextBlockState(bool isVisible, string message = "")
        {
            if (isVisible == true)
            {
                alertTextBlock.Visibility = Visibility.Visible;
                alertTextBlock.Text = message;
            }
            else
            {
                alertTextBlock.Visibility = Visibility.Hidden;
                alertTextBlock.Text = string.Empty;
                // Only the hide branch resets the subgroup size box, so hiding the alert also
                // clears the box's error look, while showing an alert leaves the box as it is.
                resetSubgroupTextBox();
            }
        }
    }
}
