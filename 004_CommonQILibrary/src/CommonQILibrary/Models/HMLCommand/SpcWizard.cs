/*
 * Models SPC wizard settings in two parts: a window part for data input and spec limits, and an
 * options part for target, display, chart type, title and related choices. SpcWizard only pairs
 * the two, and none of the classes has logic.
 */
namespace CommonQILibrary.Models
{
    public class SpcWizard
    {
        public SpcWizardWindow SpcWizardWindow { get; set; }
        public SpcWizardOptions SpcWizardOptions { get; set; }
    }
   
    public class SpcWizardOptions
    {
        public OptionDefaultValue Target { get; set; }
        public OptionDefaultValue K { get; set; }
        public IntegerOption Display { get; set; }
        public IntegerOption ControlChartType { get; set; }
        public Option CharacteristicItem { get; set; }
        public OptionDefaultValue Title { get; set; }
        public IntegerOption OverOneStandardDeviationMode { get; set; }
        public IntegerOption EqualToOneStandardDeviationMode { get; set; }
        public OptionDefaultValue UseMovingRangeOfLength { get; set; }
        public OptionDefaultValue UbcForOverall { get; set; }
        public OptionDefaultValue UbcForWithin { get; set; }
    }
    public class SpcWizardWindow
    {
        public OptionDefaultValue InputTypeIndex { get; set; }
        /// <summary>
        /// Unlike NormalWindow, this class stores the subgroup size and the data-size choice as
        /// IntegerOption rather than OptionDefaultValue.
        /// </summary>
        public IntegerOption DataSizeBySubgroup { get; set; }
        public IntegerOption SubGroupSize { get; set; }
        public OptionDefaultValue SingleColumnDatas { get; set; }
        public OptionDefaultValue MultiColumnDatas { get; set; }
        public OptionDefaultValue LowerSpec { get; set; }
        public OptionDefaultValue UpperSpec { get; set; }
    }
}
