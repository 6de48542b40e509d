/*
 * Changes the native Win32 frame of a WPF window through user32 calls on the handle that
 * WindowInteropHelper returns. RemoveIcon sets an extended style, clears both icons and makes the
 * frame redraw. RemoveMaximumAndMinimumBox clears two style bits and leaves the rest.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace QI4A
{
    /// <summary>
    /// 창의 제목 표시줄을 바꿉니다. (창 핸들이 생긴 뒤, SourceInitialized에서 부릅니다.)
    /// </summary>
    public static class WindowHelper
    {
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int WS_EX_DLGMODALFRAME = 0x0001;
        private const uint WM_SETICON = 0x0080;
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;
        private const uint SWP_NOZORDER = 0x0004;
        private const uint SWP_FRAMECHANGED = 0x0020;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam);

        // 제목 표시줄의 아이콘을 없앱니다.
        public static void RemoveIcon(Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;

            // A dialog modal frame is drawn without a system-menu icon; the existing extended
            // style bits are read first and kept.
            SetWindowLong(hwnd, GWL_EXSTYLE, GetWindowLong(hwnd, GWL_EXSTYLE) | WS_EX_DLGMODALFRAME);
            // wParam 0 is the small icon and 1 the big one; sending a null icon handle for both
            // clears them.
            SendMessage(hwnd, WM_SETICON, new IntPtr(0), IntPtr.Zero);
            SendMessage(hwnd, WM_SETICON, new IntPtr(1), IntPtr.Zero);
            // With NOMOVE, NOSIZE and NOZORDER the zero position and size arguments are ignored;
            // FRAMECHANGED makes the window recompute its frame so the new style shows.
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }

        // 최대화, 최소화 단추를 없앱니다.
        public static void RemoveMaximumAndMinimumBox(Window window)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;

            // Only the two button bits are cleared, e.g. an overlapped-window style 0x00CF0000
            // becomes 0x00CC0000; all other bits stay.
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);
        }
    }
}
