/*
 * Code-behind for the photo settings window: the close button closes it, and pressing on the title
 * bar lets the user drag it.
 */
using NXTether.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// PhotoSettingsPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class PhotoSettingsPopup : Window
    {
        public PhotoSettingsPopup()
        {
            InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }
    }
}
