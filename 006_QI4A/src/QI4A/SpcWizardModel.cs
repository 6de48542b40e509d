/*
 * Holds mutable state for the SPC workflow: the chart, capability and non-normal distribution
 * choices, the raw data strings, the user input, and one output object per analysis. Every field
 * is public so any step can read or replace it.
 */
using QIEngineWrapper.Models;
using QIEngineWrapper.Models.Enums;
using System.Collections.Generic;

namespace QI4A
{
    public sealed class SpcWizardModel
    {
        /// <summary>
        /// Both control-chart results start null until something assigns them.
        /// </summary>
        public ResultControlChartLineSeries controlChartResultA;
        public ResultControlChartLineSeries controlChartResultB;

        /// <summary>
        /// The enum fields start at their zero value until a choice is stored.
        /// </summary>
        public ControlChartType controlChartType;
        public CapabilityAnalysisType capabilityAnalysisType;
        public  QI_DISTIBUTION_CODE nonnormalDistributionType;

        /// <summary>
        /// Collections and output objects start as empty instances, so callers never see null here
        /// before an analysis runs.
        /// </summary>
        public IList<string> dataList = new List<string>();
        public BasicStatisticsNormalityTestWindow.UserInput userInput = new BasicStatisticsNormalityTestWindow.UserInput();


        public BoxCoxTransformOutputContents boxCoxTransformOutputContents = new BoxCoxTransformOutputContents();
        public DistributionTestNormalOutputContents distributionTestNormalOutputContents = new DistributionTestNormalOutputContents();
        public ProcessCapabilityNonnormalOutputContents processCapabilityNonnormalOutputContents = new ProcessCapabilityNonnormalOutputContents();
        public IList<string> capabilityAnalysisNormalDataList = new List<string>();
        public ProcessCapabilityNormalOutputContents processCapabilityNormalOutputContents = new ProcessCapabilityNormalOutputContents();
        /// <summary>
        /// A separate normality-test result from the one on the line above, so the two results do
        /// not overwrite each other.
        /// </summary>
        public DistributionTestNormalOutputContents capabilityAnalysisNormalDistributionTestNormalOutputContents = new DistributionTestNormalOutputContents();

    }
}
