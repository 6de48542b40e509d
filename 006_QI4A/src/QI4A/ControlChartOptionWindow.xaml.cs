/*
 * Sets up the option dialog for a control chart, opened from a ControlChartWindow whose chart type
 * and configuration element it reads in the constructor. The chart type decides which parts of the
 * dialog are shown: a covering rectangle for the attribute-style and R charts, and the estimation
 * tab only for the Xbar family. Captions then come from the shared resources. Once the window has
 * loaded, the test selection decides whether the all-test rectangle and the eight check images are
 * shown.
 */
using MahApps.Metro.Controls;
using MathNet.Numerics.LinearAlgebra.Double;
using NLog;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace QI4A
{
    /// <summary>
    /// ControlChartOptionWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ControlChartOptionWindow : Window
    {
        /// <summary>
        /// The caller must be a ControlChartWindow, because the constructor reads its type and
        /// configuration element right after this cast.
        /// </summary>
        private ControlChartWindow callerWindow { get; set; }
        private ControlChartType type;

        /// <summary>
        /// Taken from the caller window when the dialog is constructed.
        /// </summary>
        public dynamic configOptionsElement { get; set; }

        /// <summary>
        /// メインウィンドウ
        /// </summary>
        private MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();

        public ControlChartOptionWindow(Window caller)
        {
            InitializeComponent(); //コントロールを初期化します

            Owner = caller;

            this.callerWindow = caller as ControlChartWindow;

            this.type = this.callerWindow.type;

            this.configOptionsElement = this.callerWindow.configOptionsElement;

            // Seven chart types show this rectangle; any other type keeps the visibility set in
            // the XAML.
            switch (this.type)
            {
                case ControlChartType.C:
                case ControlChartType.LaneyP:
                case ControlChartType.LaneyU:
                case ControlChartType.U:
                case ControlChartType.R:
                case ControlChartType.NP:
                case ControlChartType.P:
                    this.setHiddenOptions58Rectangle.Visibility = Visibility.Visible;
                    break;
            }

            this.InitUIElement();
            this.optionValueInit();
            this.InitLangugeResource();

            // Loaded priority defers this until the window has loaded, so SelectedIndex reflects
            // the values set during construction. For example, index 0 shows the rectangle and all
            // eight check images, while index 2 hides the rectangle and collapses the images.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>
            {
                if (this.testSelectionComboBox.SelectedIndex == 0) {
                    this.allTestRectangle.Visibility = Visibility.Visible;
                    this.setCheckImage(Visibility.Visible);
                } else {
                    this.allTestRectangle.Visibility = Visibility.Hidden;
                    // Collapsed also removes the images from layout, while the rectangle stays
                    // Hidden and keeps its space.
                    this.setCheckImage(Visibility.Collapsed);

                }
            }));

        }

        /// <summary>各ユーザーコントロールの設定をします。詳細は以下に</summary>
        private void InitUIElement()
        {
            // Only Xbar, XbarS and XbarR show the estimation tab. The seven listed attribute-style
            // and R types hide it, and unlisted types keep the XAML default.
            switch (this.type)
            {
                case ControlChartType.Xbar:
                case ControlChartType.XbarS:
                case ControlChartType.XbarR:
                    estimationTabItem.Visibility = Visibility.Visible;
                    break;
                case ControlChartType.C:
                case ControlChartType.LaneyP:
                case ControlChartType.NP:
                case ControlChartType.P:
                case ControlChartType.U:
                case ControlChartType.LaneyU:
                case ControlChartType.R:
                    estimationTabItem.Visibility = Visibility.Hidden;
                    break;
            }

        }

        /// <summary>propertyResource.culture に従って再表示</summary>
        private void InitLangugeResource()
        {
            // Each caption is looked up by key in the shared resources, so the text follows the
            // current culture each time this runs.
            testSelectionComboBoxItem1.Content = ResourceManager.resources.GetString("comboBoxItemControlChartTests1");
            testSelectionComboBoxItem2.Content = ResourceManager.resources.GetString("comboBoxItemControlChartTests2");
            testSelectionComboBoxItem3.Content = ResourceManager.resources.GetString("comboBoxItemControlChartTests3");
            // デフォルトボタン
            defaultButton.Content = ResourceManager.resources.GetString("buttonDefault");

            characteristicItemTextBlock.Text = ResourceManager.resources.GetString("textBlockCharacteristicItem");

            //管理限界線の解釈
            optionIndex01CheckBox.Content = ResourceManager.resources.GetString("checkBoxControlChartTestsOption1");
            optionIndex02CheckBox.Content = ResourceManager.resources.GetString("checkBoxControlChartTestsOption2");
            optionIndex03CheckBox.Content = ResourceManager.resources.GetString("checkBoxControlChartTestsOption3");
            optionIndex04CheckBox.Content = ResourceManager.resources.GetString("checkBoxControlChartTestsOption4");
            optionIndex05CheckBox.Content = ResourceManager.resources.GetString("checkBoxControlChartTestsOption5");
            optionIndex06CheckBox.Content = ResourceManager.resources.GetString("checkBoxControlChartTestsOption6");
            optionIndex07CheckBox.Content = ResourceManager.resources.GetString("checkBoxControlChartTestsOption7");
            optionIndex08CheckBox.Content = ResourceManager.resources.GetString("checkBoxControlChartTestsOption8");

            //算出方法ラベル
            methodsOfEstimatingTextBlock.Text = ResourceManager.resources.GetString("textBlockMethodsOfEstimating");

            // Pooled分散
            pooledRadioButton.Content = ResourceManager.resources.GetString("radioButtonPooled");
            //推定バイアス修正定数を使用する
            useUnbiasingConstantsCheckBox.Content = ResourceManager.resources.GetString("checkBoxUseUnbiasingConstants");

            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        /// <summary>
        /// チェック画像のvisibility変更
        /// </summary>
        /// <param name="isVisible"></param>
        private void setCheckImage(Visibility isVisible)
        {
            // The same value goes to all eight images, one for each option check box from 01 to
            // 08.
            this.checkImage.Visibility = isVisible;
            this.checkImage2.Visibility = isVisible;
            this.checkImage3.Visibility = isVisible;
            this.checkImage4.Visibility = isVisible;
            this.checkImage5.Visibility = isVisible;
            this.checkImage6.Visibility = isVisible;
            this.checkImage7.Visibility = isVisible;
            this.checkImage8.Visibility = isVisible;
        }
    }
}
