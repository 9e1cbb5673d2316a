namespace NXTether.Views.CapabilityPopups
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for PhotoISOPopup.xaml
    /// </summary>
    public partial class PhotoISOPopup : Window
    {
        public PhotoISOPopup()
        {
            this.InitializeComponent();

            // BUTTON CLICK
            this.CloseButton.Click += (s, e) => this.Close();

            // TITLEBAR DRAG
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => this.DragMove();
        }
    }
}
