using GARNOREN.QIA;
using CommonQILibrary;
using CommonQILibrary.Utilities.Interface;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using QIEngineWrapper.Models;
using CommonQILibrary.Categories.Library;
using CommonQILibrary.Utilities.Data;
using static QIEngineWrapper.Models.ControlChartParams;
using unvell.ReoGrid.CellTypes;
using ColumnFormat;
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
            inputTypeIndex, subGroupSize, columnDatas
        }


    }
}
