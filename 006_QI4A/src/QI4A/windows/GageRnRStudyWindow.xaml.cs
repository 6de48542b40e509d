/*
 * Holds the construction, field setup and input checks of the gage R&R study window. The
 * constructor picks one of three option objects from ProjectManager.Config by study type. It fills
 * the text boxes from the shared common settings and that option object, and after layout lists
 * the worksheet columns in itemListBox. A column picked there goes into the stacked text box that
 * last had focus or, in multi-column mode, becomes a removable chip in multiListItemWrapPanel. The
 * validation methods reset each box to the border captured at construction before marking
 * failures. The helper methods build parallel sample, operator and value lists of equal length.
 */
using CommonQILibrary;
using CommonQILibrary.Models;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using unvell.ReoGrid;

namespace QI4A
{
    /// <summary>
    /// GageRnRStudyWindow.xaml에 대한 상호 작용 논리 (생성자, 필드, 입력 검사)
    /// </summary>
    public partial class GageRnRStudyWindow : Window
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Single throws unless exactly one MainWindow is open when this window is created.
        /// </summary>
        private readonly MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        public GageStudyType type { get; private set; }
        public GageRnRStudyOption configOptionsElement { get; set; }
        /// <summary>
        /// Taken from partnumbersTextBox before any validation runs; every checked box is reset to
        /// this look.
        /// </summary>
        public Brush inpuTextBoxOrigBorderBrush { get; private set; }
        public Thickness inpuTextBoxOrigBorderThickness { get; private set; }

        /// <summary>
        /// Worksheet columns read after load; used both to turn the selected list item into its
        /// text and to check typed column names.
        /// </summary>
        private List<SheetManager.ColumnItemForList> listItemContainer = new List<SheetManager.ColumnItemForList>();
        private IList<IList<OperatorInfo>> inputs = new List<IList<OperatorInfo>>();
        private UserInputColumn userInputColumn;
        private int numberOfOperators;
        private int numberOfTrials;
        /// <summary>
        /// Starts at partnumbersTextBox so a column picked before any box got focus still has a
        /// target.
        /// </summary>
        private TextBox lastFocusedTextBox;

        public GageRnRStudyWindow(GageStudyType gageStudyType)
        {
            InitializeComponent();

            type = gageStudyType;
            // Only the default branch, which covers every type other than the two named, keeps
            // removeInteractionTextBox enabled; checkTextBoxValidation checks that box only while
            // it is enabled.
            switch (type)
            {
                case GageStudyType.nonDestructiveXbarAndR:
                    configOptionsElement = ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyXbarAndROption;
                    titleTextBlock.Text = "측정시스템 재현성 및 반복성 (비파괴 평균 범위법)";
                    removeInteractionTextBox.IsEnabled = false;
                    break;
                case GageStudyType.destructiveANOVA:
                    configOptionsElement = ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyNestedAnovaOption;
                    titleTextBlock.Text = "측정시스템 재현성 및 반복성 (파괴 분산분석)";
                    removeInteractionTextBox.IsEnabled = false;
                    break;
                default:
                    configOptionsElement = ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyAnovaOption;
                    titleTextBlock.Text = "측정시스템 재현성 및 반복성 (비파괴 분산분석)";
                    break;
            }

            var common = ProjectManager.Config.Qda.GageStudy.GageRnRStudy.GageRnRStudyCommon;
            partnumbersTextBox.Text = common.PartNumbers.Value;
            operatorsTextBox.Text = common.Operators.Value;
            measurementDataTextBox.Text = common.MeasurementData.Value;
            studyVariationTextBox.Text = configOptionsElement.StudyVariation.Value;
            removeInteractionTextBox.Text = configOptionsElement.RemoveInteraction.Value;
            toleranceTextBox.Text = configOptionsElement.Tolerance.Value;

            inpuTextBoxOrigBorderBrush = partnumbersTextBox.BorderBrush;
            inpuTextBoxOrigBorderThickness = partnumbersTextBox.BorderThickness;
            lastFocusedTextBox = partnumbersTextBox;

            // Runs at Loaded priority, after the window's load work, rather than inside the
            // constructor. readColumnItemForLists refills listItemContainer through ref and
            // returns the column count, and a count of 0 shows the alert and disables selection.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if (SheetManager.readColumnItemForLists(ref listItemContainer, itemListBox) == 0)
                {
                    alertTextBlockState(true, "읽어들일 시트 데이터가 없습니다.");
                    selectButton.IsEnabled = false;
                }
            }));
        }

        private void alertTextBlockState(bool isVisible, string message = "")
        {
            // Hidden, not Collapsed, so showing or clearing the alert does not shift the layout.
            alertTextBlock.Visibility = isVisible ? Visibility.Visible : Visibility.Hidden;
            alertTextBlock.Text = isVisible ? message : string.Empty;
        }

        private void SetTextBoxTrim()
        {
            // Trims every TextBox found under the window, not only the input boxes.
            foreach (TextBox textBox in MainWindow.FindVisualChildren<TextBox>(this))
            {
                textBox.Text = textBox.Text.Trim();
            }
        }

        private bool checkTextBoxValidation()
        {
            bool result = true;
            // Study variation must always be a number, the interaction threshold only while its
            // box is enabled, and tolerance only when not blank: a tolerance of "" or "0.5"
            // passes, while "abc" fails.
            var textBoxes = new List<TextBox> { studyVariationTextBox };
            if (removeInteractionTextBox.IsEnabled) textBoxes.Add(removeInteractionTextBox);
            foreach (TextBox textBox in textBoxes)
            {
                // Every box is reset before its check and the loop does not stop at the first
                // failure, so all bad boxes are marked at once and corrected ones lose their mark.
                TextboxTool.resetTextBox(textBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
                if (!TextboxTool.isDoubleText(textBox.Text.Trim())) { TextboxTool.setErrorTextBox(textBox); result = false; }
            }
            TextboxTool.resetTextBox(toleranceTextBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
            if (toleranceTextBox.Text.Trim().Length > 0 && !TextboxTool.isDoubleText(toleranceTextBox.Text.Trim()))
            {
                TextboxTool.setErrorTextBox(toleranceTextBox);
                result = false;
            }
            // Column names are checked against listItemContainer only in stacked mode; chips in
            // multi-column mode are created from the list's own texts by addColumn.
            if (partnumbersRadioButton.IsChecked == true)
            {
                foreach (TextBox textBox in new[] { partnumbersTextBox, operatorsTextBox, measurementDataTextBox })
                {
                    TextboxTool.resetTextBox(textBox, inpuTextBoxOrigBorderBrush, inpuTextBoxOrigBorderThickness);
                    if (!TextboxTool.isColumnItem(listItemContainer, textBox.Text.Trim())) { TextboxTool.setErrorTextBox(textBox); result = false; }
                }
            }
            return result;
        }

        private bool checkValidation(List<string> samples, List<string> operators, List<string> values)
        {
            // All three lists must be non-empty and of equal length, e.g. 30 samples, 30 operators
            // and 30 values; only the values are checked for being numbers.
            return values.Count > 0 && samples.Count == values.Count && operators.Count == values.Count
                && SheetManager.checkDoubleValidation(values);
        }

        private List<int> getColumnIndexList(WrapPanel panel)
        {
            return PanelTool.getColumnIndexList(panel, listItemContainer);
        }

        // 열의 측정값(첫 행 제외)과 그 행 순서(부품 번호)를 모은다.
        private void getColValidDataStringAndSamplesString(int column, ref List<string> values, ref List<string> samples)
        {
            int number = 0;
            // Row 0 is skipped as the header, and empty cells are skipped without using up a
            // number. So samples counts 1, 2, 3 over the non-empty cells, in the order
            // sheetAllValidCells gives them, and values and samples stay the same length.
            foreach (Cell cell in SheetManager.sheetAllValidCells)
            {
                if (cell.Row > 0 && cell.Column == column && cell.Data.ToString() != "")
                {
                    number++;
                    values.Add(cell.Data.ToString());
                    samples.Add(Convert.ToString(number));
                }
            }
        }

        // 측정자별로 이어진 측정값에 측정자 번호(1, 2, ...)를 붙인다.
        private void getOperatorsString(int count, int operatorCount, ref List<string> operators)
        {
            for (int i = 0; i < count; i++)
            {
                // Integer division splits count values into consecutive blocks per operator. Count
                // 30 with 3 operators gives 1 for i 0 to 9, 2 for 10 to 19 and 3 for 20 to 29;
                // count 10 with 3 operators gives blocks of 4, 3 and 3.
                operators.Add(Convert.ToString(i * operatorCount / count + 1));
            }
        }

        private string getANOVAConclusionString(dynamic gageRnRResults)
        {
            double p;
            // The P value is read through dynamic and cast to string; text that does not parse as
            // a number leaves the conclusion empty.
            if (!double.TryParse((string)gageRnRResults.TableWithInteraction.SamplesCrossOperators.P, out p))
            {
                return string.Empty;
            }
            // A P at or above the configured threshold reports that the interaction term was
            // removed, and a lower one that the interaction is significant. With threshold 0.25, P
            // 0.31 gives the first text and 0.01 the second.
            double removeInteraction = Convert.ToDouble(configOptionsElement.RemoveInteraction.Value);
            return string.Format("<br>부품*측정자 교호작용의 유의확률(P)은 {0}으로 {1}.", p,
                p >= removeInteraction ? "교호작용 항을 제거하였음" : "교호작용이 유의함");
        }

        private void addColumn()
        {
            string text = SheetManager.getSelectedColumnText(itemListBox, listItemContainer);
            if (text == null)
            {
                alertTextBlockState(true, "컬럼이 선택되지 않았습니다.");
                return;
            }

            // In stacked mode the picked column replaces the text of whichever of the three boxes
            // last had focus.
            if (partnumbersRadioButton.IsChecked == true)
            {
                lastFocusedTextBox.Text = text;
            }
            else
            {
                foreach (Border border in MainWindow.FindVisualChildren<Border>(multiListItemWrapPanel))
                {
                    // A column already shown as a chip is ignored, and the early return also skips
                    // clearing the alert.
                    if ((border.Child as TextBlock)?.Text == text) return;
                }
                var borderWithText = new Border
                {
                    Child = new TextBlock { Text = text, Padding = new Thickness(5, 2, 5, 2) },
                    Background = Brushes.Silver,
                    Margin = new Thickness(2),
                    CornerRadius = new CornerRadius(3),
                };
                // Clicking a chip removes it, which is the only way in this class to take a column
                // back out.
                borderWithText.MouseLeftButtonDown += (s, e) => multiListItemWrapPanel.Children.Remove(borderWithText);
                multiListItemWrapPanel.Children.Add(borderWithText);
            }
            alertTextBlockState(false);
        }

        private void selectButton_Click(object sender, RoutedEventArgs e)
        {
            addColumn();
        }

        private void itemListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            addColumn();
        }

        private void columnTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            lastFocusedTextBox = sender as TextBox;
        }

        private void inputTypeRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can be raised while InitializeComponent is still applying the XAML, before
            // both grids are assigned, hence the null check.
            if (stackedGrid == null || multiColumnGrid == null) return;
            stackedGrid.IsEnabled = partnumbersRadioButton.IsChecked == true;
            multiColumnGrid.IsEnabled = multiColumnRadioButton.IsChecked == true;
        }

        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            new GageRnRStudyOptionWindow(this).ShowDialog();
            studyVariationTextBox.Text = configOptionsElement.StudyVariation.Value; // 확인할 때 이 칸의 값을 옵션에 쓰므로 옵션 창의 값을 받는다
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // DragMove is called only for the left button because it throws when that button
                // is not pressed.
                DragMove();
            }
        }
    }
}
