// Stand-in for MahApps.Metro.Controls.MetroWindow: a plain WPF Window that holds the
// window options the project sets; it draws no Metro theme of its own.
using System.Windows;

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// The properties only hold values here; MahApps instead saves window placement and hides the
    /// minimize or maximize buttons set false.
    /// </summary>
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty SaveWindowPositionProperty =
            DependencyProperty.Register(nameof(SaveWindowPosition), typeof(bool), typeof(MetroWindow), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowMinButtonProperty =
            DependencyProperty.Register(nameof(ShowMinButton), typeof(bool), typeof(MetroWindow), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowMaxRestoreButtonProperty =
            DependencyProperty.Register(nameof(ShowMaxRestoreButton), typeof(bool), typeof(MetroWindow), new PropertyMetadata(true));

        public bool SaveWindowPosition
        {
            get => (bool)GetValue(SaveWindowPositionProperty);
            set => SetValue(SaveWindowPositionProperty, value);
        }

        public bool ShowMinButton
        {
            get => (bool)GetValue(ShowMinButtonProperty);
            set => SetValue(ShowMinButtonProperty, value);
        }

        public bool ShowMaxRestoreButton
        {
            get => (bool)GetValue(ShowMaxRestoreButtonProperty);
            set => SetValue(ShowMaxRestoreButtonProperty, value);
        }
    }
}
