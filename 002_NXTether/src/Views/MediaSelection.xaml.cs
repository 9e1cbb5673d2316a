/*
 * Destination picker window that closes itself after any destination radio button is clicked, but
 * only once it has been active for a moment.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views
{
    public partial class MediaSelection : Window
    {
        private bool _is_open = false;

        public MediaSelection()
        {
            InitializeComponent();

            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();

            RdiBtn_Card.Click += DestinationChangeButton_Click;
            RdiBtn_Pc.Click += DestinationChangeButton_Click;
            RdiBtn_Pc_Card.Click += DestinationChangeButton_Click;
        }

        protected override async void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
            // Clicks in the first 100 ms after activation leave the window open, because _is_open
            // is still false.
            await Task.Delay(100);
            _is_open = true;
        }

        private async void DestinationChangeButton_Click(object sender, RoutedEventArgs e)
        {
            // Awaiting briefly lets the click's own handling finish before the window closes.
            await Task.Delay(10);
            if (_is_open) Close();
        }
    }
}
