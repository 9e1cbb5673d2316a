/*
 * Code-behind for the portrait impression window: its close button closes it, and a left-button
 * press on the title bar drags it.
 */
using NXTether.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// PortraitImpressionPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class PortraitImpressionPopup : Window
    {
        public PortraitImpressionPopup()
        {
            InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }
    }
}
