/*
 * Shows the plain checkbox dialog with a standard MessageBoxButton in the same way: Show creates
 * it and shows it modally through the UI dispatcher, then returns its Result, while the static
 * field remembers the latest dialog for Close and IsVisible.
 */
using System.Windows;

namespace NXTether
{
    public static class CheckBoxDialogHelper
    {
        private static CheckBoxDialog msg;

        public static MessageBoxResult Show(System.Windows.Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            CheckBoxDialog dialog = null;
            System.Windows.Application.Current.Dispatcher.Invoke(delegate
            {
                dialog = new CheckBoxDialog(owner, messageBoxText, caption, button, icon);
                msg = dialog;
                dialog.ShowDialog();
            });

            return dialog.Result;
        }

        public static void Close()
        {
            // Close goes through the dispatcher and does nothing when no dialog was shown or the
            // last one is already hidden.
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
