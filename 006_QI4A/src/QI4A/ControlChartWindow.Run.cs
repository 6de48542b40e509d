/*
 * Runs the OK action of the control chart dialog. It first checks the subgroup text box with
 * checkSubgroupValidation, then collects the values of the selected sheet columns. From the chosen
 * orientation and chart type it works out a subgroup size and, for attribute charts, a list of
 * per-point sample sizes. For horizontal layout it interleaves the collected values before
 * checkValidation checks them. Only after every check passes does it save the column inputs, draw
 * the chart and close the window. The steps share the window's state: type, listItemContainer and
 * subgroupSizeTextBox.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using NLog;

using CommonLibrary.Utils;


using CommonQILibrary;

namespace QI4A
{
    /// <summary>
    /// ControlChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ControlChartWindow : Window
    {
        #region checkValidation : 데이터 오류 검증
        /// <summary>
        /// Checks the gathered data values for the chart type. On the first bad value it shows an
        /// alert and returns false. attributesSubData holds the per-point sample sizes and is used
        /// only by P, LaneyP and NP. variablesSubgroupSize is used only by the variable-chart
        /// types.
        /// </summary>
        private bool checkValidation(ControlChartType type, List<string> data, List<string> attributesSubData = null, int variablesSubgroupSize = 1)
        {
            int curValue;

            switch (type)
            {
                case ControlChartType.XbarR:
                case ControlChartType.Xbar:
                case ControlChartType.Xrm:
                case ControlChartType.R:
                case ControlChartType.XbarS:
                case ControlChartType.S:
                    // Variable charts measure continuous values, so every entry must convert to
                    // double.
                    if (!CommonUtils.IsConvertToDouble(data))
                    {
                        alertTextBlockState(true, "입력된 데이터에 올바르지 않은 값이 있습니다.");
                        return false;
                    }

                    // With subgroup size 5, ten values pass and eleven fail. With the default size
                    // 1, any count passes.
                    if (data.Count() % variablesSubgroupSize != 0)
                    {
                        alertTextBlockState(true, "데이터 수가 서브그룹 수의 자연수 배수가 아닙니다.");
                        return false;
                    }
                    break;
                case ControlChartType.P:
                case ControlChartType.LaneyP:
                case ControlChartType.NP:
                    if (attributesSubData == null)
                    {
                        // This case is only logged, so the user sees no alert text.
                        log.Error("서브데이터가 인자로 전달되지 않았습니다.");
                        return false;
                    }

                    // Each defect count is paired by index with a sample size, so the two lists
                    // must be the same length.
                    if (data.Count() != attributesSubData.Count())
                    {
                        alertTextBlockState(true, "데이터와 서브그룹의 데이터 수가 일치하지 않습니다.");
                        return false;
                    }

                    for (int i = 0; i < data.Count; i++)
                    {
                        if (!int.TryParse(data[i], out curValue) || curValue < 0)
                        {
                            alertTextBlockState(true, "데이터는 0 이상의 정수값이어야 합니다.");
                            return false;
                        }

                        int subValue;
                        // The parse result is ignored. A sample size that cannot be parsed leaves
                        // subValue at 0, so it passes only when the count is 0; a count of 3
                        // against "x" is rejected as exceeding the subgroup.
                        int.TryParse(attributesSubData[i], out subValue);
                        if (subValue < curValue)
                        {
                            alertTextBlockState(true, "데이터는 서브그룹값 이하의 정수값이어야 합니다.");
                            return false;
                        }
                    }
                    break;
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                case ControlChartType.C:
                    // U, LaneyU and C only need non-negative integer counts. No sample sizes are
                    // compared here.
                    foreach (string curData in data)
                    {
                        if (!int.TryParse(curData, out curValue) || curValue < 0)
                        {
                            alertTextBlockState(true, "데이터는 0 이상의 정수값이어야 합니다.");
                            return false;
                        }
                    }
                    break;
            }
            // Any chart type not listed above gets no data checks.
            return true;
        }
        #endregion

        #region checkSubgroupValidation : 서브그룹 오류 검증
        /// <summary>
        /// Checks the subgroup text box before any data is read. Depending on the chart type, the
        /// text is a fixed integer size, or for P and U charts either a column name or an integer.
        /// </summary>
        private bool checkSubgroupValidation(ControlChartType type)
        {
            int subgroupSize;
            string curValue = subgroupSizeTextBox.Text.Trim();

            // With no columns listed, this returns false without showing an alert.
            if (listItemContainer.Count == 0)
                return false;

            if (getColumnIndexList().Count() == 0)
            {
                alertTextBlockState(true, "실행하기 전에 컬럼이 입력되어야 합니다.");
                return false;
            }

            switch (type)
            {
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                    if (!int.TryParse(curValue, out subgroupSize))
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹은 정수값이 입력되어야 합니다.");
                        return false;
                    }

                    // XbarR and XbarS only accept sizes from 2 to 100. For example, 1 and 101 are
                    // both rejected.
                    if ((2 > subgroupSize) || (subgroupSize > 100))
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹은 2 ~ 100 사이의 값이 입력되어야 합니다.");
                        return false;
                    }
                    break;
                // Xbar, R and S have the same lower bound of 2 but no upper bound.
                case ControlChartType.Xbar:
                case ControlChartType.R:
                case ControlChartType.S:
                    if (!int.TryParse(curValue, out subgroupSize))
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹은 정수값이 입력되어야 합니다.");
                        return false;
                    }

                    if (2 > subgroupSize)
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹은 2 이상의 값이 입력되어야 합니다.");
                        return false;
                    }
                    break;
                case ControlChartType.NP:
                    if (!int.TryParse(curValue, out subgroupSize))
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹은 정수값이 입력되어야 합니다.");
                        return false;
                    }

                    if (1 > subgroupSize)
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹은 1 이상의 값이 입력되어야 합니다.");
                        return false;
                    }
                    break;
                case ControlChartType.P:
                case ControlChartType.LaneyP:
                    // For P charts the text may name a column whose values are the sample size of
                    // each point.
                    List<string> subgroupItems = new List<string>();

                    foreach (Tuple<int, string, string> curItem in listItemContainer)
                    {
                        // Names are matched ignoring case, and the first match wins. Item1 is the
                        // column index that the sheet manager reads.
                        if (curItem.Item2.ToUpper().Equals(curValue.ToUpper()))
                        {
                            SheetManager.getColValidDataString(curItem.Item1, ref subgroupItems);
                            
                            break;
                        }
                    }

                    foreach (string curItem in subgroupItems)
                    {
                        if (!int.TryParse(curItem, out subgroupSize))
                        {
                            TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                            alertTextBlockState(true, "서브그룹으로 지정된 컬럼은 모두 정수값이어야 합니다.");
                            return false;
                        }

                        if (1 > subgroupSize)
                        {
                            TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                            alertTextBlockState(true, "서브그룹으로 지정된 컬럼은 모두 1이상의 정수값이어야 합니다.");
                            return false;
                        }   
                    }

                    // A column that yields at least one value settles the case. When no name
                    // matches, or the column has no valid values, the text must instead be an
                    // integer of at least 1.
                    if (subgroupItems.Count() > 0)
                        return true;

                    if (!int.TryParse(curValue, out subgroupSize))
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹은 컬럼 혹은 정수값이 입력되어야 합니다.");
                        return false;
                    }

                    if (1 > subgroupSize)
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹이 정수값인 경우 1 이상의 값이 입력되어야 합니다.");
                        return false;
                    }
                    break;
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                    // U charts follow the same column-or-integer rule as P charts. Here the column
                    // values may be real numbers but must be strictly positive.
                    List<string> items = new List<string>();

                    foreach (Tuple<int, string, string> curItem in listItemContainer)
                    {
                        if (curItem.Item2.ToUpper().Equals(curValue.ToUpper()))
                        {
                            SheetManager.getColValidDataString(curItem.Item1, ref items);

                            break;
                        }
                    }

                    foreach (string curItem in items)
                    {
                        double tempValue;
                        if (!double.TryParse(curItem, out tempValue))
                        {
                            TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                            alertTextBlockState(true, "서브그룹으로 지정된 컬럼은 모두 실수값이어야 합니다.");
                            return false;
                        }

                        if (!(tempValue > 0))
                        {
                            TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                            alertTextBlockState(true, "서브그룹으로 지정된 컬럼은 모두 0 보다 큰 값이어야 합니다.");
                            return false;
                        }
                    }

                    if (items.Count() > 0)
                        return true;

                    if (!int.TryParse(curValue, out subgroupSize))
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹은 컬럼 혹은 정수값이 입력되어야 합니다.");
                        return false;
                    }

                    if (0 >= subgroupSize)
                    {
                        TextboxTool.setErrorTextBox(subgroupSizeTextBox);
                        alertTextBlockState(true, "서브그룹이 정수값인 경우 0 보다 큰 값이 입력되어야 합니다.");
                        return false;
                    }
                    break;
            }

            // Xrm, C and any other type need no subgroup input.
            return true;
        }
        #endregion
        #region okButton_Click : 관리도 실행
        /// <summary>
        /// The preconditions come first, so a bad subgroup entry stops the run before any sheet
        /// data is loaded.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!checkSubgroupValidation(type))
                return;

            List<int> colNumList = getColumnIndexList();
            // Loads the current sheet's valid contents before the column values are read below.
            SheetManager.setCurrentAllValidContents(SheetManager.getCurSheet());

            List<string> datas = new List<string>();
            foreach (int curColIndex in colNumList)
            {
                // Every selected column is read into the same list, in the order
                // getColumnIndexList returns.
                SheetManager.getColValidDataString(curColIndex, ref datas);
            }

            int subgroupSize = 1;
            string subgroupItem = subgroupSizeTextBox.Text.Trim().ToUpper();
            List<string> subDatas = null;
            // Index 0 means vertical and 1 means horizontal. Any other index leaves subgroupSize
            // at 1 and subDatas null.
            int orientationIndex = observationColumnRowComboBox.SelectedIndex;
            try
            {
                if (orientationIndex == 0)                 // 세로방향
                {
                    switch (type)
                    {
                        case ControlChartType.XbarR:
                        case ControlChartType.Xbar:
                        case ControlChartType.R:
                        case ControlChartType.XbarS:
                        case ControlChartType.S:
                            // Convert.ToInt32 throws on text that is not an integer. The catch
                            // below turns that into an alert.
                            subgroupSize = Convert.ToInt32(subgroupItem);
                            break;
                        case ControlChartType.NP:
                            // NP uses one constant sample size, repeated once per data value. With
                            // four values and "50", subDatas becomes four copies of "50".
                            subDatas = new List<string>();

                            foreach (string colIndex in datas)
                            {
                                subDatas.Add(subgroupItem);
                            }

                            subgroupSize = Convert.ToInt32(subgroupItem);
                            break;
                        case ControlChartType.P:
                        case ControlChartType.LaneyP:
                        case ControlChartType.U:
                        case ControlChartType.LaneyU:
                            subDatas = new List<string>();
                            // The text is first looked up as a column name. If it matches, that
                            // column's values become the per-point sample sizes.
                            foreach (Tuple<int, string, string> curColIndex in listItemContainer)
                            {
                                if (curColIndex.Item2.ToUpper().Equals(subgroupItem))
                                {
                                    SheetManager.getColValidDataString(curColIndex.Item1, ref subDatas);

                                    break;
                                }
                            }

                            if (subDatas.Count == 0)
                            {
                                // If no column supplied values, the text is treated as a constant
                                // size. The Int32 round trip normalises it, so "050" becomes "50",
                                // and it throws when the text is neither a column nor an integer.
                                string value = Convert.ToInt32(subgroupItem).ToString();

                                foreach (string sub in datas)
                                    subDatas.Add(value);
                            }

                            // Each value is plotted as its own point against its own sample size,
                            // so the subgroup size stays 1.
                            subgroupSize = 1;
                            break;
                        default:
                            subgroupSize = 1;
                            break;
                    }
                }
                else if (orientationIndex == 1)            // 가로방향
                {
                    // In horizontal layout each row across the selected columns forms one
                    // subgroup, so three columns give size 3.
                    subgroupSize = colNumList.Count;
                }
            }
            catch (Exception exception)
            {
                // Only the message is logged, at debug level. The user sees a generic alert and
                // nothing further runs.
                log.Debug(exception.Message);
                alertTextBlockState(true, "실행하기 전에 정상적인 값이 입력되어야 합니다.");
                return;
            }

            // Reordering is needed only for horizontal layout with more than one column.
            if ((orientationIndex == 1) && (subgroupSize > 1))
            {
                List<string[]> tempGroups = null;
                QdaFormulas.setGroupsString(ref datas, subgroupSize, out tempGroups);

                datas.Clear();

                // This reads index i from every group in turn, using the first group's length as
                // the count. With groups [a1,a2,a3] and [b1,b2,b3], datas becomes
                // a1,b1,a2,b2,a3,b3.
                for (int i = 0; i < tempGroups.First().Count(); i++)
                {
                    for (int j = 0; j < tempGroups.Count; j++)
                    {
                        datas.Add(tempGroups[j][i]);
                    }
                }
            }

            // This runs on the reshaped list. For horizontal layout, the multiple check uses the
            // column count as the subgroup size.
            if (!checkValidation(type, datas, subDatas, subgroupSize))  // 데이터 오류 검증
                return;

            // This calls the overload that takes only the chart type.
            if (!checkValidation(type))     // 서브그룹 & attribute 오류 검증
                return;

            // Inputs are saved only after every check has passed, so a rejected run stores
            // nothing.
            saveColumnDatas();              // 입력값 저장

            // If drawing fails, the window stays open so the user can change the inputs.
            if (!viewChart(type, datas, subgroupSize, subDatas))      // 결과값 출력
                return;

            this.Close();
        }
        #endregion
    }
}
