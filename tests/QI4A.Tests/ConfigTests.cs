using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CommonLibrary.Enums;
using CommonQILibrary.Models;
using Newtonsoft.Json;
using Xunit;

namespace QI4A.Tests
{
    // The settings shipped beside the program (006_QI4A/Config/QdaConfig.json), read as QI4A.ConfigManager reads them.
    public class ConfigTests
    {
        [Fact]
        public void ShippedConfigHoldsEveryOptionTheScreensRead()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Config", "QdaConfig.json");
            ConfigModel config = JsonConvert.DeserializeObject<ConfigModel>(File.ReadAllText(path));

            // No section or option is missing: the screens dereference them without null checks.
            AssertNoNullMember(config, "Config");

            Assert.True(Enum.TryParse(config.Options.Language.LanguageCode.Value, true, out LanguageCode _));
            // Confidence levels are fractions (the screens show double.Parse(value) * 100 %).
            Assert.Equal(95, double.Parse(config.Qda.TestingAndEstimation.TwoSampleTtest.ConfidenceLevel.Value, CultureInfo.InvariantCulture) * 100, 6);
            // Control chart test 1: one point beyond k = 3 standard deviations, on by default.
            Assert.Equal("3", config.Qda.ControlChart.XbarR.XbarROptions.Option1.Value);
            Assert.True(config.Qda.ControlChart.XbarR.XbarROptions.Option1.IsChecked);
            // The distribution windows show InputTypeCount options, each labelled by its Name.
            var lognormal = config.Qda.BasicStatistics.RandomData.Lognormal;
            Assert.Equal(3, lognormal.InputTypeCount.Value);
            Assert.All(new[] { lognormal.Option1, lognormal.Option2, lognormal.Option3 }, o => Assert.False(string.IsNullOrEmpty(o.Name)));
            Assert.All(config.Qda.SampleSize.SampleSizeT.StatisticalPower.Value.Split(','), p => Assert.InRange(double.Parse(p, CultureInfo.InvariantCulture), 0, 1));
        }

        private static void AssertNoNullMember(object value, string path)
        {
            Type type = value.GetType();
            if (type == typeof(string) || type.IsValueType)
                return;

            foreach (var property in type.GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                object member = property.GetValue(value);
                Assert.True(member != null, path + "." + property.Name + " is missing");
                AssertNoNullMember(member, path + "." + property.Name);
            }
        }
    }
}
