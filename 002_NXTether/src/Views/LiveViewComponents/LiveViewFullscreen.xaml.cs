/*
 * Grid-derived view whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.LiveViewComponents
{
    public partial class LiveViewFullscreen : Grid
    {
        public LiveViewFullscreen()
        {
            InitializeComponent();
        }
    }
}
