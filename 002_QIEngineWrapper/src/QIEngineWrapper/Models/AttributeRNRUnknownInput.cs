/*
 * Request with no KnownStandard list: appraisers, attributes, samples and success values as string
 * lists, plus one Tolerance string.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
    public class AttributeRNRUnknownInput
    {
        public IList<string> Appraisers { get; set; }
        public IList<string> Attributes { get; set; }
        public IList<string> Samples { get; set; }
        public IList<string> SuccessValue { get; set; }

        public string Tolerance { get; set; }

    }
}
