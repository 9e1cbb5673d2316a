/*
 * Code-behind for the recording settings window, which closes from its close button and can be
 * dragged by its title bar.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// RecordingSettingsPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class RecordingSettingsPopup : Window
    {
        public RecordingSettingsPopup()
        {
            InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }
    }
}
