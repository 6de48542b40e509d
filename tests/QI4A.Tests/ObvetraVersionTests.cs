/*
 * Runs OBVETRA.Version.Program.Main with no arguments and with a version and a setup project path,
 * captures its console output, and checks the version.xml it leaves in the test output folder and
 * the rewritten setup file. It also checks VersionIncrease and the addresses IpSetting builds from
 * the ServerUrl.txt that ServerUrlFile writes at module start. The "console" collection keeps
 * these tests from running alongside other tests in that collection while Console.Out is
 * redirected.
 */
using System;
using System.IO;
using OBVETRA.UpdateConfig;
using Xunit;

namespace QI4A.Tests
{
    [Collection("console")]
    public class ObvetraVersionTests
    {
        /// <summary>
        /// A literal backslash is appended instead of using Path.Combine, so on Linux this names a
        /// file called "\version.xml" inside the output folder.
        /// </summary>
        private static readonly string VersionXml = AppDomain.CurrentDomain.BaseDirectory + "\\version.xml";

        [Fact]
        public void WithoutArgumentsPrintsUsageAndWritesVersionXmlWithServerAddresses()
        {
            // Deleting first makes the later read prove that this run wrote the file.
            File.Delete(VersionXml);
            var output = new StringWriter();
            // The saved writer is restored in finally so later tests print normally even if Main
            // throws.
            var console = Console.Out;
            Console.SetOut(output);
            try { OBVETRA.Version.Program.Main(new string[0]); }
            finally { Console.SetOut(console); }

            Assert.Contains("parameter 1 : Setting Version", output.ToString());
            string xml = File.ReadAllText(VersionXml);
            Assert.Contains("<storage>http://127.0.0.1:5000/OBVETRA_project/update.zip</storage>", xml);
            Assert.Contains("<url>http://127.0.0.1:5000/OBVETRA_project//</url>", xml);
            Assert.Contains("<serverUrl>http://127.0.0.1:5000//</serverUrl>", xml);
            Assert.Contains("<updateListUrl>http://127.0.0.1:5000/OBVETRA_project//UpdateList.xml</updateListUrl>", xml);
            // Any four dotted numbers pass, so the check does not depend on the build's version.
            Assert.Matches("<version>\\d+\\.\\d+\\.\\d+\\.\\d+</version>", xml);
        }

        [Fact]
        public void WithVersionAndSetupPathRewritesSetupProjectAndWritesVersionXml()
        {
            File.Delete(VersionXml);
            string setup = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".vdproj");
            const string oldCode = "{11111111-2222-3333-4444-555555555555}";
            // A minimal Product section whose values carry the "8:" prefix the rewrite must keep.
            File.WriteAllText(setup,
                "\"Product\"\n{\n" +
                "\"ProductVersion\" = \"8:1.0.7\"\n" +
                "\"ProductCode\" = \"8:" + oldCode + "\"\n" +
                "\"PackageCode\" = \"8:" + oldCode + "\"\n" +
                "\"ProductName\" = \"8:QI4A\"\n}\n");
            try
            {
                OBVETRA.Version.Program.Main(new[] { "2.3.4", setup });

                string contents = File.ReadAllText(setup);
                Assert.Contains("\"ProductVersion\" = \"8:2.3.4\"", contents);
                Assert.DoesNotContain(oldCode, contents);
                // Replacement codes must be braced uppercase GUIDs: 36 hex digits and hyphens.
                Assert.Matches("\"ProductCode\" = \"8:\\{[0-9A-F-]{36}\\}\"", contents);
                Assert.Matches("\"PackageCode\" = \"8:\\{[0-9A-F-]{36}\\}\"", contents);
                // Entries other than version and codes must survive unchanged.
                Assert.Contains("\"ProductName\" = \"8:QI4A\"", contents);
                Assert.True(File.Exists(VersionXml));
            }
            finally { File.Delete(setup); }
        }

        [Fact]
        public void VersionIncreaseRaisesTheThirdNumber()
        {
            // The third part is raised as a number, so 9 becomes 10 rather than wrapping or
            // carrying.
            Assert.Equal("1.2.10", OBVETRA.Version.Program.VersionIncrease("1.2.9"));
        }

        [Fact]
        public void IpSettingBuildsTheUpdateAddressesFromServerUrl()
        {
            // ServerUrl.txt ends with a line break, so equality here means IpSetting drops it.
            Assert.Equal(ServerUrlFile.ServerIP, IpSetting.serverIP);
            Assert.Equal("http://127.0.0.1:5000/OBVETRA_project/", IpSetting.serverUrl);
            Assert.Equal("http://127.0.0.1:5000/OBVETRA_project/version.xml", IpSetting.serverVersionFileUrl);
        }
    }
}
