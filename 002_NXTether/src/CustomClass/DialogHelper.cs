/*
 * Closes the standard Windows dialogs that the program has open on its UI thread, such as the file
 * and folder browsers, as if the user cancelled them. Those dialogs are native windows of the
 * dialog class "#32770" and are not among WPF's windows.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace NXTether.CustomClass
{
    public static class DialogHelper
    {
        private const string DialogClassName = "#32770";
        private const uint WM_CLOSE = 0x0010;

        private delegate bool EnumThreadWndProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(uint dwThreadId, EnumThreadWndProc lpfn, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();

        /// <summary>
        /// Posts a close request to every standard dialog of the UI thread.
        /// </summary>
        public static void CloseAllDialogs()
        {
            Application.Current?.Dispatcher.Invoke(() =>
            {
                EnumThreadWindows(GetCurrentThreadId(), (hWnd, lParam) =>
                {
                    var className = new StringBuilder(16);
                    GetClassName(hWnd, className, className.Capacity);
                    if (className.ToString() == DialogClassName)
                    {
                        PostMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                    }
                    return true;
                }, IntPtr.Zero);
            });
        }
    }
}
