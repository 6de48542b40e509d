/*
 * Defines the result tree for the known-standard signal case: AttributeRNRKnownSignalOutput adds
 * Contents to RootOutput, and Contents holds the same seven sections as the known-standard output
 * plus an eighth, SignalDetection. Every class here copies its known-standard counterpart member
 * by member under a KnownSignal prefix, but the types are unrelated to the compiler, so code
 * written against AttributeRNRKnownOutputAccuracy cannot take
 * AttributeRNRKnownSignalOutputAccuracy without a copy or a second overload. Leaves are strings
 * and references start null, so each hop down the tree needs a null check and each figure needs
 * parsing.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
    /// <summary>
    /// Per-appraiser row of the signal Accuracy section; Name matches rows elsewhere only by string
    /// equality.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiser
    {
        public string Count { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

    }

    /// <summary>
    /// Accuracy total with four text members; r is lower-case as it stands, unlike its siblings.
    /// </summary>
    public class AttributeRNRKnownSignalOutputTotal
    {
        public string ConfidenceRate { get; set; }

        public string N { get; set; }

        public string Value { get; set; }

        public string r { get; set; }

    }

    /// <summary>
    /// The list and the Total are independent; either, both or neither may be set.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAccuracy
    {
        public IList<AttributeRNRKnownSignalOutputAppraiser> Appraisers { get; set; }

        public AttributeRNRKnownSignalOutputTotal Total { get; set; }

    }

    /// <summary>
    /// One flat Fleiss row per ResponseValue; its members repeat in Response2, Response3 and
    /// Response4 of this tree.
    /// </summary>
    public class AttributeRNRKnownSignalOutputResponse
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    /// <summary>
    /// Rows sit directly in the list here, with no appraiser grouping.
    /// </summary>
    public class AttributeRNRKnownSignalOutputFleiss
    {
        public IList<AttributeRNRKnownSignalOutputResponse> Response { get; set; }

    }

    /// <summary>
    /// Only Fleiss is present in the all-appraisers kappa block; Cohen lives in KappaStatistics2
    /// and KappaStatistics3.
    /// </summary>
    public class AttributeRNRKnownSignalOutputKappaStatistics
    {
        public AttributeRNRKnownSignalOutputFleiss Fleiss { get; set; }

    }

    /// <summary>
    /// A single agreement record for all appraisers, not a list.
    /// </summary>
    public class AttributeRNRKnownSignalOutputResponseAgreement
    {
        public string CILB { get; set; }

        public string CIUB { get; set; }

        public string Inspected { get; set; }

        public string Matched { get; set; }

        public string Percent { get; set; }

    }

    public class AttributeRNRKnownSignalOutputAllAppraisersVsStandard
    {
        public AttributeRNRKnownSignalOutputKappaStatistics KappaStatistics { get; set; }

        public AttributeRNRKnownSignalOutputResponseAgreement ResponseAgreement { get; set; }

    }

    /// <summary>
    /// Same members as the Accuracy appraiser row, but reserved for AlphaError.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiser2
    {
        public string Count { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

    }

    /// <summary>
    /// AlphaError total with Np and Value.
    /// </summary>
    public class AttributeRNRKnownSignalOutputTotal2
    {
        public string Np { get; set; }

        public string Value { get; set; }

    }

    public class AttributeRNRKnownSignalOutputAlphaError
    {
        public IList<AttributeRNRKnownSignalOutputAppraiser2> Appraisers { get; set; }

        public AttributeRNRKnownSignalOutputTotal2 Total { get; set; }

    }

    /// <summary>
    /// BetaError twin of Appraiser2.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiser3
    {
        public string Count { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

    }

    /// <summary>
    /// BetaError total, using Nq where Total2 uses Np.
    /// </summary>
    public class AttributeRNRKnownSignalOutputTotal3
    {
        public string Nq { get; set; }

        public string Value { get; set; }

    }

    public class AttributeRNRKnownSignalOutputBetaError
    {
        public IList<AttributeRNRKnownSignalOutputAppraiser3> Appraisers { get; set; }

        public AttributeRNRKnownSignalOutputTotal3 Total { get; set; }

    }

    /// <summary>
    /// One Combination label with its Kappa value as text.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiserCombination
    {
        public string Combination { get; set; }

        public string Kappa { get; set; }

    }

    /// <summary>
    /// Count pair for one ResponseCombination; ExpectationCount and ObservationCount arrive as text
    /// and need parsing before they can be compared.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiserResponseCombination
    {
        public string ExpectationCount { get; set; }

        public string ObservationCount { get; set; }

        public string ResponseCombination { get; set; }

    }

    /// <summary>
    /// The two Cohen lists have no shared key in the type, so pairing an entry of one with an entry
    /// of the other is left to the reader.
    /// </summary>
    public class AttributeRNRKnownSignalOutputCohen
    {
        public IList<AttributeRNRKnownSignalOutputAppraiserCombination> AppraiserCombinations { get; set; }

        public IList<AttributeRNRKnownSignalOutputAppraiserResponseCombination> AppraiserResponseCombinations { get; set; }

    }

    public class AttributeRNRKnownSignalOutputResponse2
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    public class AttributeRNRKnownSignalOutputFleiss2
    {
        public IList<AttributeRNRKnownSignalOutputResponse2> Response { get; set; }

    }

    /// <summary>
    /// BetweenAppraisers is the only section here whose kappa block has Cohen alongside a flat
    /// Fleiss list.
    /// </summary>
    public class AttributeRNRKnownSignalOutputKappaStatistics2
    {
        public AttributeRNRKnownSignalOutputCohen Cohen { get; set; }

        public AttributeRNRKnownSignalOutputFleiss2 Fleiss { get; set; }

    }

    /// <summary>
    /// Identical in shape to ResponseAgreement, kept as its own type.
    /// </summary>
    public class AttributeRNRKnownSignalOutputResponseAgreement2
    {
        public string CILB { get; set; }

        public string CIUB { get; set; }

        public string Inspected { get; set; }

        public string Matched { get; set; }

        public string Percent { get; set; }

    }

    public class AttributeRNRKnownSignalOutputBetweenAppraisers
    {
        public AttributeRNRKnownSignalOutputKappaStatistics2 KappaStatistics { get; set; }

        public AttributeRNRKnownSignalOutputResponseAgreement2 ResponseAgreement { get; set; }

    }

    /// <summary>
    /// Twin of AppraiserCombination, used under EachAppraiserVsStandard.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiserCombination2
    {
        public string Combination { get; set; }

        public string Kappa { get; set; }

    }

    public class AttributeRNRKnownSignalOutputAppraiserResponseCombination2
    {
        public string ExpectationCount { get; set; }

        public string ObservationCount { get; set; }

        public string ResponseCombination { get; set; }

    }

    public class AttributeRNRKnownSignalOutputCohen2
    {
        public IList<AttributeRNRKnownSignalOutputAppraiserCombination2> AppraiserCombinations { get; set; }

        public IList<AttributeRNRKnownSignalOutputAppraiserResponseCombination2> AppraiserResponseCombinations { get; set; }

    }

    public class AttributeRNRKnownSignalOutputResponse3
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    /// <summary>
    /// Nests Fleiss rows under an appraiser Name; a path like Fleiss.Appraisers[i].Response[j]
    /// reaches one row.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiser4
    {
        public string Name { get; set; }

        public IList<AttributeRNRKnownSignalOutputResponse3> Response { get; set; }

    }

    public class AttributeRNRKnownSignalOutputFleiss3
    {
        public IList<AttributeRNRKnownSignalOutputAppraiser4> Appraisers { get; set; }

    }

    /// <summary>
    /// Per-appraiser kappa block pairing Cohen2 with the grouped Fleiss3.
    /// </summary>
    public class AttributeRNRKnownSignalOutputKappaStatistics3
    {
        public AttributeRNRKnownSignalOutputCohen2 Cohen { get; set; }

        public AttributeRNRKnownSignalOutputFleiss3 Fleiss { get; set; }

    }

    /// <summary>
    /// Per-appraiser agreement row that also carries FalseNegative, FalsePositive and Mixed.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiser5
    {
        public string CILB { get; set; }

        public string CIUB { get; set; }

        public string FalseNegative { get; set; }

        public string FalsePositive { get; set; }

        public string Inspected { get; set; }

        public string Matched { get; set; }

        public string Mixed { get; set; }

        public string Name { get; set; }

        public string Percent { get; set; }

    }

    public class AttributeRNRKnownSignalOutputResponseAgreement3
    {
        public IList<AttributeRNRKnownSignalOutputAppraiser5> Appraisers { get; set; }

    }

    /// <summary>
    /// Both halves of this section are organized per appraiser.
    /// </summary>
    public class AttributeRNRKnownSignalOutputEachAppraiserVsStandard
    {
        public AttributeRNRKnownSignalOutputKappaStatistics3 KappaStatistics { get; set; }

        public AttributeRNRKnownSignalOutputResponseAgreement3 ResponseAgreement { get; set; }

    }

    /// <summary>
    /// The only section that is absent from the known-standard output; all five of its members are
    /// plain strings with no nested lists.
    /// </summary>
    public class AttributeRNRKnownSignalOutputSignalDetection
    {
        public string PTRPercentage { get; set; }

        public string RnRPercentage { get; set; }

        public string StDev { get; set; }

        public string dLBL { get; set; }

        public string dUBL { get; set; }

    }

    public class AttributeRNRKnownSignalOutputResponse4
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    /// <summary>
    /// Groups the within-appraiser Fleiss rows by Name, in the same way as Appraiser4.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiser6
    {
        public string Name { get; set; }

        public IList<AttributeRNRKnownSignalOutputResponse4> Response { get; set; }

    }

    public class AttributeRNRKnownSignalOutputFleiss4
    {
        public IList<AttributeRNRKnownSignalOutputAppraiser6> Appraisers { get; set; }

    }

    /// <summary>
    /// The within-appraiser kappa block has no Cohen member.
    /// </summary>
    public class AttributeRNRKnownSignalOutputKappaStatistics4
    {
        public AttributeRNRKnownSignalOutputFleiss4 Fleiss { get; set; }

    }

    /// <summary>
    /// Agreement row with six members, lacking the FalseNegative, FalsePositive and Mixed members
    /// of Appraiser5.
    /// </summary>
    public class AttributeRNRKnownSignalOutputAppraiser7
    {
        public string CILB { get; set; }

        public string CIUB { get; set; }

        public string Inspected { get; set; }

        public string Matched { get; set; }

        public string Name { get; set; }

        public string Percent { get; set; }

    }

    public class AttributeRNRKnownSignalOutputResponseAgreement4
    {
        public IList<AttributeRNRKnownSignalOutputAppraiser7> Appraisers { get; set; }

    }

    public class AttributeRNRKnownSignalOutputWithinAppraisers
    {
        public AttributeRNRKnownSignalOutputKappaStatistics4 KappaStatistics { get; set; }

        public AttributeRNRKnownSignalOutputResponseAgreement4 ResponseAgreement { get; set; }

    }

    /// <summary>
    /// Eight independently nullable sections; SignalDetection sits alphabetically between
    /// EachAppraiserVsStandard and WithinAppraisers, matching the member order used elsewhere.
    /// </summary>
    public class AttributeRNRKnownSignalOutputContents
    {
        public AttributeRNRKnownSignalOutputAccuracy Accuracy { get; set; }

        public AttributeRNRKnownSignalOutputAllAppraisersVsStandard AllAppraisersVsStandard { get; set; }

        public AttributeRNRKnownSignalOutputAlphaError AlphaError { get; set; }

        public AttributeRNRKnownSignalOutputBetaError BetaError { get; set; }

        public AttributeRNRKnownSignalOutputBetweenAppraisers BetweenAppraisers { get; set; }

        public AttributeRNRKnownSignalOutputEachAppraiserVsStandard EachAppraiserVsStandard { get; set; }

        public AttributeRNRKnownSignalOutputSignalDetection SignalDetection { get; set; }

        public AttributeRNRKnownSignalOutputWithinAppraisers WithinAppraisers { get; set; }

    }

    /// <summary>
    /// Root result type for the signal case; it adds only Contents to RootOutput.
    /// </summary>
    public class AttributeRNRKnownSignalOutput : RootOutput
    {
        public AttributeRNRKnownSignalOutputContents Contents { get; set; }

    }

}
