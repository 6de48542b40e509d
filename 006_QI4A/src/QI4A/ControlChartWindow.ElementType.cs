/*
 * Adds a private enum, nested in the partial ControlChartWindow class, that names three element
 * kinds usable only inside that class.
 */
using CommonQILibrary;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using QIEngineWrapper.Models;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.DataFormat;


namespace QI4A
{
    /// <summary>
    /// ControlChartWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ControlChartWindow : Window
    {
        private enum ControlChartWindowElementType
        {
            /// <summary>
            /// With no explicit values, these members are 0, 1 and 2 in order.
            /// </summary>
            inputTypeIndex, subGroupSize, columnDatas
        }


    }
}
