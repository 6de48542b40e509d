/*
 * Holds inputs for a normal inverse CDF call, with the same properties as the normal CDF input:
 * strings for values, mean and standard deviation, and two int codes.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityNormalInverseCDFInput
    {
        public  int CalculateMode { set; get; }

        public string DecimalPlace { get; set; }

        public int DistributionCode { set; get; }

        public string Mean { set; get; }

        public string StandardDeviation { set; get; }

        public IList<string> Values { get; set; }
    }
}
