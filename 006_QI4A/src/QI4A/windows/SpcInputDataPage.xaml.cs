/*
 * Wizard page where measurements are typed into a sheet sized from the configured counts. When the
 * user moves on, the values are collected and reordered, then sent with the shared config's spec
 * and option values to the engine client as a normal-distribution process capability request. Only
 * a successful result leads on to the control chart page. The grid and worksheet are static and
 * are assigned when the deferred setup runs, so they refer to the last page that was set up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using CommonQILibrary;
using NLog;
using CommonQILibrary.Models;
using unvell.ReoGrid;
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using RootOutput = QIEngineWrapper.Models.RootOutput;

namespace QI4A
{
    /// <summary>
    /// SpcInputDataPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SpcInputDataPage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Single requires exactly one open MainWindow when the page is constructed; otherwise
        /// construction throws.
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        private SpcWizardModel spcWizardModel = new SpcWizardModel();
        private int columnCount, rowCount;
        public static ReoGridControl grid { get; private set; }
        public static Worksheet sheet { get; private set; }
        
        public SpcWizardOptions configOptionsElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardOptions;
        public SpcWizardWindow configElement = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow;

        public SpcInputDataPage()
        {
            InitializeComponent();

            // Setup is deferred until the dispatcher reaches Loaded priority. nextButton_Click
            // relies on the sheet, rowCount and columnCount that this setup assigns.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                initUIElement();
            }));
        }

        private void initUIElement()
        {
            grid = reoGridControl;
            sheet = grid.CurrentWorksheet;

            Background = Brushes.Transparent;
            beforeButton.IsEnabled = SpcManager.navigationService.CanGoBack;
            nextButton.IsEnabled = true; //데이터 자동 시트 입력은 무조건 가능

            //데이터 자동 입력을 위한 시트 생성 시작
            rowCount = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.DataSizeBySubgroup.Value + 1;
            // Both counts add one for the header row and the row-number column. For example,
            // DataSizeBySubgroup 5 and SubGroupSize 3 give a 6 by 4 sheet.
            columnCount = ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.SubGroupSize.Value + 1;
            sheet.Resize(rowCount, columnCount);
            sheet.SetRowsHeight(0, rowCount, 25);
            sheet.SetColumnsWidth(0, columnCount, 100);
            // The range spans the whole sheet, headers included, so every cell is centred.
            sheet.Ranges[RangePosition.FromCellPosition(0, 0, rowCount, columnCount)].Style.HorizontalAlign =
                ReoGridHorAlign.Center;
            for (int row = 0; row < rowCount; row++)
            {
                // Row 0 gets numbered labels in columns 1 and up and leaves column 0 blank. Every
                // later row gets only its own index in column 0.
                if (row == 0)
                {
                    for (int column = 1; column < columnCount; column++)
                    {
                        sheet[0, column] = $"부분군 {column}";
                    }

                    continue;
                }

                sheet[row, 0] = row;
            }

            //데이터 자동 입력을 위한 시트 생성 끝
        }

        private void nextButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> dataList = new List<string>();
            // The sheet's current contents are captured first. Columns are then read from 1
            // upward, which skips the row-number column.
            SheetManager.setCurrentAllValidContents(sheet);

            for (int column = 1; column < columnCount; column++)
            {
                SheetManager.getColValidDataString(column, ref dataList);
            }
            
            // The total must equal the product of the two config counts. With 5 and 3 that is
            // exactly 15 values; any other count shows a notice and keeps the user on the page.
            if (dataList.Count == 0 ||
                dataList.Count != ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.DataSizeBySubgroup.Value *
                ProjectManager.Config.Qda.SpcWizard.SpcWizardWindow.SubGroupSize.Value)
            {
                SpcManager.spcWindow.showMessageAsync($"알림", "데이터가 정상적으로 입력되지 않았습니다.");
                return;
            }

            // 한 행이 하나의 부분군: 열 순서로 읽은 측정치를 행 순서로 바꾼다 (ControlChartWindow 가로방향과 같음)
            List<string[]> columnGroups;
            QdaFormulas.setGroupsString(ref dataList, columnCount - 1, out columnGroups);
            // Takes element i from every group in turn, for i up to the first group's length.
            // Groups [a1,a2,a3] and [b1,b2,b3] become a1,b1,a2,b2,a3,b3.
            dataList = Enumerable.Range(0, columnGroups.First().Count()).SelectMany(row => columnGroups.Select(column => column[row])).ToList();

            spcWizardModel.dataList = dataList;

            // Uses the normal distribution only. The standard deviation mode is the "equal to one"
            // option when the subgroup size is 1 and the "over one" option otherwise. Both UBC
            // flags become 1 or 0.
            var input = new ProcessCapabilityNormalInput
            {
                DistributionCode = (int)QI_DISTIBUTION_CODE.QI_DIST_NORMAL, // fixed - normal
                Measures = dataList,
                SubgroupSize = configElement.SubGroupSize.Value.ToString(),
                LowerSpecLimit = configElement.LowerSpec.Value,
                UpperSpecLimit = configElement.UpperSpec.Value,
                Tolerance = configOptionsElement.K.Value,
                StandardDeviationEstimateMode = Convert.ToDouble(configElement.SubGroupSize.Value) == 1 ? configOptionsElement.EqualToOneStandardDeviationMode.Value :configOptionsElement.OverOneStandardDeviationMode.Value,
                UseUBCForOverallAnalysis = Convert.ToBoolean(configOptionsElement.UbcForOverall.Value) ? 1 : 0,
                UseUBCForWithinSubgroupAnalysis = Convert.ToBoolean(configOptionsElement.UbcForWithin.Value)  ? 1 : 0,
                Target = configOptionsElement.Target.Value,
                MovingRange = configOptionsElement.UseMovingRangeOfLength.Value
            };
            
            // Result blocks the UI thread until the engine call finishes.
            var result = mainWindow.WebClient.ProcessCapabilityNormalAsync(input).Result;
            // On any non-success code the message is logged and shown, and navigation does not
            // happen.
            if (result.Code != Constant.QI_SUCCESS)
            {
                log.Error(result.Message);
                SpcManager.spcWindow.showMessageAsync($"알림", result.Message);
                return;
            }
            
            // The control chart page receives the model holding the reordered data.
            SpcManager.navigationService.Navigate(new SpcControlChartPage(spcWizardModel));
        }

        private void beforeButton_Click(object sender, RoutedEventArgs e)
        {
            // Only journal navigation is used; with no back entry the click does nothing.
            if (SpcManager.navigationService.CanGoBack)
            {
                SpcManager.navigationService.GoBack();
                return;
            }
        }
    }
}
