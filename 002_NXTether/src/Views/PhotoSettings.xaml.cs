/*
 * Photo settings window whose close button closes it and whose title bar lets the user drag it.
 */
using System.Windows;

namespace NXTether.Views
{
    public partial class PhotoSettings : Window
    {
        public PhotoSettings()
        {
            InitializeComponent();

            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }
    }
}
