using System;
using System.IO;
using System.Windows;
using NLog;

namespace QI4A
{
    /// <summary>
    /// 프로그램 시작: 로그 설정(NLog.config)과 설정 파일(Config/QdaConfig.json)을 읽은 뒤 시작 창(ProjectManagementWindow)을 띄웁니다.
    /// </summary>
    public partial class App : Application
    {
        public const string NLOG_CONFIG_FILE = "NLog.config";

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            LogManager.Setup().LoadConfigurationFromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, NLOG_CONFIG_FILE));
            Logger log = LogManager.GetCurrentClassLogger();

            // 사용자 설정(AppData)이 있으면 그것을, 없으면 프로그램과 함께 배포된 설정을 읽습니다.
            ConfigManager.ConfigPermission permission = ConfigManager.GetPermissionInfo();
            string configFilePath = permission.canReadAppDataConfig ? ConfigManager.GetAppDataConfigPath() : ConfigManager.GetConfigFilePath();
            if (!ConfigManager.configuration(configFilePath) || ConfigManager.Config == null)
            {
                log.Error("Config file can not be read: " + configFilePath);
                MessageBox.Show("설정 파일을 읽을 수 없습니다.\n" + configFilePath, "QI4A", MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown(1);
                return;
            }
            log.Info("Config file: " + configFilePath);

            // 업데이트가 있으면 업데이트 창만 보입니다 (그 창을 닫으면 프로그램이 끝납니다).
            ProjectManagementWindow startWindow = new ProjectManagementWindow();
            if (!startWindow.updateWin.IsStartUpdater)
                startWindow.Show();
        }
    }
}
