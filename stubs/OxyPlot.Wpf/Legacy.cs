// What the project's code expects from OxyPlot 2.0 that OxyPlot.Core 2.2 moved or removed,
// carried by this stand-in so the project's lines stay as they are:
// - the legend enums under their 2.0 names (OxyPlot.LegendPosition, .LegendPlacement,
//   .LegendOrientation; in 2.2 they are in OxyPlot.Legends), used by Plot and PlotModel below;
// - PlotModel's 2.0 legend properties (LegendFont, LegendPosition, ...): in 2.2 a PlotModel
//   shows a legend only through an OxyPlot.Legends.Legend in its Legends; these extension
//   properties read and write that legend (adding one on first use);
// - OxyPlot.Series.ColumnItem (removed in 2.1): the value and category of a column of a
//   ColumnSeries.
using System;
using System.Linq;
using OxyPlot.Legends;

namespace OxyPlot
{
    public enum LegendPosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        LeftTop,
        LeftMiddle,
        LeftBottom,
        RightTop,
        RightMiddle,
        RightBottom
    }

    public enum LegendPlacement
    {
        Inside,
        Outside
    }

    public enum LegendOrientation
    {
        Horizontal,
        Vertical
    }

    public static class PlotModelLegendExtensions
    {
        extension(PlotModel model)
        {
            public OxyColor LegendTextColor
            {
                get => GetLegend(model).LegendTextColor;
                set => GetLegend(model).LegendTextColor = value;
            }

            public OxyColor LegendTitleColor
            {
                get => GetLegend(model).LegendTitleColor;
                set => GetLegend(model).LegendTitleColor = value;
            }

            public string LegendFont
            {
                get => GetLegend(model).LegendFont;
                set => GetLegend(model).LegendFont = value;
            }

            public double LegendFontSize
            {
                get => GetLegend(model).LegendFontSize;
                set => GetLegend(model).LegendFontSize = value;
            }

            public LegendPlacement LegendPlacement
            {
                get => Convert<LegendPlacement>(GetLegend(model).LegendPlacement);
                set => GetLegend(model).LegendPlacement = Convert<Legends.LegendPlacement>(value);
            }

            public LegendPosition LegendPosition
            {
                get => Convert<LegendPosition>(GetLegend(model).LegendPosition);
                set => GetLegend(model).LegendPosition = Convert<Legends.LegendPosition>(value);
            }

            public LegendOrientation LegendOrientation
            {
                get => Convert<LegendOrientation>(GetLegend(model).LegendOrientation);
                set => GetLegend(model).LegendOrientation = Convert<Legends.LegendOrientation>(value);
            }

            public double LegendSymbolLength
            {
                get => GetLegend(model).LegendSymbolLength;
                set => GetLegend(model).LegendSymbolLength = value;
            }
        }

        private static Legend GetLegend(PlotModel model)
        {
            Legend legend = model.Legends.OfType<Legend>().FirstOrDefault();
            if (legend == null)
            {
                legend = new Legend();
                model.Legends.Add(legend);
            }
            return legend;
        }

        // The same-named member of the other enum.
        private static TTo Convert<TTo>(Enum value) where TTo : struct =>
            (TTo)Enum.Parse(typeof(TTo), value.ToString());
    }
}

namespace OxyPlot.Series
{
    public class ColumnItem
    {
        public ColumnItem(double value, int categoryIndex = -1)
        {
            Value = value;
            CategoryIndex = categoryIndex;
        }

        public double Value { get; set; }

        public int CategoryIndex { get; set; }
    }
}
