/*
 * Live-view window that calls the options-window activation whenever it gains focus, updates the
 * resolution on each size change, and cancels its own close unless the view model allows it.
 */
using System.Windows;
using System.ComponentModel;
using NXTether.ViewModel;
using NXTether.ViewModel.Commands;

namespace NXTether.Views
{
    public partial class LvWindow : Window
    {
        private readonly UpdateResolution updateResolution = new UpdateResolution();

        public LvWindow()
        {
            InitializeComponent();
            // Hooked on both GotFocus and Activated, so the call runs whichever of the two events
            // fires.
            this.GotFocus += (s, e) => VMBellerioManager.ActivateVisibleOptionsWindow();
            this.Activated += (s, e) => VMBellerioManager.ActivateVisibleOptionsWindow();
            // The camera sends the larger live-view image while the window exceeds the threshold size.
            this.SizeChanged += (s, e) => updateResolution.Execute(this);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            LvViewModel lvVm = this.DataContext as LvViewModel;
            if (lvVm != null)
            {
                VMBellerioManager vMBellerioManager = lvVm.VMBellerioManager;
                // During spot white balance the close is never cancelled. Otherwise
                // CanExitApplication decides. Without an LvViewModel the window closes normally.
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
