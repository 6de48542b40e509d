using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace QI4A.Tests
{
    // IpSetting reads BaseDirectory + @"\ServerUrl.txt"; on Linux that is a file named "\ServerUrl.txt" in the output folder.
    // It ends with a line break, as a hand-edited text file does.
    internal static class ServerUrlFile
    {
        public const string ServerIP = "http://127.0.0.1:5000/";

        /// <summary>
        /// Runs before any test in this assembly, so the file exists before IpSetting reads it.
        /// </summary>
        [ModuleInitializer]
        internal static void Write()
        {
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"\ServerUrl.txt", ServerIP + Environment.NewLine);
        }
    }
}
