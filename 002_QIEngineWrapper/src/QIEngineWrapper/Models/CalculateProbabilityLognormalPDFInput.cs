/*
 * Holds inputs for a lognormal PDF call: the value list, a location, lnXMean and
 * lnXStandardDeviation as strings, with CalculateMode and DistributionCode as ints.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityLognormalPDFInput
    {
        public int CalculateMode { set; get; }

        public string DecimalPlace { get; set; }

        public int DistributionCode { set; get; }

        public string Location { get; set; }
        public IList<string> Values { get; set; }
        public string lnXMean { get; set; }
        public string lnXStandardDeviation { get; set; }
    }
}
