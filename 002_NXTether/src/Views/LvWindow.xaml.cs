using System.Windows;
using System.ComponentModel;
using NXTether.ViewModel;

namespace NXTether.Views
{
    public partial class LvWindow : Window
    {
        public LvWindow()
        {
            InitializeComponent();
            this.GotFocus += (s, e) => VMBellerioManager.ActivateVisibleOptionsWindow();
            this.Activated += (s, e) => VMBellerioManager.ActivateVisibleOptionsWindow();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            LvViewModel lvVm = this.DataContext as LvViewModel;
            if (lvVm != null)
            {
                VMBellerioManager vMBellerioManager = lvVm.VMBellerioManager;
                if (!vMBellerioManager.LvViewModel.TouchNavigation.IsSpotWhiteBalance)
                {
                    if(!vMBellerioManager.CanExitApplication)
                    {
                        e.Cancel = true;
                    }
                }
            }
            base.OnClosing(e);
        }
    }
}
