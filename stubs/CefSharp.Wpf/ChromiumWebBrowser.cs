// Stand-in for CefSharp.Wpf.ChromiumWebBrowser: a control that holds the Address it is
// given; no browser engine runs behind it and it draws nothing of its own.
using System.Windows;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control
    {
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register(nameof(Address), typeof(string), typeof(ChromiumWebBrowser), new PropertyMetadata(null));

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }
    }
}

namespace CefSharp
{
    // Stand-in for the CefSharp core namespace: the project imports it (`using CefSharp;`) but uses nothing from it.
    internal static class NamespaceMarker { }
}
