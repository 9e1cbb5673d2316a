/*
 * Flips a ToggleButton's checked state, but only when all four appearance enable flags are set and
 * the button's DataContext is a VMBellerioManager with the camera connected, the shooting area
 * enabled and no focus-shift shooting in progress.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace NXTether.ViewModel.ShortcutCommands
{
    public class TogglePopupCommand : ICommand
    {
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => parameter is ToggleButton;
        public void Execute(object parameter)
        {
            var popupHost = parameter as ToggleButton;
            if (popupHost is null) return;
            // All four flags must be true; any false flag blocks the toggle.
            bool enable = Extensions.Apperance.GetPrimaryEnable(popupHost) && Extensions.Apperance.GetSecondaryEnable(popupHost) && Extensions.Apperance.GetTertiaryEnable(popupHost) && Extensions.Apperance.GetQuadEnable(popupHost);
            var VM = popupHost.DataContext as VMBellerioManager;

            // A null DataContext or any other type leaves the button unchanged.
            if (VM != null && VM.cameraConnected && VM.IsShootingAreaEnabled && !VM.IsFocusShiftShootingFromCamera && enable)
                popupHost.IsChecked = !popupHost.IsChecked;
        }
    }
}
