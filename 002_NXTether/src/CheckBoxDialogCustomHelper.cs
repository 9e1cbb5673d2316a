using NXTether.ViewModel;
using System.Windows;

namespace NXTether
{
    public static class CheckBoxDialogCustomHelper
    {
        private static CheckDialogBoxCustom msg;
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxImage image, MessageBoxButtonCustom button)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(delegate
            {
                msg = new CheckDialogBoxCustom(messageBoxText, caption, image, button);
                msg.ShowDialog();
            });

            return msg.Result;
        }

        public static MessageBoxResult Show(System.Windows.Window owner, int id, MessageBoxImage image, MessageBoxButtonCustom button, string title = "", string message = "")
        {
            System.Windows.Application.Current.Dispatcher.Invoke(delegate
            {
                msg = new CheckDialogBoxCustom(owner, id, image, button, title, message);
                msg.ShowDialog();
            });

            return msg.Result;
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
