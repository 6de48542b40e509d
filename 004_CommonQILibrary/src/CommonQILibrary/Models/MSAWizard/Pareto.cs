/*
 * Holds Pareto settings: axis, pie-chart, attribute and percent label texts, and one title for
 * one-data input and two for two-data input. The combo-box index and count are IntegerOption, and
 * the attribute value has a text plus a checked-and-default option.
 */
namespace CommonQILibrary.Models
{
    public class Pareto
    {
        public OptionDefaultValue HorizontalText { get; set; }
        public OptionDefaultValue VerticalText { get; set; }
        public OptionDefaultValue PieChartText { get; set; }
        public OptionDefaultValue AttributeText { get; set; }
        public OptionDefaultValue EtcPercentText { get; set; }
        public OptionDefaultValue OneDataTitleText { get; set; }
        public OptionDefaultValue twoDataTitleText1 { get; set; }
        public OptionDefaultValue twoDataTitleText2 { get; set; }
        public IntegerOption PercentCountComboBoxSelectedIndex { get; set; }
        public IntegerOption EtcCountData { get; set; }
        public OptionDefaultValue AttributeValueText { get; set; }
        public OptionIsCheckedDefaultValue AttributeValueChecked { get; set; }
    }
}
