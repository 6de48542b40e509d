/*
 * Reads a JSON configuration file into the shared static Config and probes two places a
 * configuration file may live: a Config folder beside the executable and a folder under the user's
 * roaming application data directory. configuration() records the path it loads from in
 * documentPath, and SaveConfigurationFile writes Config back to that same path, so configuration
 * must run first. GetPermissionInfo tests existence, readability and writability of these
 * locations and returns the results in one static ConfigPermission instance.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using NLog;

namespace QI4A
{
    /// <summary>
    /// 設定ファイル全体の情報を扱うクラスです
    /// </summary>
    public sealed class ConfigManager
    {
        // 設定ファイル
        public static CommonQILibrary.Models.ConfigModel Config { get; set; } = null;

        // 設定ファイル名
        public static string CONFIG_FILE_NAME { get; } = "QdaConfig.json";
        
        // 設定ファイルの格納先
        public static string CONFIG_FILE_DIRECTORY { get; } = "Config";

        // 本アプリのディレクトリ
        public static string APP_PATH { get; } = "QDA";
        
        // AppDataのサブディレクトリ
        public static string appDataSubDir { get; } = ConfigManager.APP_PATH + ConfigManager.CONFIG_FILE_DIRECTORY;
        /// <summary>
        /// Empty until configuration() runs; it is the only place this is set.
        /// </summary>
        private static string documentPath = string.Empty;

        // ログ
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();                      

        // Gage RR Study Configuration
        public const string configOptionElementAnova = "GageRnRStudyAnovaOption";
        public const string configOptionElementXbarAndR = "GageRnRStudyXbarAndROption";
        public const string configOptionElementNestedAnova = "GageRnRStudyNestedAnovaOption";
        
        // Permission
        public static ConfigPermission configPermission = new ConfigPermission();

        /// <summary>
        /// 設定ファイルの読み込みです 
        /// </summary>
        /// <param name="configFilePath"></param>
        /// <returns></returns>
        public static bool configuration(string configFilePath)
        {
            // Stored before the read, so the path is kept even when loading fails and a later save
            // targets it.
            documentPath = configFilePath;

            try
            {
                // Any failure in reading or parsing is logged and returns false, leaving Config
                // unchanged.
                Config = JsonConvert.DeserializeObject<CommonQILibrary.Models.ConfigModel>(System.IO.File.ReadAllText(documentPath));
            }
            catch (Exception ex) 
            {
                log.Error(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 設定ファイルの権限情報を取得する
        /// </summary>
        public static ConfigPermission GetPermissionInfo()
        {
            // The write probe on the next line repeats this read probe internally.
            configPermission.canReadSubDirConfig = tryReadFile(GetConfigFilePath());
            configPermission.canReadAppDataConfig = tryReadFile(GetAppDataConfigPath());
            // Only the base-directory file is probed for writing; the AppData copy is not.
            configPermission.isWritePermission = tryWriteFile(ConfigManager.GetConfigFilePath());
            configPermission.isExistAppDataAppDir = System.IO.Directory.Exists(ConfigManager.GetAppDataPath());
            configPermission.isExistAppDataAppSubDir = System.IO.Directory.Exists(ConfigManager.getAppDataAppSubDirPath());
            // Existence is checked apart from readability, so a file that exists but cannot be
            // opened gives isExistSubDirConfig true and canReadSubDirConfig false.
            configPermission.isExistSubDirConfig = System.IO.File.Exists(GetConfigFilePath());
            configPermission.isExistAppDataConfig = System.IO.File.Exists(GetAppDataConfigPath());
            return configPermission;
        }

        /// <summary>
        /// AppDataディレクトリへのパスを取得する
        /// </summary>
        public static string GetApplicationDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>
        /// AppData内の本アプリのディレクトリへのパスを取得する
        /// </summary>
        public static string GetAppDataPath()
        {
            return Path.Combine(GetApplicationDataPath(), APP_PATH);
        }

        /// <summary>
        /// appDataSubDir joins APP_PATH and CONFIG_FILE_DIRECTORY with no separator, so this
        /// returns the ApplicationData folder plus "QDAConfig".
        /// </summary>
        public static string getAppDataAppSubDirPath()
        {
            return Path.Combine(GetApplicationDataPath(), appDataSubDir);
        }

        /// <summary>
        /// 設定ファイルへのパスを取得する
        /// </summary>
        public static string GetConfigFilePath()
        {
            // Resolved from the running executable's base directory, not the current working
            // directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE_DIRECTORY, CONFIG_FILE_NAME);
        }

        public static string GetAppDataConfigPath()
        {
            // Gives ApplicationData, then "QDAConfig", then "QdaConfig.json".
            return Path.Combine(GetApplicationDataPath(), appDataSubDir, CONFIG_FILE_NAME);
        }

        /// <summary>
        /// 設定ファイルを上書きします
        /// </summary>
        public static void SaveConfigurationFile()
        {
            // Overwrites the whole file with the serialized Config; exceptions propagate to the
            // caller, including when documentPath is still empty.
            File.WriteAllText(documentPath, JsonConvert.SerializeObject(Config));
        }

        private static Boolean tryWriteFile(string filePath)
        {
            // File.OpenWrite creates missing files, so requiring a successful read first keeps the
            // probe from creating one and returns false for a missing file.
            if (tryReadFile(filePath) == false)
            {
                return false;
            }

            Boolean isSuccessTryWrite = false;
            try
            {
                // The stream is opened without truncation and closed at once, so the file's
                // content is not changed.
                using (var fw = File.OpenWrite(filePath))
                {
                    isSuccessTryWrite = true;
                }
            }
            catch
            {
            }

            return isSuccessTryWrite;
        }

        private static Boolean tryReadFile(string filePath)
        {
            Boolean isSuccessTryRead = false;
            try
            {
                // FileMode.Open fails on a missing file; every exception is swallowed and reported
                // as false.
                using (var fw = File.Open(filePath, FileMode.Open, FileAccess.Read))
                {
                    isSuccessTryRead = true;
                }
            }
            catch
            {
            }

            return isSuccessTryRead;
        }

        /// <summary>
        /// A single static instance is refilled and returned on each GetPermissionInfo call, so
        /// earlier callers see the new values.
        /// </summary>
        public class ConfigPermission
        {
            public bool canReadSubDirLogConfig;
            public bool canReadSubDirConfig;
            public bool canReadAppDataConfig;
            public bool isWritePermission;
            public bool isExistSubDirConfig;
            public bool isExistAppDataConfig;
            public bool isExistAppDataAppDir;
            public bool isExistAppDataAppSubDir;
        }
    }
}
