/*
 * Holds inputs for an exponential PDF call: the value list, decimal places and the rate, location
 * and scale parameters as strings, with CalculateMode and DistributionCode as ints.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class CalculateProbabilityExponentialPDFInput
    {
        public int CalculateMode { set; get; }

        public string DecimalPlace { get; set; }

        public int DistributionCode { set; get; }
        public string FailureRate { get; set; }
        public string Location { get; set; }
        public string Scale { get; set; }

        public IList<string> Values { get; set; }

    }
}
