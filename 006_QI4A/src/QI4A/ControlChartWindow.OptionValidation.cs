/*
 * Checks that the option text fields of the control chart window parse as numbers for the selected
 * chart type. When a required field does not parse, it shows an alert and returns false.
 */
using CommonLibrary;
using CommonQILibrary;
using MahApps.Metro.Controls;
using MathNet.Numerics.Statistics;
using OxyPlot;
using OxyPlot.Wpf;
using System.Windows;
using System.Windows.Controls;
using unvell.ReoGrid;
using unvell.ReoGrid.DataFormat;

namespace QI4A
{
    /// <summary>
    /// ControlChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ControlChartWindow : Window
    {

        /// <summary>
        /// Returns true only when every option that the given type requires parses as a double. The
        /// parsed numbers are thrown away, so only the format is tested.
        /// </summary>
        private bool checkValidation(ControlChartType type)
        {
            // 옵션 데이터 검사
            double parsedValue;
            // Option1 is checked for every chart type. A type that falls outside both case groups
            // needs only this field.
            bool successParsing = double.TryParse(configOptionsElement.Option1.Value, out parsedValue);
            switch (type)
            {
                case ControlChartType.P:
                case ControlChartType.NP:
                case ControlChartType.LaneyP:
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                case ControlChartType.C:
                case ControlChartType.R:
                    // The && chain stops at the first field that fails, so no later field is
                    // parsed once one is bad. This group needs Option1 through Option4.
                    successParsing = successParsing
                                     && double.TryParse(configOptionsElement.Option2.Value, out parsedValue)
                                     && double.TryParse(configOptionsElement.Option3.Value, out parsedValue)
                                     && double.TryParse(configOptionsElement.Option4.Value, out parsedValue);
                    break;
                case ControlChartType.XbarR:
                case ControlChartType.XbarS:
                case ControlChartType.Xrm:
                case ControlChartType.Xbar:
                    // This group requires all eight fields, Option1 through Option8, to parse.
                    successParsing = successParsing
                                     && double.TryParse(configOptionsElement.Option2.Value, out parsedValue)
                                     && double.TryParse(configOptionsElement.Option3.Value, out parsedValue)
                                     && double.TryParse(configOptionsElement.Option4.Value, out parsedValue)
                                     && double.TryParse(configOptionsElement.Option5.Value, out parsedValue)
                                     && double.TryParse(configOptionsElement.Option6.Value, out parsedValue)
                                     && double.TryParse(configOptionsElement.Option7.Value, out parsedValue)
                                     && double.TryParse(configOptionsElement.Option8.Value, out parsedValue);
                    break;
            }
            if (!successParsing)
            {
                // One general message is shown, and it does not say which option failed.
                alertTextBlockState(true, "옵션 데이터에 올바르지 않은 값이 있습니다.");
                return false;
            }

            return true;
        }
    }
}
