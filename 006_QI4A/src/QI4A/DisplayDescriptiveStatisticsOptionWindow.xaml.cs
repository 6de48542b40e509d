/// ================================================================================
/// <summary>
/// <para>記述統計オプション画面ソース</para>
/// </summary>
/// <created>2023/06/01</created>
/// <updated>2022/07/25</updated>
/// ================================================================================
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QI4A
{
    /// ************************************************************************
    /// <summary>
    /// <para>記述統計オプション画面クラス</para>
    /// </summary>
    /// <creation>2023/06/01</creation>
    /// <updated>2022/07/25</updated>
    /// ************************************************************************
    public partial class DisplayDescriptiveStatisticsOptionWindow : Window
    {
        /// <summary>ログ出力用インスタンス取得</summary>
        private static NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>呼出元ウィンドウ</summary>
        private DisplayDescriptiveStatisticsWindow callerWindow { get; set; }

        /// <summary>設定オプション画面データ</summary>
        private CommonQILibrary.Models.DisplayDescriptiveStatisticsOptions configOptionElement { get; set; }

        /// --------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="caller">呼出元ウィンドウ</param>
        /// --------------------------------------------------------------------
        public DisplayDescriptiveStatisticsOptionWindow(Window caller)
        {
            // InitializeComponent has to run first so the check boxes declared in the XAML exist
            // before optionValueInit writes to them; moving it after that call would leave the box
            // fields null, and the copy would stop at its first line inside the try block.
            InitializeComponent();
            // Setting Owner ties this window to the caller in the usual WPF way: it stays above
            // the caller and is minimized and closed together with it.
            this.Owner      = caller;
            // The caller must be a DisplayDescriptiveStatisticsWindow. For any other Window the as
            // cast gives null, and the next line then throws a NullReferenceException before the
            // window is ever shown.
            callerWindow    = caller as DisplayDescriptiveStatisticsWindow;

            // The option set is taken from the caller, not built here. Because okButton_Click
            // assigns into members of this same object, pressing OK changes the caller's options
            // directly, and nothing is handed back through a return value or DialogResult.
            configOptionElement = callerWindow.configOptionElement;

            //+++ 設定オプション値を表示 ++++++++++++++++++++++++++++++++++++++++
            optionValueInit();
            //----------------------------------- 設定オプション値を表示 --------
        }
        #region 設定オプション値を表示
        /// --------------------------------------------------------------------
        /// <summary>
        /// 設定オプション値を表示
        /// </summary>
        /// <returns>初期化成否</returns>
        /// <create>2023/06/05</create>
        /// <update>2023/06/05</update>
        /// <hist>2023/06/05 新規作成</hist>
        /// --------------------------------------------------------------------
        private bool optionValueInit()
        {
            // Any exception during the copy, such as a null entry in the model, is caught, logged
            // and turned into a false result. The copy stops at the failing entry, so boxes after
            // it keep whatever state the XAML gave them. The constructor ignores the result, so
            // the window still opens.
            try
            {
                //+++ 設定オプション値を表示 ++++++++++++++++++++++++++++++++++++
                totalCountCheckBox.IsChecked                    = configOptionElement.TotalCount.IsChecked;
                // Each line copies one saved IsChecked value into its box. CheckBox.IsChecked is a
                // nullable bool and okButton_Click writes it back unchanged, so a null that
                // reached the model is shown here as the box's indeterminate state.
                meanCheckBox.IsChecked                          = configOptionElement.Mean.IsChecked;
                trimmedMeanCheckBox.IsChecked                   = configOptionElement.TrimmedMean.IsChecked;
                // The sample standard deviation box is paired with the model's StandardDeviation
                // entry, not an entry with "Sample" in its name. okButton_Click and
                // defaultButton_Click use the same pairing.
                sampleStandardDeviationCheckBox.IsChecked       = configOptionElement.StandardDeviation.IsChecked;
                populationStandardDeviationCheckBox.IsChecked   = configOptionElement.PopulationStandardDeviation.IsChecked;
                standardErrorCheckBox.IsChecked                 = configOptionElement.StandardError.IsChecked;
                // In the same way, the sample variance box maps to the model's Variance entry. The
                // population variance box on the next line has its own PopulationVariance entry.
                sampleVarianceCheckBox.IsChecked                = configOptionElement.Variance.IsChecked;
                populationVarianceCheckBox.IsChecked            = configOptionElement.PopulationVariance.IsChecked;
                // CoeffcientOfvariation is spelled this way in both the control name and the model
                // property, so a search for the usual spelling finds neither.
                coeffcientOfvariationCheckBox.IsChecked         = configOptionElement.CoeffcientOfvariation.IsChecked;
                minimumValueCheckBox.IsChecked                  = configOptionElement.MinimumValue.IsChecked;
                maximumValueCheckBox.IsChecked                  = configOptionElement.MaximumValue.IsChecked;
                rangeCheckBox.IsChecked                         = configOptionElement.Range.IsChecked;
                // Q1, Q2 and Q3 each have their own entry. No handler in this class links them to
                // Range or Iqr, so each box is saved exactly as the user leaves it.
                q1CheckBox.IsChecked                            = configOptionElement.Q1.IsChecked;
                q2CheckBox.IsChecked                            = configOptionElement.Q2.IsChecked;
                q3CheckBox.IsChecked                            = configOptionElement.Q3.IsChecked;
                relativeVarianceCheckBox.IsChecked              = configOptionElement.RelativeVariance.IsChecked;
                // Iqr is stored apart from Q1 and Q3. Checking it has no effect on the quartile
                // boxes.
                iqrCheckBox.IsChecked                           = configOptionElement.Iqr.IsChecked;
                mssdCheckBox.IsChecked                          = configOptionElement.Mssd.IsChecked;
                skewnessCheckBox.IsChecked                      = configOptionElement.Skewness.IsChecked;
                kurtosisCheckBox.IsChecked                      = configOptionElement.Kurtosis.IsChecked;
                modeCheckBox.IsChecked                          = configOptionElement.Mode.IsChecked;
                // NForMode is saved independently of Mode, so it can stay checked while Mode is
                // unchecked.
                nForModeCheckBox.IsChecked                      = configOptionElement.NForMode.IsChecked;
                sumOfSquaresCheckBox.IsChecked                  = configOptionElement.SumOfSquares.IsChecked;
                // This is the last of the 24 pairs. A new statistic must be added here, in
                // okButton_Click, in defaultButton_Click, and in the None and All handlers. Any of
                // these that lacks the new line will skip that statistic when it shows, saves or
                // resets the boxes.
                deviationSumOfSquaresCheckBox.IsChecked         = configOptionElement.DeviationSumOfSquares.IsChecked;
                //------------------------------------ 設定オプション値を表示 --
            }
            catch (Exception ex)
            {
                // The exception goes only to the class-wide NLog logger. No message is shown to
                // the user.
                log.Error(ex);
                return false;
            }
            // True is returned only when all 24 boxes were filled without an exception.
            return true;
        }//optionValueInit
        #endregion
        #region イベント
        /// --------------------------------------------------------------------
        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        /// <create>2023/06/01</create>
        /// <update>2023/06/01</update>
        /// <hist>2023/06/01 新規作成</hist>
        /// --------------------------------------------------------------------
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            //+++ オプション設定情報を保存
            configOptionElement.TotalCount.IsChecked                    = totalCountCheckBox.IsChecked;
            // The boxes are written back in one pass with no try block. If an entry throws
            // partway, the entries before it are already updated in the caller's object, the later
            // ones are not, and Close is never reached.
            configOptionElement.Mean.IsChecked                          = meanCheckBox.IsChecked;
            configOptionElement.TrimmedMean.IsChecked                   = trimmedMeanCheckBox.IsChecked;
            // The sample standard deviation box goes back to StandardDeviation, the same pairing
            // optionValueInit reads, so a saved value reappears in the same box the next time the
            // window opens.
            configOptionElement.StandardDeviation.IsChecked       = sampleStandardDeviationCheckBox.IsChecked;
            configOptionElement.PopulationStandardDeviation.IsChecked   = populationStandardDeviationCheckBox.IsChecked;
            configOptionElement.StandardError.IsChecked                 = standardErrorCheckBox.IsChecked;
            // The sample variance box is written back to Variance, matching the pairing used when
            // the boxes are filled.
            configOptionElement.Variance.IsChecked                = sampleVarianceCheckBox.IsChecked;
            configOptionElement.PopulationVariance.IsChecked            = populationVarianceCheckBox.IsChecked;
            configOptionElement.CoeffcientOfvariation.IsChecked         = coeffcientOfvariationCheckBox.IsChecked;
            configOptionElement.MinimumValue.IsChecked                  = minimumValueCheckBox.IsChecked;
            configOptionElement.MaximumValue.IsChecked                  = maximumValueCheckBox.IsChecked;
            configOptionElement.Range.IsChecked                         = rangeCheckBox.IsChecked;
            configOptionElement.Q1.IsChecked                            = q1CheckBox.IsChecked;
            configOptionElement.Q2.IsChecked                            = q2CheckBox.IsChecked;
            configOptionElement.Q3.IsChecked                            = q3CheckBox.IsChecked;
            configOptionElement.RelativeVariance.IsChecked              = relativeVarianceCheckBox.IsChecked;
            // Each statistic is saved exactly as its own box shows it. Nothing here makes Iqr
            // depend on the quartile boxes.
            configOptionElement.Iqr.IsChecked                           = iqrCheckBox.IsChecked;
            configOptionElement.Mssd.IsChecked                          = mssdCheckBox.IsChecked;
            configOptionElement.Skewness.IsChecked                      = skewnessCheckBox.IsChecked;
            configOptionElement.Kurtosis.IsChecked                      = kurtosisCheckBox.IsChecked;
            configOptionElement.Mode.IsChecked                          = modeCheckBox.IsChecked;
            configOptionElement.NForMode.IsChecked                      = nForModeCheckBox.IsChecked;
            configOptionElement.SumOfSquares.IsChecked                  = sumOfSquaresCheckBox.IsChecked;
            // After the last write the window closes. Closing runs Window_Closing, whose body is
            // empty, so nothing more is saved or checked on the way out.
            configOptionElement.DeviationSumOfSquares.IsChecked         = deviationSumOfSquaresCheckBox.IsChecked;
            //---------------------------- オプション設定情報を保存

            Close();
        }//okButton_Click

        /// --------------------------------------------------------------------
        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        /// <history>
        /// 2023/06/01 新規作成
        /// </history>
        /// --------------------------------------------------------------------
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes without copying any box back, so every change made since the window
            // opened is lost. For example, if Mean was saved as true and the user clicks None and
            // then Cancel, the caller's Mean.IsChecked stays true and the box shows checked again
            // the next time.
            Close(); //+++ ウィンドウを閉じる +++
        }//cancelButton_Click

        /// <summary>
        /// ウィンドウ閉じる時のイベント
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }//Window_Closing

        /// --------------------------------------------------------------------
        /// <summary>
        /// Defaultボタンクリック
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        /// <create>2023/06/01</create>
        /// <update>2023/06/01</update>
        /// <hist>2023/06/01 新規作成</hist>
        /// --------------------------------------------------------------------
        private void defaultButton_Click(object sender, RoutedEventArgs e)
        {
            //+++ オプション設定情報をデフォルト表示
            totalCountCheckBox.IsChecked                    = configOptionElement.TotalCount.DefaultIsChecked;
            // Default sets each box to the model's DefaultIsChecked value and leaves the saved
            // IsChecked values alone. The defaults are stored only if OK follows; Cancel after
            // Default keeps the earlier choices.
            meanCheckBox.IsChecked                          = configOptionElement.Mean.DefaultIsChecked;
            trimmedMeanCheckBox.IsChecked                   = configOptionElement.TrimmedMean.DefaultIsChecked;
            // The sample standard deviation box takes its default from StandardDeviation, keeping
            // the same pairing as the load and save paths.
            sampleStandardDeviationCheckBox.IsChecked       = configOptionElement.StandardDeviation.DefaultIsChecked;
            populationStandardDeviationCheckBox.IsChecked   = configOptionElement.PopulationStandardDeviation.DefaultIsChecked;
            standardErrorCheckBox.IsChecked                 = configOptionElement.StandardError.DefaultIsChecked;
            // The sample variance box takes its default from Variance.
            sampleVarianceCheckBox.IsChecked                = configOptionElement.Variance.DefaultIsChecked;
            populationVarianceCheckBox.IsChecked            = configOptionElement.PopulationVariance.DefaultIsChecked;
            coeffcientOfvariationCheckBox.IsChecked         = configOptionElement.CoeffcientOfvariation.DefaultIsChecked;
            minimumValueCheckBox.IsChecked                  = configOptionElement.MinimumValue.DefaultIsChecked;
            maximumValueCheckBox.IsChecked                  = configOptionElement.MaximumValue.DefaultIsChecked;
            rangeCheckBox.IsChecked                         = configOptionElement.Range.DefaultIsChecked;
            q1CheckBox.IsChecked                            = configOptionElement.Q1.DefaultIsChecked;
            q2CheckBox.IsChecked                            = configOptionElement.Q2.DefaultIsChecked;
            q3CheckBox.IsChecked                            = configOptionElement.Q3.DefaultIsChecked;
            relativeVarianceCheckBox.IsChecked              = configOptionElement.RelativeVariance.DefaultIsChecked;
            iqrCheckBox.IsChecked                           = configOptionElement.Iqr.DefaultIsChecked;
            mssdCheckBox.IsChecked                          = configOptionElement.Mssd.DefaultIsChecked;
            skewnessCheckBox.IsChecked                      = configOptionElement.Skewness.DefaultIsChecked;
            kurtosisCheckBox.IsChecked                      = configOptionElement.Kurtosis.DefaultIsChecked;
            modeCheckBox.IsChecked                          = configOptionElement.Mode.DefaultIsChecked;
            nForModeCheckBox.IsChecked                      = configOptionElement.NForMode.DefaultIsChecked;
            sumOfSquaresCheckBox.IsChecked                  = configOptionElement.SumOfSquares.DefaultIsChecked;
            // All 24 boxes are reset here. A statistic added elsewhere but not here would keep its
            // current check when Default is pressed.
            deviationSumOfSquaresCheckBox.IsChecked         = configOptionElement.DeviationSumOfSquares.DefaultIsChecked;
            //---------------------------- オプション設定情報をデフォルト表示
        }//defaultButton_Click

        /// --------------------------------------------------------------------
        /// <summary>
        /// Noneボタンクリック
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        /// <create>2023/06/01</create>
        /// <update>2023/06/01</update>
        /// <hist>2023/06/01 新規作成</hist>
        /// --------------------------------------------------------------------
        private void noneButton_Click(object sender, RoutedEventArgs e)
        {
            //+++ オプション設定情報すべてチェックを外す
            totalCountCheckBox.IsChecked                    = false;
            // None only unchecks the boxes. The caller's options are untouched until OK copies
            // these false values into all 24 IsChecked entries.
            meanCheckBox.IsChecked                          = false;
            trimmedMeanCheckBox.IsChecked                   = false;
            sampleStandardDeviationCheckBox.IsChecked       = false;
            populationStandardDeviationCheckBox.IsChecked   = false;
            standardErrorCheckBox.IsChecked                 = false;
            sampleVarianceCheckBox.IsChecked                = false;
            populationVarianceCheckBox.IsChecked            = false;
            coeffcientOfvariationCheckBox.IsChecked         = false;
            minimumValueCheckBox.IsChecked                  = false;
            maximumValueCheckBox.IsChecked                  = false;
            rangeCheckBox.IsChecked                         = false;
            q1CheckBox.IsChecked                            = false;
            q2CheckBox.IsChecked                            = false;
            q3CheckBox.IsChecked                            = false;
            relativeVarianceCheckBox.IsChecked              = false;
            iqrCheckBox.IsChecked                           = false;
            mssdCheckBox.IsChecked                          = false;
            skewnessCheckBox.IsChecked                      = false;
            kurtosisCheckBox.IsChecked                      = false;
            modeCheckBox.IsChecked                          = false;
            nForModeCheckBox.IsChecked                      = false;
            sumOfSquaresCheckBox.IsChecked                  = false;
            // After this line every box is explicitly false, not null, so pressing OK stores false
            // for each statistic.
            deviationSumOfSquaresCheckBox.IsChecked         = false;
            //---------------------------- オプション設定情報すべてチェックを外す
        }//noneButton_Click

        /// --------------------------------------------------------------------
        /// <summary>
        /// Allボタンクリック
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        /// <create>2023/06/01</create>
        /// <update>2023/06/01</update>
        /// <hist>2023/06/01 新規作成</hist>
        /// --------------------------------------------------------------------
        private void allButton_Click(object sender, RoutedEventArgs e)
        {
            //+++ オプション設定情報をすべてチェックを入れて表示
            totalCountCheckBox.IsChecked                    = true;
            // All checks every box but does not save anything. As with None and Default, the
            // result reaches the model only through OK.
            meanCheckBox.IsChecked                          = true;
            trimmedMeanCheckBox.IsChecked                   = true;
            sampleStandardDeviationCheckBox.IsChecked       = true;
            populationStandardDeviationCheckBox.IsChecked   = true;
            standardErrorCheckBox.IsChecked                 = true;
            sampleVarianceCheckBox.IsChecked                = true;
            populationVarianceCheckBox.IsChecked            = true;
            coeffcientOfvariationCheckBox.IsChecked         = true;
            minimumValueCheckBox.IsChecked                  = true;
            maximumValueCheckBox.IsChecked                  = true;
            rangeCheckBox.IsChecked                         = true;
            q1CheckBox.IsChecked                            = true;
            q2CheckBox.IsChecked                            = true;
            q3CheckBox.IsChecked                            = true;
            relativeVarianceCheckBox.IsChecked              = true;
            iqrCheckBox.IsChecked                           = true;
            mssdCheckBox.IsChecked                          = true;
            skewnessCheckBox.IsChecked                      = true;
            kurtosisCheckBox.IsChecked                      = true;
            modeCheckBox.IsChecked                          = true;
            nForModeCheckBox.IsChecked                      = true;
            sumOfSquaresCheckBox.IsChecked                  = true;
            // After this line every box is true. Pressing OK then turns on every statistic in the
            // caller's options, and Cancel discards the change.
            deviationSumOfSquaresCheckBox.IsChecked         = true;
            //------------------- オプション設定情報をすべてチェックを入れて表示
        }//allButton_Click
        /// --------------------------------------------------------------------
        /// <summary>
        /// 右上の×ボタンクリック
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        /// <create>2023/06/01</create>
        /// <update>2023/06/01</update>
        /// <hist>2023/06/01 新規作成</hist>
        /// --------------------------------------------------------------------
        private void xButton_Click(object sender, RoutedEventArgs e)
        {
            // The top-right × button closes the window the same way Cancel and Ctrl+W do: no box
            // is copied back, so the caller's options stay as they were.
            Close(); //+++ ウィンドウを閉じる +++
        }//xButton_Click

        /// --------------------------------------------------------------------
        /// <summary>
        /// Window上でマウスボタンがダウンした時時のイベント
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        /// <create>2023/06/01</create>
        /// <update>2023/06/01</update>
        /// <hist>2023/06/01 新規作成</hist>
        /// --------------------------------------------------------------------
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button press starts a drag. DragMove works only while the left mouse
            // button is down and throws otherwise, so right and middle clicks are left alone.
            if (e.ChangedButton == MouseButton.Left)
            {
                // DragMove moves the window with the pointer and returns when the button is
                // released. This lets the user drag the window by any area that does not handle
                // the mouse press itself.
                this.DragMove();
            }
        }//Window_MouseDown

        /// --------------------------------------------------------------------
        /// <summary>
        /// Window上でキーが押された時のイベント
        /// </summary>
        /// <param name="sender">対象オブジェクト</param>
        /// <param name="e">イベント</param>
        /// <create>2023/06/01</create>
        /// <update>2023/06/01</update>
        /// <hist>2023/06/01 新規作成</hist>
        /// --------------------------------------------------------------------
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            //+++ "ctrl + W"で終了する +++
            if (e.Key == Key.W) //+++ キーが"W"の時 +++
            {
                //+++ 左CtrlキーもしくはRightCtrlキーが押された時 +++
                if (Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) ||
                    Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
                {
                    // Keyboard.IsKeyDown reads the current state of each Ctrl key. W alone does
                    // nothing, while Ctrl+W with either Ctrl key closes the window and, like
                    // Cancel, discards every unsaved box change.
                    Close(); //+++ ウィンドウを閉じる +++
                }
            }
            //------------------------------ "ctrl + W"で終了する ---
        }//Window_KeyDown
        #endregion

        /// <summary>
        /// The body is empty. Checking the total-count box runs no extra logic, and its state
        /// matters only when okButton_Click copies it into TotalCount.IsChecked.
        /// </summary>
        private void totalCountCheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }
    }//DisplayDescriptiveStatisticsOptionWindow
}
