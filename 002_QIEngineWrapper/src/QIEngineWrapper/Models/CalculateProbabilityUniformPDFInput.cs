/*
 * Holds inputs for a uniform PDF call: the value list and the minimum and maximum bounds as
 * strings, with CalculateMode and DistributionCode as ints.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityUniformPDFInput
    {
        public int CalculateMode { set; get; }

        public string DecimalPlace { get; set; }

        public int DistributionCode { set; get; }

        public string MaxValue { set; get; }
        public string MinValue { set; get; }
        public IList<string> Values { get; set; }
    }
}
