/*
 * Measurement holds the same three per-method GageRnRStudyOption properties as GageRnRStudy,
 * without the common data columns.
 */
namespace CommonQILibrary.Models
{
    public class MSAWizard
    {
        public Measurement Measurement { get; set; }
    }
    public class Measurement
    {
        public GageRnRStudyOption GageRnRStudyAnovaOption { get; set; }
        public GageRnRStudyOption GageRnRStudyXbarAndROption { get; set; }
        public GageRnRStudyOption GageRnRStudyNestedAnovaOption { get; set; }
    }
}
