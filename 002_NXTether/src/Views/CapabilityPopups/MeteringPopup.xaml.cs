/*
 * Code-behind for the metering window: the close button closes it, and a left-button press on the
 * title bar drags it.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// MeteringPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class MeteringPopup : Window
    {
        public MeteringPopup()
        {
            InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }
    }
}
