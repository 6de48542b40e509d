/*
 * Part of a WPF user control that picks how defect rates are scaled and then styles the capability
 * result panels. setPpmPNum reads the display option and the results to set the shared ppmFactor
 * field. setUIelement reads that field to choose PPM or percent labels, so setPpmPNum must run
 * first for the labels to match the scale. setUIelement also recolors text and borders, shrinks
 * fonts for one caller and hides grids for one-sided analysis.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Expression.Drawing.Core;
using System.Windows.Media.Effects;
using System.Timers;
using System.Windows.Interop;
using System.Windows.Shell;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using unvell.ReoGrid;
using unvell.ReoGrid.Events;
using System.Windows.Controls.Primitives;

namespace QI4A
{
    /// <summary>
    /// CapabilityAnalysisNormalChartUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class CapabilityAnalysisNormalChartUserControl : UserControl
    {
        /// <summary>
        /// Sets ppmFactor from the display option; results is dynamic, so a missing
        /// Performace.Observed.Total member fails only at runtime.
        /// </summary>
        private void setPpmPNum(dynamic results)
        {
            int display = this.configOptionsElement.Display.Value;
            // Display 0 picks the scale from the data, 1 forces 10000 and 2 forces 1; any other
            // value leaves ppmFactor as it was.
            if (display == 0)
            {
                // Example: an observed total of 0.5 is below 1, so the factor becomes 10000; a
                // total of 3 gives 1.
                if (Convert.ToDouble(results.Performace.Observed.Total) < 1)
                {
                    this.ppmFactor = 10000;
                }
                else
                {
                    this.ppmFactor = 1;
                }
            }
            else if ((display == 1))
            {
                this.ppmFactor = 10000;
            }else 
            if ((display == 2))
            {
                this.ppmFactor = 1;
            }
        }

        private void setUIelement(ControlChartNormalityTestCapabilityAnalysisNormalCallerType callerType)
        {
            // Every TextBlock found under the five result panels gets the same subtitle brush.
            var brush = ResourceManager.IndigoSubTitleBrush;
            topGrid.Background = ResourceManager.IndigoBackGroundBrush;
            foreach (TextBlock textBlock in MainWindow.FindVisualChildren<TextBlock>(processDataStackPanel))
            {
                textBlock.Foreground = brush;
            }
            foreach (TextBlock textBlock in MainWindow.FindVisualChildren<TextBlock>(overallCapabilityStackPanel))
            {
                textBlock.Foreground = brush;
            }
            foreach (TextBlock textBlock in MainWindow.FindVisualChildren<TextBlock>(overallCapabilityBenchStackPanel))
            {
                textBlock.Foreground = brush;
            }
            foreach (TextBlock textBlock in MainWindow.FindVisualChildren<TextBlock>(performanceStackPanel))
            {
                textBlock.Foreground = brush;
            }
            foreach (TextBlock textBlock in MainWindow.FindVisualChildren<TextBlock>(conclusionDataStackPanel))
            {
                textBlock.Foreground =brush;
            }
            // Borders are searched under topGrid, which covers more than the panels above.
            foreach (Border border in MainWindow.FindVisualChildren<Border>(topGrid))
            {
                border.BorderBrush = ResourceManager.IndigoBorderBrush;
            }
            // The single-view wizard gets a smaller base font of 9, and the named header blocks
            // get 10.
            if (callerType== ControlChartNormalityTestCapabilityAnalysisNormalCallerType.spcWizardSingleView)
            {
                this.FontSize = 9;
                textBlock.FontSize = 10;
                textBlock36.FontSize = 10;
                textBlock_Copy.FontSize = 10;
                textBlock8.FontSize = 10;
                textBlock35.FontSize = 10;
                textBlock8_Copy.FontSize = 10;
                textBlock8_Copy1.FontSize = 10;
            }
            // Only a factor of exactly 10000 shows PPM labels; any other value shows percent
            // labels.
            if ( this.ppmFactor == 10000){
                textBlock30.Text = "PPM < LSL";
                textBlock31.Text = "PPM > USL";
                textBlock32.Text = "PPM Total";
            }
            else
            {
                textBlock30.Text = "% < LSL";
                textBlock31.Text = "% > USL";
                textBlock32.Text = "% Total";
            }
            // One-sided analysis only collapses these grids here; nothing in this method makes
            // them visible again.
            if (type == CapabilityAnalysisType.OneSide)
            {
                stDevOverallGrid.Visibility = Visibility.Collapsed;
                stDevWithinGrid.Visibility = Visibility.Collapsed;
                ocPpBenchGrid.Visibility = Visibility.Collapsed;
                pcZBenchGrid.Visibility = Visibility.Collapsed;
                pcZLSLGrid.Visibility = Visibility.Collapsed;
                pcZUSLGrid.Visibility = Visibility.Collapsed;
                ppmExpectedWithinGrid.Visibility = Visibility.Collapsed;
            }
        }
    }
}
