/*
 * Shows the options dialog, owned by the single main window, with a tree of sections beside a
 * frame that hosts the selected page. Clicking a tree item creates that section's page the first
 * time and reuses the same instance afterwards, so edits survive switching sections. On OK only
 * the international settings page is checked: a changed language is saved, applied, and pushed to
 * the main window before closing. Cancel just closes.
 */
using NLog;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace QI4A
{
    public partial class OptionsWindow : Window
    {
        #region logger
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        #endregion

        NavigationService naviService;
        /// <summary>
        /// Single() throws unless exactly one MainWindow is open, and this initializer runs before
        /// the constructor body, so the main window must already exist.
        /// </summary>
        MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().Single();
        /// <summary>
        /// Holds the pages created so far; each property stays null until its section is first
        /// shown.
        /// </summary>
        OptionPages optionPages = new OptionPages();

        public OptionsWindow()
        {
            InitializeComponent();
            Owner = mainWindow;
            DataContext = this;

            InitLangugeResource();
            initValues();
            initUIElements();
        }

        private void InitLangugeResource()
        {
            environmentTreeViewItem.Header = ResourceManager.resources.GetString("treeViewItemEnvironment");
            generalTreeViewItem.Header = ResourceManager.resources.GetString("treeViewItemGeneral");
            interSettingTreeViewItem.Header = ResourceManager.resources.GetString("treeViewItemInterSetting");
            okButton.Content = ResourceManager.resources.GetString("buttonOk");
            cancelButton.Content = ResourceManager.resources.GetString("buttonCancel");
        }

        private void initValues()
        {
            naviService = optionsFrame.NavigationService;
        }

        private void initUIElements()
        {
            // Set icon.
            Icon = ResourceManager.settingsIcon;
        }

        /// <summary>
        /// Runs once the native window handle exists and before the window is shown, so the window
        /// chrome can be changed here.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // Remove icon and maximize/minimize button.
            WindowHelper.RemoveIcon(this);
            WindowHelper.RemoveMaximumAndMinimumBox(this);
        }

        private void generalTreeViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            showPage(OptionsPageType.General);
        }

        private void interSettingTreeViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            showPage(OptionsPageType.InternationalSettings);
        }

        enum OptionsPageType
        {
            General, InternationalSettings
        }
        private class OptionPages
        {
            public GeneralPage generalPage { get; set; }
            public InternationalSettingsPage internationalSettingsPage { get; set; }
        }

        /// <summary>
        /// Creates the requested page on first use and reuses it later; an unknown type is logged
        /// and leaves the frame unchanged.
        /// </summary>
        private void showPage(OptionsPageType type)
        {
            _ = optionsFrame.Content;
            // Declared dynamic so either page type can be held before being assigned to the frame.
            dynamic newContent = null;

            switch (type)
            {
                case OptionsPageType.General:
                    if (optionPages.generalPage == null)
                    {
                        optionPages.generalPage = new GeneralPage();
                    }
                    newContent = optionPages.generalPage;
                    break;
                case OptionsPageType.InternationalSettings:
                    if (optionPages.internationalSettingsPage == null)
                    {
                        optionPages.internationalSettingsPage = new InternationalSettingsPage();
                    }
                    newContent = optionPages.internationalSettingsPage;
                    break;
                default:
                    log.Error("Invalid type");
                    return;
            }
            optionsFrame.Content = newContent;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Null when the user never opened the international section; then no language change
            // is applied.
            var pageInter = optionPages.internationalSettingsPage;
            if (pageInter != null)
            {
                if (pageInter.isLangChanged)
                {
                    // Saves the new code first, then sets the localization, then reloads the main
                    // window's resources so its texts use the new language.
                    pageInter.wirteLangCodeToConfig();

                    MainWindow.setLocalization(pageInter.langCode);
                    mainWindow.reloadResource();
                }
            }

            Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without applying anything; changes made on the pages are not saved here.
            Close();
        }

        private void optionsFrame_Navigating(object sender, NavigatingCancelEventArgs e)
        {

        }


    }
}
