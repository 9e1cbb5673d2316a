using System.Windows.Controls;


namespace NXTether.Views.LiveViewComponents
{
    /// <summary>
    /// Interaction logic for ZoomNavigation.xaml
    /// </summary>
    public partial class ZoomNavigation : Canvas
    {
        public ZoomNavigation()
        {
            InitializeComponent();

        }
    }
}
