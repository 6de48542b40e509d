/*
 * Groups window inputs as OptionDefaultValue properties: input type, subgroup size, single- and
 * multi-column data, lower and upper spec, and a column-data entry, with no logic.
 */
namespace CommonQILibrary.Models
{
    public class NormalWindow
    {
        public OptionDefaultValue InputTypeIndex { get; set; }
        public OptionDefaultValue SubGroupSize { get; set; }
        public OptionDefaultValue SingleColumnDatas { get; set; }
        public OptionDefaultValue MultiColumnDatas { get; set; }
        public OptionDefaultValue LowerSpec { get; set; }
        public OptionDefaultValue UpperSpec { get; set; }
        public OptionDefaultValue ColumnDatas { get; set; }
    }
}
