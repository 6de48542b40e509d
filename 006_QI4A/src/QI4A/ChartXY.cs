/*
 * Keeps a rectangle's x and y bounds together with the width and height derived from them, and the
 * setter is the only way to change any of them.
 */
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Annotations;

namespace QI4A
{
    public class ChartXY
    {
        public double xMin { get; private set; }
        public double xMax { get; private set; }
        public double yMin { get; private set; }
        public double yMax { get; private set; }
        public double width { get; private set; }
        public double height { get; private set; }

        public ChartXY(double xMin = 0, double xMax = 0, double yMin = 0, double yMax = 0)
        {
            set(xMin, xMax, yMin, yMax);
        }

        /// <summary>
        /// Width and height are recomputed from the new bounds on every call, so they never drift
        /// from them. For example, xMin 2 and xMax 10 give width 8, and reversed bounds give a
        /// negative size.
        /// </summary>
        public void set(double xMin, double xMax, double yMin, double yMax)
        {
            this.xMin = xMin;
            this.xMax = xMax;
            this.yMin = yMin;
            this.yMax = yMax;
            width = xMax - xMin;
            height = yMax - yMin;
        }
    }
}
