/*
 * Holds the settings for each control chart kind. ControlChart has one property per kind, and each
 * kind class pairs a ChartWindowOptions for data input with an options object. C, LaneyP, LaneyU,
 * Np, P, R, S and U use ChartOptions4 with four OptionClass slots. Xbar, XbarR, XbarS and Xrm use
 * ChartOptions8, which adds four more slots plus a standard-deviation estimate mode and a checked
 * flag. No class has logic, so reference-typed properties stay null until assigned.
 */
namespace CommonQILibrary.Models
{
    /// <summary>
    /// Each chart kind is reached through its own property, and the property names match the class
    /// names one to one.
    /// </summary>
    public class ControlChart
    {
        public XbarR XbarR { get; set; }
        public XbarS XbarS { get; set; }
        public Xrm Xrm { get; set; }
        public Np Np { get; set; }
        public C C { get; set; }
        public P P { get; set; }
        public LaneyP LaneyP { get; set; }
        public U U { get; set; }
        public LaneyU LaneyU { get; set; }
        public Xbar Xbar { get; set; }
        public R R { get; set; }
        public S S { get; set; }
    }

    public class C
    {
        public ChartWindowOptions CWindow { get; set; }
        public ChartOptions4 COptions { get; set; }
    }
    /// <summary>
    /// Eight chart kinds share this shape, so a change here affects all of them.
    /// </summary>
    public class ChartOptions4
    {
        public Option CharacteristicItem { get; set; }
        public OptionDefaultValue TestTypeIndex { get; set; }
        public OptionClass Option1 { get; set; }
        public OptionClass Option2 { get; set; }
        public OptionClass Option3 { get; set; }
        public OptionClass Option4 { get; set; }
    }
    /// <summary>
    /// Each slot keeps a current value, a default value and a plain bool IsChecked that starts as
    /// false. Unlike IsCheckedOption, it cannot hold an unset state.
    /// </summary>
    public class OptionClass
    {
        public string Value { get; set; }
        public string DefaultValue { get; set; }
        public bool IsChecked { get; set; }
    }
    /// <summary>
    /// Holds one column-data entry only, whereas NormalWindow and SpcWizardWindow split data into
    /// single- and multi-column properties.
    /// </summary>
    public class ChartWindowOptions
    {
        public OptionDefaultValue InputTypeIndex { get; set; }
        public OptionDefaultValue SubGroupSize { get; set; }
        public OptionDefaultValue ColumnDatas { get; set; }
    }
    public class LaneyP
    {
        public ChartWindowOptions LaneyPWindow { get; set; }
        public ChartOptions4 LaneyPOptions { get; set; }
    }
    public class LaneyU
    {
        public ChartWindowOptions LaneyUWindow { get; set; }
        public ChartOptions4 LaneyUOptions { get; set; }
    }
    public class Np
    {
        public ChartWindowOptions NpWindow { get; set; }
        public ChartOptions4 NpOptions { get; set; }
    }
    public class P
    {
        public ChartWindowOptions PWindow { get; set; }
        public ChartOptions4 POptions { get; set; }
    }
    public class R
    {
        public ChartWindowOptions RWindow { get; set; }
        public ChartOptions4 ROptions { get; set; }
    }
    public class S
    {
        public ChartWindowOptions SWindow { get; set; }
        public ChartOptions4 SOptions { get; set; }
    }
    public class U
    {
        public ChartWindowOptions UWindow { get; set; }
        public ChartOptions4 UOptions { get; set; }
    }
    public class Xbar
    {
        public ChartWindowOptions XbarWindow { get; set; }
        public ChartOptions8 XbarOptions { get; set; }
    }
    /// <summary>
    /// Used by Xbar, XbarR, XbarS and Xrm.
    /// </summary>
    public class ChartOptions8
    {
        public Option CharacteristicItem { get; set; }
        public OptionDefaultValue TestTypeIndex { get; set; }
        public OptionClass Option1 { get; set; }
        public OptionClass Option2 { get; set; }
        public OptionClass Option3 { get; set; }
        public OptionClass Option4 { get; set; }
        public OptionClass Option5 { get; set; }
        public OptionClass Option6 { get; set; }
        public OptionClass Option7 { get; set; }
        public OptionClass Option8 { get; set; }
        /// <summary>
        /// The mode is an IntegerOption, and the flag is an IsCheckedOption whose value may be
        /// null.
        /// </summary>
        public IntegerOption StandardDeviationEstimateMode { get; set; }
        public IsCheckedOption UseUBCForStandardDeviation { get; set; }
    }
    public class XbarR
    {
        public ChartWindowOptions XbarRWindow { get; set; }
        public ChartOptions8 XbarROptions { get; set; }
    }
    public class XbarS
    {
        public ChartWindowOptions XbarSWindow { get; set; }
        public ChartOptions8 XbarSOptions { get; set; }
    }

    public class Xrm
    {
        public ChartWindowOptions XrmWindow { get; set; }
        public ChartOptions8 XrmOptions { get; set; }
    }
}
