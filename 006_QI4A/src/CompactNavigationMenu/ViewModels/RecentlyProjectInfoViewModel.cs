/*
 * Wraps one RecentlyProjectInfo value in a settable view-model property.
 */
using QI4A;

namespace CompactNavigationMenu.ViewModels
{
    public class RecentlyProjectInfoViewModel
    {
        public RecentlyProjectInfo RecentlyProjectInfo { get; set; }


    }
}
