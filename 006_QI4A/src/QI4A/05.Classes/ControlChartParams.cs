namespace QI4A
{
    public class ControlChartParams
    {
        public ControlChartParams() { }

        public ControlChartParams(
            ControlChartType _type,
            ControlChartNormalityTestCapabilityAnalysisNormalCallerType callerType,
            dynamic _configElement,
            dynamic _configOptionsElement,
            ResultControlChartLineSeries _resultA,
            ResultControlChartLineSeries _resultB = null
        )
        {
            Type = _type;
            CallerType = callerType;
            ConfigElement = _configElement;
            ConfigOptionsElement = _configOptionsElement;
            ResultA = _resultA;
            ResultB = _resultB;
        }

        public ControlChartType                                     Type { get; set; }
        public ControlChartNormalityTestCapabilityAnalysisNormalCallerType CallerType { get; set; }
        public dynamic                                              ConfigElement { get; set; }
        public dynamic                                              ConfigOptionsElement { get; set; }
        public ResultControlChartLineSeries                         ResultA { get; set; }
        public ResultControlChartLineSeries                         ResultB { get; set; }
    }
}
