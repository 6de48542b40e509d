using System.Windows.Controls;

namespace QI4A
{
    /// <summary>
    /// 옵션 창의 일반 페이지
    /// </summary>
    public partial class GeneralPage : Page
    {
        /// <summary>
        /// Holds no logic beyond loading its XAML.
        /// </summary>
        public GeneralPage()
        {
            InitializeComponent();
        }
    }
}
