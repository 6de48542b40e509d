/*
 * GraphSummary holds title, characteristic and confidence options. IsCheckedOption stores a bool?
 * so a flag can be true, false or unset.
 */
using System;

namespace CommonQILibrary.Models
{
    public class GraphSummary
    {
        public Option TitleText { get; set; }
        public Option CharacteristicItem { get; set; }
        public Option ConfidenceLevel { get; set; }
    }
    public class IsCheckedOption
    {
        public Nullable<bool> IsChecked { get; set; }
    }
}
