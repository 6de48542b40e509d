using System.Collections.Generic;
using System.Windows.Controls;

namespace QI4A
{
    /// <summary>
    /// QbtChartViewWindow.xaml에 대한 상호 작용 논리
    /// 한 컬럼의 상자 그림 (QbtBoxPlotWindow에서 "한 화면에 표시"를 끈 경우, 컬럼마다 하나)
    /// </summary>
    public partial class QbtChartViewWindow : UserControl
    {
        /// <summary>
        /// 결과 제목
        /// </summary>
        public string Title { get; private set; }

        public QbtChartViewWindow(QbtChartViewParams qbtChartViewParams)
        {
            InitializeComponent();

            var columnItem = qbtChartViewParams.ColumnItem;
            // The header text (columnData) is preferred. The column name is used when the header
            // is null or empty.
            string characteristicItemName = string.IsNullOrEmpty(columnItem.columnData) ? columnItem.columnName : columnItem.columnData;

            // One name and one data list go in, so the chart holds exactly one box. DataList is
            // copied into a new list before it is passed on.
            var boxChartParams = new MultiDataBoxChartParams(
                new List<string>() { characteristicItemName },
                new List<List<string>>() { new List<string>(qbtChartViewParams.DataList) },
                qbtChartViewParams.Options);
            var boxChartWindow = new MultiDataBoxChartWindow(boxChartParams);

            Title = boxChartWindow.defaultTitle;
            chartContentControl.Content = boxChartWindow;
        }
    }
}
