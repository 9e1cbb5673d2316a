/*
 * Shows a modal checkbox dialog on the application's UI thread and returns the button the user
 * picked. It keeps the last opened dialog in a static field so other code can close it or ask
 * whether it is showing. Both Show overloads build the dialog inside Dispatcher.Invoke, block
 * until ShowDialog returns, then read its Result.
 */
using NXTether.ViewModel;
using System.Windows;

namespace NXTether
{
    public static class CheckBoxDialogCustomHelper
    {
        /// <summary>
        /// Holds only the most recently shown dialog; a later Show replaces it, so Close and
        /// IsVisible act on the newest one.
        /// </summary>
        private static CheckDialogBoxCustom msg;
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxImage image, MessageBoxButtonCustom button)
        {
            CheckDialogBoxCustom dialog = null;
            System.Windows.Application.Current.Dispatcher.Invoke(delegate
            {
                dialog = new CheckDialogBoxCustom(messageBoxText, caption, image, button);
                msg = dialog;
                dialog.ShowDialog();
            });

            // Result is read after Invoke returns, when the modal loop has already ended.
            return dialog.Result;
        }

        public static MessageBoxResult Show(System.Windows.Window owner, int id, MessageBoxImage image, MessageBoxButtonCustom button, string title = "", string message = "")
        {
            CheckDialogBoxCustom dialog = null;
            System.Windows.Application.Current.Dispatcher.Invoke(delegate
            {
                dialog = new CheckDialogBoxCustom(owner, id, image, button, title, message);
                msg = dialog;
                dialog.ShowDialog();
            });

            return dialog.Result;
        }

        public static void Close()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(delegate
            {

                if (msg != null && msg.IsVisible)
                {
                    msg.Close();
                }
            });
        }

        public static bool IsVisible()
        {
            if (msg != null && msg.IsVisible)
                return true;
            else
                return false;
        }
    }
}
