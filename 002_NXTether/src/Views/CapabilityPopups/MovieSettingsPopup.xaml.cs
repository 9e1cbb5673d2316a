/*
 * Code-behind for the movie settings window, which closes from its close button and moves when its
 * title bar is dragged.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// MovieSettingsPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class MovieSettingsPopup : Window
    {
        public MovieSettingsPopup()
        {
            InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }
    }
}
