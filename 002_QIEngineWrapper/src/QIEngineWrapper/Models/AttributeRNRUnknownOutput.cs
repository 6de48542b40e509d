/*
 * Defines the result tree for the case without a known standard: AttributeRNRUnknownOutput extends
 * RootOutput with Contents holding four sections, BetweenAppraisers, Repeatability,
 * Reproducibility and WithinAppraisers. BetweenAppraisers points at
 * AttributeRNRUnknownOutputKappaStatistics, which is defined in AttributeRNRUnknownOutputKappa.cs,
 * so the two files form one type graph. Repeatability and Reproducibility each pair a list with a
 * single Total string, while WithinAppraisers groups Fleiss rows under each appraiser. Every leaf
 * is a string and every reference starts null.
 */
using System.Collections.Generic;
namespace QIEngineWrapper.Models
{
    public class AttributeRNRUnknownOutputResponseAgreement
    {
        public string CILB { get; set; }
        public string CIUB { get; set; }
        public string Inspected { get; set; }
        public string Matched { get; set; }
        public string Percent { get; set; }
    }
    /// <summary>
    /// Its kappa block is the Cohen-plus-Fleiss type from the kappa file; its agreement part is one
    /// record, not a list.
    /// </summary>
    public class AttributeRNRUnknownOutputBetweenAppraisers
    {
        public AttributeRNRUnknownOutputKappaStatistics KappaStatistics { get; set; }
        public AttributeRNRUnknownOutputResponseAgreement ResponseAgreement { get; set; }
    }
    /// <summary>
    /// Response2 and Response3 have the same two members but are separate types, used by
    /// Repeatability and Reproducibility respectively.
    /// </summary>
    public class AttributeRNRUnknownOutputResponse2
    {
        public string ResponseValue { get; set; }
        public string Value { get; set; }
    }
    public class AttributeRNRUnknownOutputAppraiser
    {
        
        public string Name { get; set; }
        public IList<AttributeRNRUnknownOutputResponse2> Response { get; set; }
    }
    /// <summary>
    /// Per-appraiser response lists plus one Total string, so one value is read as
    /// Appraisers[i].Response[j].Value.
    /// </summary>
    public class AttributeRNRUnknownOutputRepeatability
    {
        public IList<AttributeRNRUnknownOutputAppraiser> Appraisers { get; set; }
        public string Total { get; set; }
    }
    public class AttributeRNRUnknownOutputResponse3
    {
        public string ResponseValue { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// No appraiser level: the Response list sits directly beside the Total string.
    /// </summary>
    public class AttributeRNRUnknownOutputReproducibility
    {
        public IList<AttributeRNRUnknownOutputResponse3> Response { get; set; }
        public string Total { get; set; }
    }

    public class AttributeRNRUnknownOutputResponse4
    {
        public string Kappa { get; set; }
        public string P { get; set; }
        public string ResponseValue { get; set; }
        public string SEKappa { get; set; }
        public string Z { get; set; }
    }

    /// <summary>
    /// Groups Response4 kappa rows under Name, so Fleiss2 here is per appraiser, unlike the flat
    /// Fleiss in the kappa file.
    /// </summary>
    public class AttributeRNRUnknownOutputAppraiser2
    {
        public string Name { get; set; }
        public IList<AttributeRNRUnknownOutputResponse4> Response { get; set; }
    }

    public class AttributeRNRUnknownOutputFleiss2
    {
        public IList<AttributeRNRUnknownOutputAppraiser2> Appraisers { get; set; }        
    }

    public class AttributeRNRUnknownOutputKappaStatistics2
    {
        public AttributeRNRUnknownOutputFleiss2 Fleiss { get; set; }
    }
    /// <summary>
    /// Per-appraiser agreement row without FalseNegative, FalsePositive or Mixed members.
    /// </summary>
    public class AttributeRNRUnknownOutputAppraiser3
    {
        public string CILB { get; set; }
        public string CIUB { get; set; }
        public string Inspected { get; set; }
        public string Matched { get; set; }
        public string Name { get; set; }
        public string Percent { get; set; }
    }
    public class AttributeRNRUnknownOutputResponseAgreement2
    {
        public IList<AttributeRNRUnknownOutputAppraiser3> Appraisers { get; set; }
    }

    public class AttributeRNRUnknownOutputWithinAppraisers
    {
        public AttributeRNRUnknownOutputKappaStatistics2 KappaStatistics { get; set; }
        public AttributeRNRUnknownOutputResponseAgreement2 ResponseAgreement { get; set; }
    }
    /// <summary>
    /// The four sections are independent and each may be null; this tree has no Accuracy,
    /// AlphaError, BetaError or EachAppraiserVsStandard sections.
    /// </summary>
    public class AttributeRNRUnknownOutputContents
    {
        public AttributeRNRUnknownOutputBetweenAppraisers BetweenAppraisers { get; set; }
        public AttributeRNRUnknownOutputRepeatability Repeatability { get; set; }
        public AttributeRNRUnknownOutputReproducibility Reproducibility { get; set; }
        public AttributeRNRUnknownOutputWithinAppraisers WithinAppraisers { get; set; }
    }
    public class AttributeRNRUnknownOutput : RootOutput
    {
        public AttributeRNRUnknownOutputContents Contents { get; set; }
    }
}
