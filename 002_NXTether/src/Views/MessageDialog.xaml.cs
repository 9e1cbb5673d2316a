/*
 * The one dialog that MessageController.ShowMessageBox fills and shows: it shows the title, text and
 * icon of MessageController.Instance. Closing it only hides it, so the same window shows the next
 * message.
 */
using System.ComponentModel;
using System.Windows;

namespace NXTether.Views
{
    public partial class MessageDialog : Window
    {
        private static MessageDialog _instance;

        /// <summary>
        /// Created on first use, on the calling (UI) thread.
        /// </summary>
        public static MessageDialog Instance => _instance ?? (_instance = new MessageDialog());

        private MessageDialog()
        {
            InitializeComponent();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
