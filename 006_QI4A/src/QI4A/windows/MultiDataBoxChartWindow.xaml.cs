/*
 * Draws one box-plot chart comparing several characteristics. MultiDataBoxChartParams carries the
 * names, the raw string samples and the optional chart options into the control's constructor. The
 * constructor stores the options, derives the title, initializes the plot, and then builds the
 * series. To build them, each sample list is parsed to doubles and passed to ChartManager, which
 * returns summary values and adds scatter points. The results go into box, line and scatter
 * series, which are handed to ChartManager for styling. Each characteristic gets a category
 * position, and the box, the line point and the label all share its index.
 */
using CommonQILibrary.Models;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Wpf;
using QIEngineWrapper.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BoxPlotSeries = OxyPlot.Wpf.BoxPlotSeries;
using LineSeries = OxyPlot.Wpf.LineSeries;
using ScatterSeries = OxyPlot.Wpf.ScatterSeries;

namespace QI4A
{
    /// <summary>
    /// Name at index i labels the sample list at index i; Options may be null, and the control then
    /// falls back to a title built from the names and no axis titles.
    /// </summary>
    public class MultiDataBoxChartParams
    {
        public MultiDataBoxChartParams()
        { }
        public MultiDataBoxChartParams(IList<string> characteristicItemName, IList<List<string>> sampleData, QbtChartOptions _options = null)
        {
            CharacteristicItemName = characteristicItemName;
            SampleData = sampleData;
            Options = _options;
         
        }

        public IList<string> CharacteristicItemName { get; set; }
        public IList<List<string>> SampleData { get; set; }
        public QbtChartOptions Options { get; set; }
    }

    public partial class MultiDataBoxChartWindow : UserControl
    {
        // 로그 생성
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        
        // 인자로 받아옴.
        private QbtChartOptions options { get; set; }

        /// <summary>
        /// bindingproperty
        /// </summary>
        public string defaultTitle { get; set; }

        /// <summary>
        /// Single throws unless exactly one MainWindow is open when this control is created.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        /// <summary>
        /// Order matters: options must be stored before setUIelement reads them, and defaultTitle
        /// must exist before setPlotDesign passes it to the styling call.
        /// </summary>
        public MultiDataBoxChartWindow(MultiDataBoxChartParams multiDataBoxChartParams)
        {
            InitializeComponent();
            // Binding to itself lets the XAML read defaultTitle.
            this.DataContext = this;

            this.options = multiDataBoxChartParams.Options;

            setUIelement(multiDataBoxChartParams.CharacteristicItemName);

            // 플롯 초기화
            ChartManager.initPlot(boxChartPlot, true);

            // 그래프 설정
            setPlotDesign(multiDataBoxChartParams.CharacteristicItemName, multiDataBoxChartParams.SampleData);
        }

        /// <summary>
        /// Without an option title, the names are joined with ", " and the box-plot suffix is
        /// appended, e.g. ["A","B"] gives "A, B 상자 그림". An empty name list leaves chartTitle null,
        /// so only the suffix with its leading space remains.
        /// </summary>
        private void setUIelement(IList<string> characteristicItemName)
        {
            // 값이 없을 경우 기본 값설정
            if (options == null || string.IsNullOrEmpty(options.TitleText.Value))
            {
                string chartTitle = null;

                for (int i = 0; i < characteristicItemName.Count(); i++)
                {
                    if (i == characteristicItemName.Count() - 1)
                    {
                        chartTitle += characteristicItemName[i];
                    }
                    else
                    {
                        chartTitle += characteristicItemName[i] + ", ";
                    }

                }
                defaultTitle = chartTitle + " 상자 그림";
            }
            else
            {
                defaultTitle = options.TitleText.Value ?? "";
            }
        }

        /// <summary>
        /// 그래프를 그리는 부분
        /// </summary>
        /// <param name="sampleData">A,B 시스템의 샘플 데이터</param>
        private void setPlotDesign(IList<string> characteristicItemName, IList<List<string>> sampleData)
        {
            // oxploPlot 컨트롤 가져오기
            var plotCtrl = boxChartPlot;

            // 데이터 리스트를 변경하기 위해 Series 클래스 생성
            var boxSeries = new BoxPlotSeries();
            var lineSeries = new LineSeries();
            var dataPoints = new List<DataPoint>();
            IList<ScatterPoint> scatterPoints = new List<ScatterPoint>();
            var scatterSeries = new ScatterSeries();

            // 상자 그림을 그리기 위해 BoxPlotItem을 리스트로 가짐
            var boxItems = new List<BoxPlotItem>();

            // X, Y 축 객체 생성
            var xAxis = new LinearAxis();
            // The category axis starts empty and gets one label per sample list in loop order, so
            // label i sits at the same position as BoxPlotItem i.
            var yAxis = new CategoryAxis();
            yAxis.Labels.Clear();

            #region 축의 제목 세팅
            // Axis titles are collected here but applied only after the styling call at the end.
            // The horizontal title goes to the category axis and the vertical one to the linear
            // axis.
            string horizontalAxisTitleText = null;
            string verticalAxisTitleText = null;

            if (options != null && !string.IsNullOrEmpty(options.HorizontalAxisTitleText.Value))
            {
                horizontalAxisTitleText = options.HorizontalAxisTitleText.Value;
            }
            if (options != null && !string.IsNullOrEmpty(options.VerticalAxisTitleText.Value))
            {
                verticalAxisTitleText = options.VerticalAxisTitleText.Value;
            }
            #endregion

            // Reads characteristicItemName[i] for every sample list, so the name list must be at
            // least as long as sampleData.
            for (int i = 0; i < sampleData.Count(); i++)
            {
                List<string> sigleSampleData = sampleData[i];
                List<double> realDataList = new List<double>();

                foreach (var item in sigleSampleData)
                {
                    double parseTime = 0;
                    // Entries that fail to parse are skipped, so ["1.5","x","3"] contributes only
                    // 1.5 and 3. Parsing follows the current culture.
                    if (Double.TryParse(item, out parseTime))
                    {
                        realDataList.Add(parseTime);
                    }
                }

                // X(Test 결과),Y(각 Y축에서의 세시스템별 데이터 개수 위치) 데이터를 리스트에 추가
                IList<double> fiveNumber = ChartManager.FiveNumberAndPointForBoxPlot(realDataList, ref scatterPoints, i);
                // A short summary aborts the whole chart: the method returns before any series
                // reaches ChartManager.
                if( fiveNumber.Count() < 5)
                {
                    log.Error("FiveNumber의 아이템수가 충분하지 않습니다.");
                    return;
                }

                // OxyPlot's order is position, lower whisker, box bottom, median, box top, upper
                // whisker, so summary indices 0 to 4 must come back in that order.
                var boxItem = new BoxPlotItem(
                    i,
                    fiveNumber.ElementAt(0),
                    fiveNumber.ElementAt(1),
                    fiveNumber.ElementAt(2),
                    fiveNumber.ElementAt(3),
                    fiveNumber.ElementAt(4));
                boxItems.Add(boxItem);


                // Index 5 of the summary becomes a line point at the same category position,
                // joining the categories.
                var lineItem = new DataPoint(
                    i,
                    fiveNumber.ElementAt(5));
                dataPoints.Add(lineItem);               
                             
                // 그래프 카테고리 축에 필드 값을 추가
                yAxis.Labels.Add(characteristicItemName[i]);
            }

            // 그래프 LineSeries 데이터를 추가
            lineSeries.ItemsSource = dataPoints;

            // 그래프 BoxPlotSeries 데이터를 추가
            boxItems.ForEach(x => boxSeries.Items.Add(x));


            // ScatterSeries 데이터 추가
            scatterSeries.ItemsSource = scatterPoints;
            // Computed after the loop, so it sees every box item and every scatter point.
            var Chartxy = ChartManager.ChartXYForBoxPlot(boxItems, scatterPoints);
            // 그래프 설정
            ChartManager.setIndigoBoxChartAndLineStyle(plotCtrl, boxSeries, lineSeries, scatterSeries, xAxis, yAxis, Chartxy,defaultTitle);

            if (!string.IsNullOrEmpty(horizontalAxisTitleText))
            {
                yAxis.Title = horizontalAxisTitleText;
            }
            if (!string.IsNullOrEmpty(verticalAxisTitleText))
            {
                xAxis.Title = verticalAxisTitleText;
            }
        }
    }
}
