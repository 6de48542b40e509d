using CommonQILibrary.Models;
using QIEngineWrapper.Models;
using System.Collections.Generic;

namespace QI4A
{
    /// <summary>
    /// GageLinearityAndBiasChart
    /// </summary>
    public class GageLinearityAndBiasChartParams
    {
        /// <summary>
        /// Constructors
        /// </summary>
        public GageLinearityAndBiasChartParams()
        {

        }

        /// <summary>
        /// The parameterless constructor leaves every property null. This one stores each argument
        /// as given, with no null check or copy, so the caller's lists stay shared and later edits
        /// to them show up here.
        /// </summary>
        public GageLinearityAndBiasChartParams(GageVariationLinearityOutputContents results, GageLinearityAndBias _configOptionsElement, IList<string> referencValuesData, IList<string> measurementData, string coulmnName)
        {
            Results = results;
            ConfigOptionsElement = _configOptionsElement;
            ReferencValuesData = referencValuesData;
            MeasurementData = measurementData;
            CoulmnName = coulmnName;
        }

        /// <summary>
        /// Chart 결과 값.
        /// </summary>
        public GageVariationLinearityOutputContents Results { get; set; }

        /// <summary>
        /// Chart config 값.
        /// </summary>
        public GageLinearityAndBias ConfigOptionsElement { get; set; }

        /// <summary>
        /// 기준값 데이터.
        /// </summary>
        public IList<string> ReferencValuesData { get; set; }

        /// <summary>
        /// 측정 데이터.
        /// </summary>
        public IList<string> MeasurementData { get; set; }

        /// <summary>
        /// 열 이름.
        /// </summary>
        public string CoulmnName { get; set; }
    }
}
