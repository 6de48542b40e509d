/*
 * Holds cause-and-effect settings: a window with title and effect text, and three fixed branch
 * levels that each carry one BranchText value; adding a level means adding a property here.
 */
namespace CommonQILibrary.Models
{
    public class CauseAndEffect
    {
        public CaeWindow CaeWindow { get; set; }
        public CaeBranch CaeBranch { get; set; }
    }
    public class CaeBranch
    {
        public LevelBranch Level1Branch { get; set; }
        public LevelBranch Level2Branch { get; set; }
        public LevelBranch Level3Branch { get; set; }
    }
    public class LevelBranch
    {
        public OptionDefaultValue BranchText { get; set; }
    }
    public class CaeWindow
    {
        public OptionDefaultValue Title { get; set; }
        public OptionDefaultValue Effect { get; set; }
    }
}
