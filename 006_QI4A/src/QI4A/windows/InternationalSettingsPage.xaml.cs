/*
 * Lets the user choose the display language and stores it. The constructor reads the stored code
 * through MainWindow.readLanguageCode and selects it in the combo box. Each new selection updates
 * langCode and records whether it differs from the stored code. wirteLangCodeToConfig writes
 * langCode into the configuration and saves the file; if that throws, it logs the error and shows
 * a message box.
 */
using System;
using System.Windows.Controls;
using CommonLibrary.Enums;
using NLog;

namespace QI4A
{
    /// <summary>
    /// 옵션 창의 국제 설정 페이지: 화면 언어를 고릅니다.
    /// 고른 언어는 설정 파일의 Options.Language.LanguageCode에 쓰이고, MainWindow가 시작할 때 읽습니다.
    /// </summary>
    public partial class InternationalSettingsPage : Page
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// True only while the chosen code differs from the stored one, so choosing the stored
        /// language again sets it back to false.
        /// </summary>
        public bool isLangChanged { get; private set; } = false;
        public LanguageCode langCode { get; private set; }

        public InternationalSettingsPage()
        {
            InitializeComponent();

            langCode = MainWindow.readLanguageCode();
            languageComboBox.SelectedValue = langCode;
        }

        private void languageComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The pattern match skips a null or non-LanguageCode selection, so langCode keeps its
            // last valid value.
            if (languageComboBox.SelectedValue is LanguageCode code)
            {
                langCode = code;
                isLangChanged = langCode != MainWindow.readLanguageCode();
            }
        }

        public void wirteLangCodeToConfig()
        {
            try
            {
                ProjectManager.Config.Options.Language.LanguageCode.Value = langCode.ToString();
                ConfigManager.SaveConfigurationFile();
                log.Info("Language : " + langCode);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                ResponseManager.popUpErrorUserMessageBox("설정 파일에 언어를 저장할 수 없습니다.", ex);
            }
        }
    }
}
