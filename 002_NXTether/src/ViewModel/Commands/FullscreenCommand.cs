/*
 * Toggles the live-view window between borderless, maximized full screen and its previous state,
 * and exposes IsFullscreen as a bindable property. Each Execute looks the window up again among
 * the application's open windows, flips the flag and then applies or undoes the full-screen style.
 * The window state saved on entry is the one a later toggle restores. The command ignores its
 * parameter and is always enabled.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    /// <summary>
    /// This command toggles the Lv window between fullscreen and its
    /// original size.
    /// </summary>
    public class FullscreenCommand : ICommand, INotifyPropertyChanged
    {
        /// <summary>
        /// The previous window state. Used when leaving fullscreen mode.
        /// </summary>
        private WindowState _previousState;

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Not needed
            add { }
            remove { }
        }

        /// <summary>
        /// Determines whether this instance can execute the specified argument.
        /// </summary>
        /// <param name="c">Ignored.</param>
        /// <returns><c>True</c>. This command can always be run.</returns>
        public bool CanExecute(object c)
        {
            return true;
        }

        /// <summary>
        /// Gets a value that indicates whether or not the LvWindow is in fullscreen mode.
        /// </summary>
        public bool IsFullscreen
        {
            get
            {
                return _isFullscreen;
            }
            private set
            {
                // Assigning the same value again raises no PropertyChanged.
                if (value == _isFullscreen)
                {
                    return;
                }

                _isFullscreen = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsFullscreen"));
            }
        }
        /// <summary>
        /// Backs <see cref="IsFullscreen"/>.
        /// </summary>
        private bool _isFullscreen;

        /// <summary>
        /// Instructs the command to execute its routine.
        /// </summary>
        /// <param name="parameter">Ignored.</param>
        public void Execute(object parameter)
        {
            Window window = GetLvWindow();

            // With no live-view window open, nothing changes and IsFullscreen keeps its value.
            if (window == null)
            {
                return;
            }

            // The flag is flipped before the branch, so the branch acts on the new mode.
            IsFullscreen = !IsFullscreen;

            if (IsFullscreen)
            {
                _previousState = window.WindowState;

                // Passing through Normal before Maximized makes the maximize a real state change
                // even if the window was already maximized, so it is applied again without a
                // border.
                window.WindowStyle = WindowStyle.None;
                window.WindowState = WindowState.Normal;
                window.WindowState = WindowState.Maximized;
            }
            else
            {
                // After entering full screen the window is normally still maximized, which selects
                // SingleBorderWindow; ThreeDBorderWindow is chosen only if the state was changed
                // in the meantime.
                window.WindowStyle = window.WindowState == WindowState.Maximized ? WindowStyle.SingleBorderWindow : WindowStyle.ThreeDBorderWindow;

                // This restores the state saved on entry; before any entry the field holds its
                // default, Normal.
                window.WindowState = _previousState;
            }
        }

        /// <summary>
        /// Gets the LV window from the list of open windows.
        /// </summary>
        /// <returns>The LV window if it is open; otherwise, <c>null</c>.</returns>
        private Window GetLvWindow()
        {
            // The first LvWindow found is returned.
            foreach (var window in Application.Current.Windows)
            {
                var lvWindow = window as Views.LvWindow;

                if (lvWindow != null)
                {
                    return lvWindow;
                }
            }

            return null;
        }
    }
}
