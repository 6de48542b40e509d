/*
 * Produces update metadata for an installer. With no arguments it prints usage and writes
 * version.xml from this assembly's version and the server addresses held in IpSetting. With a
 * version and a setup project path, it first rewrites that project's version and identity codes,
 * then writes the same version.xml.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Reflection;
using OBVETRA.UpdateConfig;


namespace OBVETRA.Version
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string version = GetVersion();
            string _usage = string.Format(
                "OBVETRA Version {0}\n" +
                " parameter 1 : Setting Version ( 0.0.0 ) \n" +
                " parameter 2 : Visual Setup Path ", version);

            // Any argument count other than zero or two falls through with no output.
            switch (args.Length)
            {
                case 0:
                    Console.WriteLine(_usage);
                    VersionMaker(version);
                    break;
                case 2:
                    string setupVersion = args[0];
                    string setupPath = args[1];
                    InstallerVersionSetting(setupVersion, setupPath);
                    break;
            }
        }

        private static string GetVersion()
        {
            return getAssembly().GetName().Version.ToString();
        }

        private static void InstallerVersionSetting(string setupVersion, string setupPath)
        {
            ChangeInstallerVersion(setupVersion, setupPath);
            // The XML gets this tool's assembly version, not setupVersion.
            VersionMaker(GetVersion());
        }

        public static Assembly getAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }


        private static void VersionMaker(string version)
        {
            string serverIP = IpSetting.serverIP;
            string serverUpdateListUrl = IpSetting.serverUpdateListUrl;
            string serverUrl = IpSetting.serverUrl;
            string serverUpdateZipUrl = IpSetting.serverUpdateZipUrl;

            // The url and serverUrl entries gain a trailing slash, changelog stays empty and
            // mandatory is fixed to true.
            string versionXml = string.Format(
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<item>\n" +
                "    <version>{0}</version>\n" +
                "    <storage>{1}</storage>\n" +
                "    <url>{2}/</url>\n" +
                "    <serverUrl>{3}/</serverUrl>\n" +
                "    <changelog></changelog>\n" +
                "    <mandatory>{4}</mandatory>\n" +
                "    <updateListUrl>{5}</updateListUrl>\n" +
                "</item>",
                version,
                serverUpdateZipUrl,
                serverUrl,
                serverIP,
                "true",
                serverUpdateListUrl);

            // Overwrites any existing version.xml beside the executable.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "\\version.xml", versionXml);

        }

        public static void ChangeInstallerVersion(string version, string setupPath)
        {
            //Open setup Files
            StreamReader sr = File.OpenText(setupPath);
            string contents = string.Empty;
            try
            {
                // In each pattern the unescaped dot after 8 matches any character, so the ':' in
                // "8:" is matched. The version pattern consumes three dot-separated numbers, e.g.
                // 8:1.0.5, which are replaced by 8: plus the given version.
                Regex productVersion = new Regex("(?:\\\"ProductVersion\\\" = \\\"8.)([0-9]*)\\.([0-9]*)\\.([0-9]*)");
                Regex productCode = new Regex("(?:\\\"ProductCode\\\" = \\\"8.){([\\d\\w-]+)}");
                Regex packageCode = new Regex("(?:\\\"PackageCode\\\" = \\\"8.){([\\d\\w-]+)}");

                contents = sr.ReadToEnd();
                contents = productVersion.Replace(contents, "\"ProductVersion\" = \"8:" + version);
                // ProductCode and PackageCode each get their own newly generated uppercase GUID in
                // braces.
                contents = productCode.Replace(contents, "\"ProductCode\" = \"8:{" + Guid.NewGuid().ToString().ToUpper() + "}");
                contents = packageCode.Replace(contents, "\"PackageCode\" = \"8:{" + Guid.NewGuid().ToString().ToUpper() + "}");
            }finally
            {
                // The reader is closed before the file is rewritten below; if reading or replacing
                // throws, nothing is written.
                sr.Close();
            }
            File.WriteAllText(setupPath, contents, Encoding.UTF8);
        }

        public static string VersionIncrease(string version)
        {
            string[] _versionFormat;
            _versionFormat = version.Split('.');

            // Only the third component is incremented, e.g. 1.2.3 becomes 1.2.4. A fourth
            // component is dropped, and fewer than three parts throw IndexOutOfRangeException.
            return _versionFormat[0] + "." + _versionFormat[1] + "." + (Convert.ToInt32(_versionFormat[2]) + 1);
        }
    }
}
