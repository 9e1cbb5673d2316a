/*
 * Shows a CustomMsgBox modally on the UI thread and keeps the last instance in a static field, so
 * other code can close it or ask whether it is showing.
 */
using System.Windows;

namespace NXTether
{
    public static class CustomMessageBox
    {
        /// <summary>
        /// Holds only the most recent box; each Show replaces it.
        /// </summary>
        static CustomMsgBox msg;
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // Invoke blocks the caller until ShowDialog returns, so Result is read after the user
            // has closed the box.
            CustomMsgBox box = null;
            Application.Current.Dispatcher.Invoke(() =>
            {
                box = new CustomMsgBox(owner, messageBoxText, caption, button, icon);
                msg = box;
                box.ShowDialog();
            });
            return box.Result;
        }
        public static void Close()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (msg != null && msg.IsVisible)
                {
                    msg.Close();
                }
            }
            );
        }
        /// <summary>
        /// Returns false when no box has been shown yet.
        /// </summary>
        public static bool IsVisible()
        {
            if (msg != null)
            {
                if (msg.IsVisible)
                    return true;
            }

            return false;
        }
    }
}
