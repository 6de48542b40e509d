/*
 * Supplies the kappa block that AttributeRNRUnknownOutputBetweenAppraisers references. Cohen holds
 * two independent lists, pairwise Combination kappas and per-ResponseCombination observed and
 * expected counts, while Fleiss holds a flat list of rows with Kappa, SEKappa, Z and P. All leaves
 * are strings and all references start null, so readers must null-check and parse.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
    public class AttributeRNRUnknownOutputAppraiserCombination
    {
        public string Combination { get; set; }

        public string Kappa { get; set; }

    }

    public class AttributeRNRUnknownOutputAppraiserResponseCombination
    {
        public string ExpectationCount { get; set; }

        public string ObservationCount { get; set; }

        public string ResponseCombination { get; set; }

    }

    public class AttributeRNRUnknownOutputCohen
    {
        public IList<AttributeRNRUnknownOutputAppraiserCombination> AppraiserCombinations { get; set; }

        public IList<AttributeRNRUnknownOutputAppraiserResponseCombination> AppraiserResponseCombinations { get; set; }

    }

    /// <summary>
    /// Same members as Response4 in the Unknown output file but a separate type; here the rows are
    /// not grouped by appraiser.
    /// </summary>
    public class AttributeRNRUnknownOutputResponse
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    public class AttributeRNRUnknownOutputFleiss
    {
        public IList<AttributeRNRUnknownOutputResponse> Response { get; set; }

    }

    public class AttributeRNRUnknownOutputKappaStatistics
    {
        public AttributeRNRUnknownOutputCohen Cohen { get; set; }

        public AttributeRNRUnknownOutputFleiss Fleiss { get; set; }

    }

}
