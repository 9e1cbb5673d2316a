/*
 * Code-behind for the picture control window, which closes from its close button and can be
 * dragged by its title bar.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// PictureControlPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class PictureControlPopup : Window
    {
        public PictureControlPopup()
        {
            InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }
    }
}
