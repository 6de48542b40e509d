/*
 * Defines the result tree for the known-standard case: AttributeRNRKnownOutput adds a Contents
 * object to whatever RootOutput declares, and Contents groups seven sections. Each section nests
 * small classes down to leaves that are all strings, so counts, percentages and kappa figures
 * reach callers as text and must be parsed before any arithmetic. Several leaf classes share
 * identical members under numbered names (Appraiser to Appraiser3, Response to Response4), yet
 * they are distinct types, so a member added to one is not seen by its twins. Nothing initializes
 * any property, so every link in a path like
 * Contents.WithinAppraisers.KappaStatistics.Fleiss.Appraisers may be null.
 */
using System.Collections.Generic;

namespace QIEngineWrapper.Models
{
    /// <summary>
    /// Per-appraiser row of the Accuracy section; Name is plain text with no reference to the rows
    /// of other sections, so matching an appraiser across sections means comparing these strings.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiser
    {
        public string Count { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

    }

    /// <summary>
    /// Summary row for Accuracy with four members, more than Total2 or Total3; note the member r is
    /// lower-case, unlike every other member here.
    /// </summary>
    public class AttributeRNRKnownOutputTotal
    {
        public string ConfidenceRate { get; set; }

        public string N { get; set; }

        public string Value { get; set; }

        public string r { get; set; }

    }

    /// <summary>
    /// Pairs a per-appraiser list with one Total; each may be null on its own, and an empty list
    /// beside a filled Total can be represented.
    /// </summary>
    public class AttributeRNRKnownOutputAccuracy
    {
        public IList<AttributeRNRKnownOutputAppraiser> Appraisers { get; set; }

        public AttributeRNRKnownOutputTotal Total { get; set; }

    }

    /// <summary>
    /// One Fleiss row keyed by ResponseValue, with Kappa, SEKappa, Z and P as strings; it has the
    /// same members as Response2, Response3 and Response4.
    /// </summary>
    public class AttributeRNRKnownOutputResponse
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    /// <summary>
    /// Keeps Fleiss rows as one flat list with no appraiser level, unlike Fleiss3 and Fleiss4,
    /// which group rows under an appraiser Name.
    /// </summary>
    public class AttributeRNRKnownOutputFleiss
    {
        public IList<AttributeRNRKnownOutputResponse> Response { get; set; }

    }

    /// <summary>
    /// This kappa block has only a Fleiss member; Cohen appears only in KappaStatistics2 and
    /// KappaStatistics3.
    /// </summary>
    public class AttributeRNRKnownOutputKappaStatistics
    {
        public AttributeRNRKnownOutputFleiss Fleiss { get; set; }

    }

    /// <summary>
    /// A single agreement record rather than a list; its five members match ResponseAgreement2
    /// exactly.
    /// </summary>
    public class AttributeRNRKnownOutputResponseAgreement
    {
        public string CILB { get; set; }

        public string CIUB { get; set; }

        public string Inspected { get; set; }

        public string Matched { get; set; }

        public string Percent { get; set; }

    }

    /// <summary>
    /// Joins one kappa block and one agreement record for all appraisers together, with no
    /// per-appraiser breakdown at this level.
    /// </summary>
    public class AttributeRNRKnownOutputAllAppraisersVsStandard
    {
        public AttributeRNRKnownOutputKappaStatistics KappaStatistics { get; set; }

        public AttributeRNRKnownOutputResponseAgreement ResponseAgreement { get; set; }

    }

    /// <summary>
    /// Same three members as the Accuracy row, but a separate type that only AlphaError uses.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiser2
    {
        public string Count { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

    }

    /// <summary>
    /// AlphaError total: Np and Value only, without the ConfidenceRate or r found on the Accuracy
    /// total.
    /// </summary>
    public class AttributeRNRKnownOutputTotal2
    {
        public string Np { get; set; }

        public string Value { get; set; }

    }

    public class AttributeRNRKnownOutputAlphaError
    {
        public IList<AttributeRNRKnownOutputAppraiser2> Appraisers { get; set; }

        public AttributeRNRKnownOutputTotal2 Total { get; set; }

    }

    /// <summary>
    /// Twin of Appraiser2, used only by BetaError.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiser3
    {
        public string Count { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

    }

    /// <summary>
    /// BetaError total, shaped like Total2 but with Nq in place of Np.
    /// </summary>
    public class AttributeRNRKnownOutputTotal3
    {
        public string Nq { get; set; }

        public string Value { get; set; }

    }

    public class AttributeRNRKnownOutputBetaError
    {
        public IList<AttributeRNRKnownOutputAppraiser3> Appraisers { get; set; }

        public AttributeRNRKnownOutputTotal3 Total { get; set; }

    }

    /// <summary>
    /// One pairwise entry: a Combination string and its Kappa, both text.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiserCombination
    {
        public string Combination { get; set; }

        public string Kappa { get; set; }

    }

    /// <summary>
    /// Observed and expected counts for one ResponseCombination; comparing them needs both strings
    /// parsed first.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiserResponseCombination
    {
        public string ExpectationCount { get; set; }

        public string ObservationCount { get; set; }

        public string ResponseCombination { get; set; }

    }

    /// <summary>
    /// Cohen block for BetweenAppraisers; its two lists are independent, and nothing in the type
    /// ties an index in one to an index in the other.
    /// </summary>
    public class AttributeRNRKnownOutputCohen
    {
        public IList<AttributeRNRKnownOutputAppraiserCombination> AppraiserCombinations { get; set; }

        public IList<AttributeRNRKnownOutputAppraiserResponseCombination> AppraiserResponseCombinations { get; set; }

    }

    public class AttributeRNRKnownOutputResponse2
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    public class AttributeRNRKnownOutputFleiss2
    {
        public IList<AttributeRNRKnownOutputResponse2> Response { get; set; }

    }

    /// <summary>
    /// The between-appraisers kappa block carries both Cohen and Fleiss, with Fleiss2 flat like
    /// Fleiss.
    /// </summary>
    public class AttributeRNRKnownOutputKappaStatistics2
    {
        public AttributeRNRKnownOutputCohen Cohen { get; set; }

        public AttributeRNRKnownOutputFleiss2 Fleiss { get; set; }

    }

    /// <summary>
    /// Same five members as ResponseAgreement, kept as a separate type for BetweenAppraisers.
    /// </summary>
    public class AttributeRNRKnownOutputResponseAgreement2
    {
        public string CILB { get; set; }

        public string CIUB { get; set; }

        public string Inspected { get; set; }

        public string Matched { get; set; }

        public string Percent { get; set; }

    }

    public class AttributeRNRKnownOutputBetweenAppraisers
    {
        public AttributeRNRKnownOutputKappaStatistics2 KappaStatistics { get; set; }

        public AttributeRNRKnownOutputResponseAgreement2 ResponseAgreement { get; set; }

    }

    /// <summary>
    /// Twin of AppraiserCombination, reached through Cohen2 under EachAppraiserVsStandard.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiserCombination2
    {
        public string Combination { get; set; }

        public string Kappa { get; set; }

    }

    public class AttributeRNRKnownOutputAppraiserResponseCombination2
    {
        public string ExpectationCount { get; set; }

        public string ObservationCount { get; set; }

        public string ResponseCombination { get; set; }

    }

    public class AttributeRNRKnownOutputCohen2
    {
        public IList<AttributeRNRKnownOutputAppraiserCombination2> AppraiserCombinations { get; set; }

        public IList<AttributeRNRKnownOutputAppraiserResponseCombination2> AppraiserResponseCombinations { get; set; }

    }

    public class AttributeRNRKnownOutputResponse3
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    /// <summary>
    /// Groups Fleiss rows under an appraiser Name, so reading one kappa takes two indexes, for
    /// example Appraisers[0].Response[1].Kappa for the first appraiser's second response.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiser4
    {
        public string Name { get; set; }

        public IList<AttributeRNRKnownOutputResponse3> Response { get; set; }

    }

    public class AttributeRNRKnownOutputFleiss3
    {
        public IList<AttributeRNRKnownOutputAppraiser4> Appraisers { get; set; }

    }

    /// <summary>
    /// Per-appraiser kappa block: Cohen2 plus the grouped Fleiss3.
    /// </summary>
    public class AttributeRNRKnownOutputKappaStatistics3
    {
        public AttributeRNRKnownOutputCohen2 Cohen { get; set; }

        public AttributeRNRKnownOutputFleiss3 Fleiss { get; set; }

    }

    /// <summary>
    /// Per-appraiser agreement row; besides the members of Appraiser7 it adds FalseNegative,
    /// FalsePositive and Mixed.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiser5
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

    public class AttributeRNRKnownOutputResponseAgreement3
    {
        public IList<AttributeRNRKnownOutputAppraiser5> Appraisers { get; set; }

    }

    /// <summary>
    /// Section comparing each appraiser with the standard; both its kappa and agreement parts are
    /// lists keyed by appraiser Name.
    /// </summary>
    public class AttributeRNRKnownOutputEachAppraiserVsStandard
    {
        public AttributeRNRKnownOutputKappaStatistics3 KappaStatistics { get; set; }

        public AttributeRNRKnownOutputResponseAgreement3 ResponseAgreement { get; set; }

    }

    public class AttributeRNRKnownOutputResponse4
    {
        public string Kappa { get; set; }

        public string P { get; set; }

        public string ResponseValue { get; set; }

        public string SEKappa { get; set; }

        public string Z { get; set; }

    }

    public class AttributeRNRKnownOutputAppraiser6
    {
        public string Name { get; set; }

        public IList<AttributeRNRKnownOutputResponse4> Response { get; set; }

    }

    /// <summary>
    /// Same grouped shape as Fleiss3, but used for WithinAppraisers.
    /// </summary>
    public class AttributeRNRKnownOutputFleiss4
    {
        public IList<AttributeRNRKnownOutputAppraiser6> Appraisers { get; set; }

    }

    /// <summary>
    /// The within-appraiser kappa block holds only Fleiss4, with no Cohen member.
    /// </summary>
    public class AttributeRNRKnownOutputKappaStatistics4
    {
        public AttributeRNRKnownOutputFleiss4 Fleiss { get; set; }

    }

    /// <summary>
    /// Agreement row without the FalseNegative, FalsePositive and Mixed members that Appraiser5
    /// has.
    /// </summary>
    public class AttributeRNRKnownOutputAppraiser7
    {
        public string CILB { get; set; }

        public string CIUB { get; set; }

        public string Inspected { get; set; }

        public string Matched { get; set; }

        public string Name { get; set; }

        public string Percent { get; set; }

    }

    public class AttributeRNRKnownOutputResponseAgreement4
    {
        public IList<AttributeRNRKnownOutputAppraiser7> Appraisers { get; set; }

    }

    public class AttributeRNRKnownOutputWithinAppraisers
    {
        public AttributeRNRKnownOutputKappaStatistics4 KappaStatistics { get; set; }

        public AttributeRNRKnownOutputResponseAgreement4 ResponseAgreement { get; set; }

    }

    /// <summary>
    /// Holds seven sections, each nullable on its own; a caller reading one section cannot assume
    /// the others are present.
    /// </summary>
    public class AttributeRNRKnownOutputContents
    {
        public AttributeRNRKnownOutputAccuracy Accuracy { get; set; }

        public AttributeRNRKnownOutputAllAppraisersVsStandard AllAppraisersVsStandard { get; set; }

        public AttributeRNRKnownOutputAlphaError AlphaError { get; set; }

        public AttributeRNRKnownOutputBetaError BetaError { get; set; }

        public AttributeRNRKnownOutputBetweenAppraisers BetweenAppraisers { get; set; }

        public AttributeRNRKnownOutputEachAppraiserVsStandard EachAppraiserVsStandard { get; set; }

        public AttributeRNRKnownOutputWithinAppraisers WithinAppraisers { get; set; }

    }

    /// <summary>
    /// Root result type; it adds only Contents to the members inherited from RootOutput.
    /// </summary>
    public class AttributeRNRKnownOutput : RootOutput
    {
        public AttributeRNRKnownOutputContents Contents { get; set; }

    }

}
