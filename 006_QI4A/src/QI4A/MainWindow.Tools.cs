using System.Linq;
using System.Windows;
using CommonLibrary.Utils;

namespace QI4A
{
    /// <summary>
    /// 도구 메뉴: 옵션, 도움말
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// 마지막으로 표시된 분석 창의 HelpDocumentKeyType.
        /// 도움말 메뉴의 HelpControl은 자기가 놓인 창(주 화면)의 이 속성으로 도움말 문서(HelpDocuments/&lt;이름&gt;.html)를 엽니다.
        /// </summary>
        public HelpDocumentKeyType HelpDocumentKeyType { get; set; } = HelpDocumentKeyType.None;

        static MainWindow()
        {
            EventManager.RegisterClassHandler(typeof(Window), LoadedEvent, new RoutedEventHandler(anyWindow_Loaded));
        }

        // 창이 표시되면, 그 창에 HelpDocumentKeyType이 있을 때 주 화면의 HelpDocumentKeyType으로 옮깁니다.
        private static void anyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is MainWindow || sender.GetType().GetProperty(nameof(HelpDocumentKeyType)) == null)
                return;

            MainWindow mainWindow = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
            if (mainWindow != null)
                mainWindow.HelpDocumentKeyType = ReflectionUtils.GetPropValue<HelpDocumentKeyType>(sender, nameof(HelpDocumentKeyType));
        }

        private void menuOptions_Click(object sender, RoutedEventArgs e)
        {
            new OptionsWindow().ShowDialog();
        }
    }
}
