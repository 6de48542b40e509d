/*
 * Holds a confidence level and a list of values, both carried as strings.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class BasicStatisticsInput
    {
        public string ConfidenceLevel { get; set; }

        public IList<string> Values { get; set; }
    }
}
