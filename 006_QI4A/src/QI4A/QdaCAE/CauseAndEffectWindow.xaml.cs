/*
 * Shows a cause-and-effect diagram from the Qda.CauseAndEffect section of ProjectManager.Config.
 * The constructor copies the title, effect and three branch texts into text boxes. drawDiagram
 * then splits each branch text on commas and hands the pieces to the container one level below it:
 * level-1 text feeds the level-2 container, level 2 feeds level 3, and level 3 feeds level 4. What
 * gets drawn comes from the text boxes, not the config. saveConfigValues copies the boxes back
 * into the same config object on Draw and again when the window closes.
 */
using CommonQILibrary.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace QI4A
{
    /// <summary>
    /// CauseAndEffectWindow.xaml에 대한 상호 작용 논리
    /// 특성요인도: 환경파일(Qda.CauseAndEffect)의 제목, 특성과 1~3단계 가지를 2~4단계 컨테이너에 표시한다.
    /// </summary>
    public partial class CauseAndEffectWindow : Window
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        // 환경파일 객체
        public CauseAndEffect configElement { get; set; } = ProjectManager.Config.Qda.CauseAndEffect;

        public ObrazoCAELevel2Container level2Container { get; private set; } = new ObrazoCAELevel2Container();
        public ObrazoCAELevel3Container level3Container { get; private set; } = new ObrazoCAELevel3Container();
        public QdaCAELevel4Container level4Container { get; private set; } = new QdaCAELevel4Container();

        public CauseAndEffectWindow()
        {
            InitializeComponent();

            level2ContentControl.Content = level2Container;
            level3ContentControl.Content = level3Container;
            level4ContentControl.Content = level4Container;

            // initConfigValues has to run first because drawDiagram reads the text boxes, not the
            // config.
            initConfigValues();
            drawDiagram();
        }

        private void initConfigValues()
        {
            titleTextBox.Text = configElement.CaeWindow.Title.Value;
            effectTextBox.Text = configElement.CaeWindow.Effect.Value;
            level1BranchTextBox.Text = configElement.CaeBranch.Level1Branch.BranchText.Value;
            level2BranchTextBox.Text = configElement.CaeBranch.Level2Branch.BranchText.Value;
            level3BranchTextBox.Text = configElement.CaeBranch.Level3Branch.BranchText.Value;
        }

        private void saveConfigValues()
        {
            configElement.CaeWindow.Title.Value = titleTextBox.Text;
            configElement.CaeWindow.Effect.Value = effectTextBox.Text;
            configElement.CaeBranch.Level1Branch.BranchText.Value = level1BranchTextBox.Text;
            configElement.CaeBranch.Level2Branch.BranchText.Value = level2BranchTextBox.Text;
            configElement.CaeBranch.Level3Branch.BranchText.Value = level3BranchTextBox.Text;
        }

        /// <summary>
        /// 1단계 가지 -> 2단계 컨테이너 (최대 6개), 2단계 가지 -> 3단계 컨테이너 (최대 2개), 3단계 가지 -> 4단계 컨테이너 (최대 2개)
        /// </summary>
        private void drawDiagram()
        {
            // The cap for each level is the number of grids its container holds
            // (childGridCollection.Count), so the container, not this window, decides how many
            // branches can appear.
            showBranches(level1BranchTextBox.Text, level2Container.childGridCollection.Count, level2Container.showGrid);
            showBranches(level2BranchTextBox.Text, level3Container.childGridCollection.Count, level3Container.showGrid);
            showBranches(level3BranchTextBox.Text, level4Container.childGridCollection.Count, level4Container.showGrid);
        }

        private void showBranches(string branchText, int maxCount, Action<int, IList<string>> showGrid)
        {
            // Blank and whitespace-only pieces are dropped before the cap is applied. For example,
            // "Man, ,Machine,Method" with a cap of 2 gives ["Man", "Machine"], and a null or empty
            // text gives an empty list, so showGrid is called with 0.
            List<string> texts = (branchText ?? string.Empty).Split(',')
                .Select(x => x.Trim())
                .Where(x => x != string.Empty)
                .Take(maxCount)
                .ToList();

            showGrid(texts.Count, texts);
        }

        private void drawButton_Click(object sender, RoutedEventArgs e)
        {
            // Saving first keeps the config in step with what is about to be drawn.
            saveConfigValues();
            drawDiagram();
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // An error while copying values back is only logged, so the close itself goes on.
                saveConfigValues();
            }
            catch (Exception err)
            {
                log.Error(err);
            }
        }
    }
}
