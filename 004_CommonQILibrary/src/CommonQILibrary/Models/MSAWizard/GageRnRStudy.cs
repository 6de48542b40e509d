/*
 * Models Gage RnR study settings: common data columns for part numbers, operators and
 * measurements, plus one GageRnRStudyOption per method (ANOVA, Xbar and R, nested ANOVA).
 * GageStudy only wraps the study.
 */
namespace CommonQILibrary.Models
{
    public class GageStudy
    {
        public GageRnRStudy GageRnRStudy { get; set; }
    }
    public class GageRnRStudy
    {
        public GageRnRStudyCommon GageRnRStudyCommon { get; set; }
        public GageRnRStudyOption GageRnRStudyAnovaOption { get; set; }
        public GageRnRStudyOption GageRnRStudyXbarAndROption { get; set; }
        public GageRnRStudyOption GageRnRStudyNestedAnovaOption { get; set; }
    }
    /// <summary>
    /// Its four properties match the GageRnRStudyOptionElementType members by name, though in a
    /// different order.
    /// </summary>
    public class GageRnRStudyOption
    {
        public OptionDefaultValue StudyVariation { get; set; }
        public OptionDefaultValue RemoveInteraction { get; set; }
        public OptionDefaultValue Tolerance { get; set; }
        public OptionDefaultValue Title { get; set; }
    }
    public class GageRnRStudyCommon
    {
        public OptionDefaultValue PartNumbers { get; set; }
        public OptionDefaultValue Operators { get; set; }
        public OptionDefaultValue MeasurementData { get; set; }
    }
}
