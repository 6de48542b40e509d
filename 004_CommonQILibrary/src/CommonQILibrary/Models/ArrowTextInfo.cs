/*
 * Plain data holder for a titled tree of text with an effect string: one level-1 block plus lists
 * of level-2 and level-3 entries, which add one or two int index fields. The containers start
 * non-null, but every inner text list starts null.
 */
using System.Collections.Generic;

namespace CommonQILibrary.Models
{
    /// <summary>
    /// 트리뷰 모습
    /// </summary>
    public class ArrowTextInfo
    {
        public string title;
        public Level1TextInfo level1TextInfo { get; set; } = new Level1TextInfo();
        public IList<Level2TextInfo> level2TextInfo { get; set; } = new List<Level2TextInfo>();
        public IList<Level3TextInfo> level3TextInfo { get; set; } = new List<Level3TextInfo>();

        public string effect;
    }

    public class Level1TextInfo
    {
        public IList<string> text;
    }

    public class Level2TextInfo
    {
        public int level1Index;
        public IList<string> text;
    }

    public class Level3TextInfo
    {
        public int level1Index;
        public int level2Index;
        public IList<string> text;
    }
}
