/*
 * Grid subclass whose constructor only builds its XAML-declared content via InitializeComponent.
 */
using System.Windows;

namespace NXTether.Views.LiveViewComponents
{
    public partial class LiveViewNormal : System.Windows.Controls.Grid
    {
        public LiveViewNormal()
        {
            InitializeComponent();
        }
    }
}
