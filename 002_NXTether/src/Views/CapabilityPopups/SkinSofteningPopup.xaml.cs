/*
 * Popup window whose constructor loads its XAML, then lets the close button close it and a left
 * press on the title bar drag it.
 */
namespace NXTether.Views.CapabilityPopups
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class SkinSofteningPopup : Window
    {
        public SkinSofteningPopup()
        {
            this.InitializeComponent();

            // BUTTON CLICK
            this.CloseButton.Click += (s, e) => this.Close();

            // TITLEBAR DRAG
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => this.DragMove();            
        }
    }
}
