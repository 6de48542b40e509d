/*
 * Fills the chart option dialog's controls from the saved configuration element, choosing which
 * controls to fill by the current chart type. Variable-data charts (Xbar-R, Xbar-S, X-Rm, Xbar)
 * load eight option values and check states, plus the standard deviation estimate mode and the
 * unbiasing-constants flag. Attribute charts (p, np, u, c, Laney p', Laney u') load only the first
 * four option slots. Any exception raised while loading is logged and reported to the caller as a
 * false result.
 */
using MathNet.Numerics.Distributions;
using OxyPlot.Axes;
using OxyPlot.Annotations;
using OxyPlot.Wpf;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Policy;
using System.Windows;
using System.Windows.Controls;
using unvell.ReoGrid;
using unvell.ReoGrid.DataFormat;
using unvell.ReoGrid.Graphics;
using Microsoft.Win32;
using OxyPlot;
using OxyPlot.Series;
using QIEngineWrapper.Models.Enums;

namespace QI4A
{
    /// <summary>
    /// ControlChartOptionWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ControlChartOptionWindow : Window
    {
        /// <summary>
        /// Returns true when loading finishes without an exception and false when one was caught;
        /// the caller can use this to tell whether the dialog shows the saved settings.
        /// </summary>
        private bool optionValueInit()
        {
            try
            {
                // Chart types not listed in either case group load nothing and still return true,
                // because the switch has no default branch.
                switch (type)
                {
                    case ControlChartType.XbarR:    // Xbar-R
                    case ControlChartType.XbarS:    // Xbar-S
                    case ControlChartType.Xrm:   // X-Rm
                    case ControlChartType.Xbar: // Xbar
                        characteristicItemTextBox.Text = configOptionsElement.CharacteristicItem.Value;

                        testSelectionComboBox.SelectedIndex = Convert.ToInt32(configOptionsElement.TestTypeIndex.Value);

                        kIndex01TextBox.Text = configOptionsElement.Option1.Value;
                        kIndex02TextBox.Text = configOptionsElement.Option2.Value;
                        kIndex03TextBox.Text = configOptionsElement.Option3.Value;
                        kIndex04TextBox.Text = configOptionsElement.Option4.Value;
                        kIndex05TextBox.Text = configOptionsElement.Option5.Value;
                        kIndex06TextBox.Text = configOptionsElement.Option6.Value;
                        kIndex07TextBox.Text = configOptionsElement.Option7.Value;
                        kIndex08TextBox.Text = configOptionsElement.Option8.Value;

                        // Each check state goes through Convert.ToBoolean, so a stored value it
                        // cannot convert throws and jumps to the catch below, leaving the controls
                        // already set above with their new values.
                        optionIndex01CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option1.IsChecked);

                        optionIndex02CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option2.IsChecked);

                        optionIndex03CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option3.IsChecked);

                        optionIndex04CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option4.IsChecked);

                        optionIndex05CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option5.IsChecked);

                        optionIndex06CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option6.IsChecked);

                        optionIndex07CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option7.IsChecked);

                        optionIndex08CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option8.IsChecked);

                        // 標準偏差 のオプション設定読込
                        object estimateMode = configOptionsElement.StandardDeviationEstimateMode.Value;
                        // The mode is applied only when it is boxed as an int; a value of any
                        // other type, including null, leaves the radio buttons as they were.
                        if (estimateMode is int)
                        {
                            // Only the range and pooled modes select a radio button; any other
                            // integer leaves both buttons unchanged.
                            switch ((int)estimateMode)
                            {
                                case (int)QI_STANDARDDEVIATION_ESTIMATE_MODE.QI_STANDARDDEVIATION_ESTIMATE_RANGE:
                                    rBarRadioButton.IsChecked = true;
                                    break;
                                case (int)QI_STANDARDDEVIATION_ESTIMATE_MODE.QI_STANDARDDEVIATION_ESTIMATE_POOL:
                                    pooledRadioButton.IsChecked = true;
                                    break;
                            }

                        }
                        // This branch only ever checks the box and never clears it, so when the
                        // stored flag is false the checkbox keeps whatever state it already had.
                        if (Convert.ToBoolean(configOptionsElement.UseUBCForStandardDeviation.IsChecked))
                        {
                            useUnbiasingConstantsCheckBox.IsChecked = true;
                        }
                        break;
                    case ControlChartType.P: // p管理図
                    case ControlChartType.NP: // np管理図
                    case ControlChartType.U: // u管理図
                    case ControlChartType.C: // c管理図
                    case ControlChartType.LaneyP: // Laney p'管理図
                    case ControlChartType.LaneyU: // Laney u'管理図
                        // Attribute charts use only Option1 to Option4, so the fifth to eighth
                        // text boxes and checkboxes are left untouched for these types.
                        characteristicItemTextBox.Text = configOptionsElement.CharacteristicItem.Value;

                        testSelectionComboBox.SelectedIndex = Convert.ToInt32(configOptionsElement.TestTypeIndex.Value);

                        kIndex01TextBox.Text = configOptionsElement.Option1.Value;
                        kIndex02TextBox.Text = configOptionsElement.Option2.Value;
                        kIndex03TextBox.Text = configOptionsElement.Option3.Value;
                        kIndex04TextBox.Text = configOptionsElement.Option4.Value;

                        optionIndex01CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option1.IsChecked);

                        optionIndex02CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option2.IsChecked);

                        optionIndex03CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option3.IsChecked);

                        optionIndex04CheckBox.IsChecked = Convert.ToBoolean(configOptionsElement.Option4.IsChecked);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the dialog may stay partly filled:
                // for example, a failure on Option3's check state leaves the text boxes and the
                // first two checkboxes loaded.
                log.Error(ex);

                return false;
            }

            return true;
        }
    }
}
