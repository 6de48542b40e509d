/*
 * Plot point for OxyPlot: the library reads coordinates through GetDataPoint, while bounds,
 * percent, axis titles and a name travel with the item for other consumers.
 */
using OxyPlot;

namespace QI4A
{
    public class QdaDataPoint : IDataPointProvider
    {
        /// <summary>
        /// Optional values default to 0 for the numbers and "" for the strings.
        /// </summary>
        public QdaDataPoint(double x, double y, double lowerBound = 0, double upperBound = 0, double percent = 0, string xAxisTitle = "", string yAxisTitle="", string name = "")
        {
            X = x;
            Y = y;
            this.lowerBound = lowerBound;
            this.upperBound = upperBound;
            this.percent = percent;
            this.xAxisTitle = xAxisTitle;
            this.yAxisTitle = yAxisTitle;    
            this.name = name;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double lowerBound { get; set; }

        public double upperBound { get; set; }

        public double percent { get; set; }
        public string xAxisTitle { get; set; }
        public string yAxisTitle { get; set; }
        public string name { get; set; }


        /// <summary>
        /// Only X and Y go into the returned DataPoint; the other properties are left out.
        /// </summary>
        public DataPoint GetDataPoint()
        {
            return new DataPoint(X, Y);
        }
    }
}
