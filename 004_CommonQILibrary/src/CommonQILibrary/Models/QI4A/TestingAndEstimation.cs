/*
 * Holds the settings for each hypothesis test and estimation, with one property per test on
 * TestingAndEstimation. Several tests share a class: the one-sample Z and T tests both use
 * OneSampleZTTest, nonconformity and proportion share the nonconformity classes, and defects and
 * rate share the defects-rate classes. Every class carries a core of combo-box index, nullable
 * hypothesis-test flag, hypothesized value, sample count, confidence level, estimation mode and
 * characteristic item, and two-sample classes add second copies suffixed 2. There is no
 * inheritance, so a property added to one class is not added to the others.
 */
namespace CommonQILibrary.Models
{
    public class TestingAndEstimation
    {
        public OneSampleZTTest OneSampleZtest { get; set; }
        public OneSampleZTTest OneSampleTtest { get; set; }
        public TwoSampleZTTest TwoSampleZtest { get; set; }
        public TwoSampleZTTest TwoSampleTtest { get; set; }
        public PairedTtest PairedTtest { get; set; }
        public OneSampleVarianceTest OneVariance { get; set; }
        public TwoSampleVarianceTest TwoVariance { get; set; }
        public OneSampleNonconformityProportionTest OneSampleNonconformity { get; set; }
        public TwoSampleNonconformityProportionTest TwoSampleNonconformity { get; set; }
        public OneSampleNonconformityProportionTest OneSampleProportion { get; set; }
        public TwoSampleNonconformityProportionTest TwoSampleProportion { get; set; }
        public OneSampleDefectsRateTest OneSampleDefects { get; set; }
        public TwoSampleDefectsRateTest TwoSampleDefects { get; set; }
        public OneSampleDefectsRateTest OneSampleRate { get; set; }
        public TwoSampleDefectsRateTest TwoSampleRate { get; set; }
    }
    /// <summary>
    /// Only this class and TwoSampleVarianceTest hold a second, hypothesis-test combo-box index
    /// beside the main one. Its first six properties match OneVarianceOptionElementType members by
    /// name and order.
    /// </summary>
    public class OneSampleVarianceTest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public IntegerOption HypothesisTestComboBoxSelectedIndex { get; set; }
        public Option HypothesizedData { get; set; }
        public Option SampleCount { get; set; }
        public Option SampleData { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
    }
    /// <summary>
    /// Serves both the nonconformity and proportion tests. Apart from EventText it has exactly the
    /// properties of OneSampleDefectsRateTest, and its first six match
    /// OneSampleAttributeOptionElementType.
    /// </summary>
    public class OneSampleNonconformityProportionTest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public Option EventText { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public Option HypothesizedData { get; set; }
        public Option SampleCount { get; set; }
        public Option EventCount { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
    }
    /// <summary>
    /// Serves the defects and rate tests, and its first five properties match
    /// OneSampleDefectsAndRateOptionElementType by name and order.
    /// </summary>
    public class OneSampleDefectsRateTest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public Option HypothesizedData { get; set; }
        public Option SampleCount { get; set; }
        public Option EventCount { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
    }
    /// <summary>
    /// Unlike the other two-sample classes, the hypothesized value here is HypothesizedData rather
    /// than a property ending in Difference. The second-sample fields follow the shared core.
    /// </summary>
    public class TwoSampleVarianceTest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public Option HypothesizedData { get; set; }
        public Option SampleCount { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
        public IntegerOption HypothesisTestComboBoxSelectedIndex { get; set; }
        public Option SampleData { get; set; }
        public Option SampleCount2 { get; set; }
        public Option SampleData2 { get; set; }
        public Option CharacteristicItem2 { get; set; }
    }
    /// <summary>
    /// Serves both one-sample Z and T tests, so it holds KnownStandardDeviation beside
    /// SampleTTestData. Its property names cover all the OneSampleZandTTestOptionElementType
    /// members.
    /// </summary>
    public class OneSampleZTTest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public Option HypothesizedMean { get; set; }
        public Option SampleCount { get; set; }
        public Option SampleMean { get; set; }
        public Option SampleTTestData { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
        public Option KnownStandardDeviation { get; set; }
    }

    /// <summary>
    /// Holds one sample count, mean and standard deviation plus two characteristic items. Its first
    /// six properties match PairedTTestOptionElementType in order.
    /// </summary>
    public class PairedTtest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public Option HypothesizedMeanDifference { get; set; }
        public Option SampleCount { get; set; }
        public Option SampleMean { get; set; }
        public Option SampleStandardDeviation { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
        public Option CharacteristicItem2 { get; set; }
    }
    /// <summary>
    /// Serves the two-sample defects and rate tests. Frequencies1 and Frequencies2 take the place
    /// of the EventText pair that TwoSampleNonconformityProportionTest has, and otherwise the two
    /// classes hold the same properties.
    /// </summary>
    public class TwoSampleDefectsRateTest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public Option HypothesizedDataDifference { get; set; }
        public Option SampleCount { get; set; }
        public Option SampleCount2 { get; set; }
        public Option EventCount { get; set; }
        public Option EventCount2 { get; set; }
        public Option Frequencies1 { get; set; }
        public Option Frequencies2 { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
        public Option CharacteristicItem2 { get; set; }
    }
    /// <summary>
    /// Serves the two-sample nonconformity and proportion tests.
    /// </summary>
    public class TwoSampleNonconformityProportionTest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public Option EventText { get; set; }
        public Option EventText2 { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public Option HypothesizedDataDifference { get; set; }
        public Option SampleCount { get; set; }
        public Option SampleCount2 { get; set; }
        public Option EventCount { get; set; }
        public Option EventCount2 { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
        public Option CharacteristicItem2 { get; set; }
    }
    /// <summary>
    /// Serves both two-sample Z and T tests, so it carries known standard deviations and t-test
    /// data for each sample. EqualVariance is a nullable flag like HypothesisTestIsChecked.
    /// </summary>
    public class TwoSampleZTTest
    {
        public IntegerOption ComboBoxSelectedIndex { get; set; }
        public IsCheckedOption HypothesisTestIsChecked { get; set; }
        public Option HypothesizedMeanDifference { get; set; }
        public Option SampleCount { get; set; }
        public Option SampleCount2 { get; set; }
        public Option SampleMean { get; set; }
        public Option SampleMean2 { get; set; }
        public Option SampleTTestData { get; set; }
        public Option SampleTTestData2 { get; set; }
        public Option ConfidenceLevel { get; set; }
        public IntegerOption EstimationMode { get; set; }
        public Option CharacteristicItem { get; set; }
        public Option CharacteristicItem2 { get; set; }
        public IsCheckedOption EqualVariance { get; set; }
        public Option KnownStandardDeviation { get; set; }
        public Option KnownStandardDeviation2 { get; set; }
    }

}
