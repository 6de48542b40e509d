/*
 * Holds the inputs for a Box-Cox transform: a value list and loop and subgroup settings as
 * strings, with UseRoundedValue as an int.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class BoxCoxTransformInput
    {
        public string MinDifferenceBetweenLoop { get; set; }
        public string SubgroupSize { get; set; }

        public int UseRoundedValue { get; set; }

        public IList<string> Values { get; set; }
    }
}
