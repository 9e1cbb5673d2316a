/*
 * Lays the main window and the live-view window side by side across the current screen. The
 * command's enabled state follows the open/close command: it re-raises that command's
 * CanExecuteChanged and allows execution only while the live-view window is open and the parameter
 * is a bool. Execute finds both windows among the application's open windows, restores the main
 * window, leaves full screen if needed and sizes both windows from the screen bounds. It then
 * hands positioning to AlingWindow, with the bool parameter deciding which window goes on the
 * left.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NXTether.Views;

namespace NXTether.ViewModel.Commands
{
    /// <summary>
    /// This command aligns the main window and the live view window side by side.
    /// </summary>
    public class AlingWindowCommand : ICommand
    {
        /// <summary>
        /// The view model.
        /// </summary>
        private readonly NxTetherLayout _layout;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlingWindowCommand"/> class.
        /// </summary>
        /// <param name="layout">The view model.</param>
        public AlingWindowCommand(NxTetherLayout layout)
        {
            _layout = layout;

            // Forwarding the open/close command's notifications keeps this command's enabled state
            // in step with LiveViewIsOpen, which CanExecute reads.
            _layout.VMBellerioManager.LvViewModel.OpenLvWindowCommand.CanExecuteChanged += (s, e) => { CanExecuteChanged?.Invoke(this, EventArgs.Empty); };
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// Indicates whether the <seealso cref="ICommand"/> can execute.
        /// </summary>
        /// <param name="parameter">Data used by the command. 
        /// If the command does not require data to be passed, this object can be set to a null reference.</param>
        /// <returns><c>True</c> if the command can be executed; otherwise, <c>false</c>.</returns>
        public bool CanExecute(object parameter)
        {
            // Both conditions must hold, so a null or non-bool parameter disables the command even
            // while the live-view window is open.
            return parameter is bool && _layout.VMBellerioManager.LvViewModel.OpenLvWindowCommand.LiveViewIsOpen;
        }

        /// <summary>
        /// Aligns the main window and the live view window on the current screen.
        /// </summary>
        /// <param name="parameter"><c>True</c> to place the live view window on the left; otherwise, the main window is placed on the left.</param>
        public void Execute(object parameter)
        {
            if (parameter is bool)
            {
                bool main = (bool)parameter;
                // Get a list of all currently open windows of the client.
                WindowCollection openWindows = Application.Current.Windows;
                int openWindowsCount = openWindows.Count;
                Window mainWindow = null;
                Window lvWindow = null;
                // If several windows of one type are open, the last one in the collection wins.
                for (int i = 0; i < openWindowsCount; i++)
                {
                    Window window = openWindows[i];
                    // Find the LV view.
                    if (window is LvWindow)
                    {
                        lvWindow = window;
                        // Find the main window.
                    }
                    else if (window is MainWindow)
                    {
                        mainWindow = window;
                    }
                }
                // Begin alignment.
                if (mainWindow != null && lvWindow != null)
                {
                    // Alignment happens only when both windows were found, and a maximized or
                    // minimized main window is first returned to Normal so its size and position
                    // can be set.
                    if (mainWindow.WindowState != WindowState.Normal)
                    {
                        mainWindow.WindowState = WindowState.Normal;
                    }

                    Rectangle bounds = NxTetherLayout.GetCurrentScreenBounds(out double dpi);

                    VMBellerioManager vm_main = System.Windows.Application.Current.MainWindow.DataContext as VMBellerioManager;
                    // Full screen is left before resizing because it makes the live-view window
                    // borderless and maximized; FullscreenCommand ignores its argument, so passing
                    // the window's content does not change what it toggles.
                    if (vm_main != null && vm_main.LvViewModel.FullscreenCommand.IsFullscreen)
                    {
                        vm_main.LvViewModel.FullscreenCommand.Execute(lvWindow.Content);
                    }

                    mainWindow.Width = 215.0;
                    // Example: on a screen 1920 wide with a main window whose width is 215,
                    // the live-view window gets 1920 - 215 + 32 = 1737, and on a screen 1080 high
                    // it gets a height of 1088.
                    lvWindow.Width = bounds.Width - mainWindow.Width + /* margin */ 32.0 ;
                    lvWindow.Height = bounds.Height + /* margin */ 8.0 ;

                    // True puts the live-view window on the left, and false puts the main window
                    // there.
                    if (main == true)
                    {
                        AlingWindow(lvWindow, mainWindow, bounds);
                    }
                    else
                    {
                        AlingWindow(mainWindow, lvWindow, bounds);
                    }
                }
            }
        }

        /// <summary>
        /// Places the right window just after the left one's width: with bounds.Left at 0
        /// and a left window 1737 wide, the left window sits at -8 and the right one at 1714, both
        /// at the top of the screen.
        /// </summary>
        private async void AlingWindow(Window leftWindow, Window rightWindow , Rectangle bounds)
        {
            // Normal -> Position -> Normal
            // Activateしてしばらくすると、LvWindowが最大化に移行するため

            leftWindow.WindowState = WindowState.Normal;
            rightWindow.WindowState = WindowState.Normal;

            leftWindow.Left = -8.0 + bounds.Left;
            leftWindow.Top = bounds.Top;

            rightWindow.Left = leftWindow.Width - 23.0 + bounds.Left;
            rightWindow.Top = bounds.Top;

            // Both windows are brought to the front, the right one last so that it ends up with
            // focus.
            leftWindow.Activate();
            rightWindow.Activate();
            
            // The short delay lets queued window messages run on the UI thread, and the states are
            // then set to Normal again to undo any state change that followed activation.
            await Task.Delay(10);
              
            leftWindow.WindowState = WindowState.Normal;
            rightWindow.WindowState = WindowState.Normal;

        }




    }
}
