/*
 * Gathers every resource key the program reads, both literal GetString calls in its sources and
 * keys built at run time from option names in QdaConfig.json, then requires non-blank text for
 * each in the Korean and English resx files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CommonQILibrary.Models;
using Newtonsoft.Json;
using Xunit;

namespace QI4A.Tests
{
    // The program's strings: every key the screens read with ResourceManager.resources.GetString(...)
    // stands in 006_QI4A/Properties/Resources.resx (Korean) and Resources.en.resx (English) with a text.
    public class ResourceKeysTests
    {
        [Fact]
        public void EveryKeyTheScreensReadHasATextInBothLanguages()
        {
            string root = AppContext.BaseDirectory;
            // TrimEnd removes BaseDirectory's trailing separator so GetDirectoryName returns the
            // parent instead of the same folder.
            while (!File.Exists(Path.Combine(root, "QI4A.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            string program = Path.Combine(root, "006_QI4A");

            // Literal keys: GetString("key") in the sources.
            var keys = new SortedSet<string>(StringComparer.Ordinal);
            // Only a single string literal argument matches; keys passed as variables or
            // concatenations are not found here.
            foreach (string file in Directory.EnumerateFiles(Path.Combine(program, "src"), "*.cs", SearchOption.AllDirectories))
                foreach (Match match in Regex.Matches(File.ReadAllText(file), @"resources\.GetString\(\s*""([^""]+)""\s*\)"))
                    keys.Add(match.Groups[1].Value);

            // Run-time keys: "textBlock" + option Name without spaces (RandomDataWindow, ProbabilityDistributionWindow, SampleSizeWindow).
            ConfigModel config = JsonConvert.DeserializeObject<ConfigModel>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", "QdaConfig.json")));
            var basic = config.Qda.BasicStatistics;
            // Reflection reads every property of each options type; each yields its option slots
            // and how many are in use: InputTypeCount for distributions, a fixed 2 for sample
            // sizes.
            var distributions = typeof(RandomDataDistribution).GetProperties().Select(p => (RandomDataDistributionOption)p.GetValue(basic.RandomData))
                .Select(o => (o.InputTypeCount.Value, new[] { o.Option1, o.Option2, o.Option3 }))
                .Concat(typeof(ProbabilityDistribution).GetProperties().Select(p => (ProbabilityDistributionOption)p.GetValue(basic.ProbabilityDistribution))
                .Select(o => (o.InputTypeCount.Value, new[] { o.Option1, o.Option2, o.Option3 })))
                .Concat(typeof(SampleSize).GetProperties().Select(p => (SampleSizeOption)p.GetValue(config.Qda.SampleSize))
                .Select(o => (2, new[] { o.Option1, o.Option2 })));
            // Take(count) skips unused slots; with count 1 only Option1 adds a key, and a name "A
            // B" becomes "textBlockAB".
            foreach (var (count, options) in distributions)
                foreach (OptionNameValue option in options.Take(count))
                    keys.Add("textBlock" + option.Name.Replace(" ", ""));

            // These confirm both collection paths found keys before absence is checked.
            Assert.Contains("buttonOk", keys);
            Assert.Contains("textBlockShape", keys);
            foreach (string resx in new[] { "Resources.resx", "Resources.en.resx" })
            {
                // ToDictionary throws on a repeated data name, which also fails the test.
                var texts = XDocument.Load(Path.Combine(program, "Properties", resx)).Root.Elements("data")
                    .ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value"));
                // Whitespace-only text counts as missing, like an absent key.
                var missing = keys.Where(k => !texts.TryGetValue(k, out string text) || string.IsNullOrWhiteSpace(text)).ToList();
                Assert.True(missing.Count == 0, resx + " lacks " + string.Join(", ", missing));
            }
        }
    }
}
