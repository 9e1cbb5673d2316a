/*
 * Handles a close shortcut for whichever application window is active. On the main window it
 * notifies the popup host, then hides or closes every other visible, initialized window whose
 * namespace starts with NXTether. On the live-view window it leaves fullscreen if active and
 * otherwise closes. The settings, connection and options windows are hidden, and any other window
 * is closed.
 */
using NXTether.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace NXTether.ViewModel.ShortcutCommands
{
    public sealed class CloseWindowCommand : ICommand
    {
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter)
        {
            // Works on a snapshot, so windows closed inside the loop do not change the collection
            // being iterated.
            Window[] windows = new Window[Application.Current.Windows.Count];
            Application.Current.Windows.CopyTo(windows, 0);
            Window target = windows.FirstOrDefault(x => x.IsActive);
            if (target is null)
                return;

            if (target is MainWindow Window)
            {
                if (Window.DataContext is IPopupHost VM)
                    VM.OnPopupRequested();
                foreach (Window window in windows)
                {
                    // Only windows whose type namespace has NXTether as its first segment are
                    // touched.
                    string NXTether = window.GetType().Namespace.Split('.').First();
                    if (NXTether != "NXTether")
                        continue;
                    if (window != Window && window.IsVisible && window.IsInitialized == true)
                    {
                        // These three are hidden rather than closed, so the same instances can be
                        // shown again.
                        if (window is Settings_ModeWindow || window is Connection_Window || window is Options)
                            window.Hide();
                        else
                            window.Close();
                    }
                }
            }
            else
            {
                if (target is LvWindow lvWindow)
                {
                    if (lvWindow.DataContext is LvViewModel vm)
                    {
                        // In fullscreen the shortcut exits fullscreen instead of closing the
                        // window.
                        if (vm.FullscreenCommand.IsFullscreen)
                            vm.FullscreenCommand.Execute(lvWindow.Content);
                        else
                            lvWindow.Close();
                    }
                    else
                        lvWindow.Close();
                }
                else if (target is Settings_ModeWindow || target is Connection_Window || target is Options)
                {
                    // The main window's host is notified before the popup-style window is hidden.
                    if (Application.Current.MainWindow.DataContext is IPopupHost VM)
                        VM.OnPopupRequested();
                    target.Hide();
                }
                else
                {
                    target.Close();
                }
            }
        }
    }
}
