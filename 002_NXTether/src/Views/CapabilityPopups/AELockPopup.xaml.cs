/*
 * A popup window that closes from its close button and can be dragged by pressing the left mouse
 * button on its title bar.
 */
using System.Windows;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// Interaction logic for AELockPopup.xaml
    /// </summary>
    public partial class AELockPopup : Window
    {
        public AELockPopup()
        {
            InitializeComponent();

            this.CloseButton.Click += (s, e) => { this.Close(); };
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => { this.DragMove(); };

        }
    }
}
