/*
 * Closes or hides the setting dialogs and windows, and provides two UI helpers: the work-area
 * height of the screen under a window, and a wait that keeps the UI responsive. closeBrowseDialog
 * works in order: close every dialog, wait two seconds if a message box is showing and the option
 * window stays, close the message box, then hide the option window on the UI thread.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using NXTether.Common;
    using NXTether.Model;
    using Microsoft.Win32;
    using System.Windows.Threading;
    using NXTether.CustomUserControl;
    using NXTether;
    using NXTether.Properties;
    using Application = System.Windows.Application;

    public partial class VMBellerioManager
    {
        public static double GetCurrentHeight(System.Windows.Window window)
        {
            // Uses the screen that holds most of the window, and its work area leaves out the
            // taskbar. Example: a work area of 1040 gives 1056.
            return Screen.FromHandle(new WindowInteropHelper(window).Handle).WorkingArea.Height + 16;
        }

        private void NonBlockingSleep(double seconds)
        {
            // Runs a nested message loop until the background thread clears Continue, so the UI
            // keeps painting and handling input during the wait. Call it on the UI thread.
            DispatcherFrame frame = new DispatcherFrame();
            new Thread(() =>
            {
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
                frame.Continue = false;
            }).Start();
            Dispatcher.PushFrame(frame);
        }

        //Hide all settingdialogs
        private void closeBrowseDialog(bool IsDialogClose, bool IsOptionWinClose)
        {
            if (IsDialogClose)
            {
                NXTether.CustomClass.DialogHelper.CloseAllDialogs();

                if (CustomMessageBox.IsVisible() && !IsOptionWinClose)
                    NonBlockingSleep(2);

                CustomMessageBox.Close();
            }
            if (IsOptionWinClose)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (option != null)
                        option.Hide();
                }));
            }
        }

        /// <summary>
        /// Method to hide the setting dialog when it is visible
        /// </summary>
        /// <param name="visibility"></param>
        private void ClosesettingWindow(Visibility visibility)
        {
            // Any other visibility leaves sModeDlg untouched. Invoke makes the change on the UI
            // thread.
            if (visibility == Visibility.Visible)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    sModeDlg.Visibility = Visibility.Hidden;
                }));
            }
        }
    }
}
