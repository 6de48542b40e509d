/*
 * Builds update-server addresses by reading a base address once from ServerUrl.txt and joining
 * fixed folder and file names onto it.
 */
namespace OBVETRA.UpdateConfig
{
    public static class IpSetting
    {
        private static string setServerIP()
        {
            var text = System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + @"\ServerUrl.txt");

            return text.Trim();
        }
        
        /// <summary>
        /// Static initializers run in textual order, so this must stay above serverUrl, and a
        /// missing or unreadable file makes the first use of the class throw.
        /// </summary>
        public static string serverIP = setServerIP();

        public static  string server_projectDir = "OBVETRA_project";
        public static  string updateFileName = "UpdateList.xml";
        public static  string versionFileName = "version.xml";
        public static  string updateZipFileName = "update.zip";

        public static readonly string serverUrl = serverIP + server_projectDir + "/";
        public static readonly string serverUpdateListUrl = serverUrl + "/" + updateFileName;
        public static readonly string serverVersionFileUrl = serverUrl + versionFileName;
        public static readonly string serverUpdateZipUrl = serverUrl + updateZipFileName;

    }
}
