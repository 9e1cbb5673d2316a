/*
 * Code-behind for the movie ISO window, which closes from its close button and can be dragged by
 * its title bar.
 */
using NXTether.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// MovieISOPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class MovieISOPopup : Window
    {
        public MovieISOPopup()
        {
            InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }
    }
}
