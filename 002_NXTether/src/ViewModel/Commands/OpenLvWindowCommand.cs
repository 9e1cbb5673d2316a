/*
 * Opens and closes the live-view window, and thereby starts and stops live view. Opening creates
 * an LvWindow bound to the LvViewModel, copies the main window's key bindings, fixes its stored
 * position if needed, hooks a Closed handler and then starts live view on a worker thread. Closing
 * only calls Close: the Closed handler does all the teardown and clears the window field, the
 * single source of LiveViewIsOpen. Camera status callbacks and the view model's IsConnected
 * changes can open or close the window automatically. Each change raises CanExecuteChanged for the
 * buttons and for other commands that follow this one.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NXTether.Model;
using NXTether.Views;

namespace NXTether.ViewModel.Commands
{
    /// <summary>
    /// This command opens or closes the Lv window; that is, it starts or stops live view.
    /// </summary>
    public sealed class OpenLvWindowCommand : ICommand, INotifyPropertyChanged
    {
        /// <summary>
        /// The LvView view model.
        /// </summary>
        private readonly LvViewModel _viewModel;

        /// <summary>
        /// The Lv Window.
        /// </summary>
        private LvWindow window;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenLvWindowCommand"/> class.
        /// </summary>
        /// <param name="viewModel">The LvView view model.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="viewModel"/> is null.</exception>
        public OpenLvWindowCommand(LvViewModel viewModel)
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

            // This subscription lets an IsConnected change re-evaluate the command and close an
            // open window on disconnect.
            _viewModel.PropertyChanged += LvViewModel_PropertyChanged;
        }
        
        /// <summary>
        /// Gets a value that indicates whether or not the LvWindow is currently open.
        /// </summary>
        public bool LiveViewIsOpen
        {
            get
            {
                // This is true from the moment Execute creates the window until the Closed handler
                // clears the field, so it already reads true while live view is still starting.
                return window != null;
            }
        }
        
        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise an event for INotifyPropertyChanged.
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Determines whether a window is already open and whether
        /// this command can continue.
        /// </summary>
        /// <param name="parameter"><c>True</c> if it is valid to check this condition; otherwise, <c>false</c>.</param>
        /// <returns><c>True</c> if the command can be executed; otherwise, <c>false</c>.</returns>
        public bool CanExecute(object parameter)
        {
            // Because && binds tighter than ||, the command is enabled when the camera is
            // connected and either the window is closed (with any parameter) or it is open and the
            // parameter equals boxed true; closing therefore needs a true parameter, while a null
            // parameter can only open.
            return (parameter != null && parameter.Equals(true) && LiveViewIsOpen && window != null || (!LiveViewIsOpen && window == null))
                                            && _viewModel.VMBellerioManager.cameraConnected;
        }

        /// <summary>
        /// Opens the LvWindows if it is not already open. If the LvWindow is open, it 
        /// is closed.
        /// </summary>
        /// <param name="c">Ignored.</param>
        public async void Execute(object c)
        {
            // Make sure that the LvWindow may be opened or closed.
            if (!_viewModel.VMBellerioManager.Layout.IsFullVersion || _viewModel.VMBellerioManager.SuppressLvButton || _viewModel.VMBellerioManager.IsOptionWindowVisible || _viewModel.VMBellerioManager.IsVersionInfoVisible)
            {
                // Any of these guards makes Execute do nothing, including the calls made from
                // OnLvStatusChange.
                return;
            }

            if (!LiveViewIsOpen)
            {
                // A minimized stored state is reset to Normal before the window is created.
                if (_viewModel.VMBellerioManager.Layout.LvWindowState == WindowState.Minimized) {
                    _viewModel.VMBellerioManager.Layout.LvWindowState = WindowState.Normal;
                }


                // Create and data-bind the window.
                window = new LvWindow()
                {
                    DataContext = _viewModel
                };


                // Copy all of the input bindings from the main window to the LvWindow.
                window.InputBindings.AddRange(Application.Current.MainWindow.InputBindings);


                // Reposition -8.0 is no magic number. 
                if ((_viewModel.VMBellerioManager.Layout.LvLeft < 0.0  && _viewModel.VMBellerioManager.Layout.LvLeft != -8.0 )
                    || (_viewModel.VMBellerioManager.Layout.LvTop < 0.0))
                {
                    // Example: a stored left of -20 triggers recentring, while exactly -8 is kept;
                    // a negative top always triggers it, and both coordinates are replaced
                    // together.
                    GetPosition(out double left, out double top);
                    _viewModel.VMBellerioManager.Layout.LvLeft = left;
                    _viewModel.VMBellerioManager.Layout.LvTop = top;
                }

                window.Closed += (s, e) =>
                {
                    // Closed runs on every close path: the toggle, a disconnect, or the user
                    // closing the window.
                    _viewModel.StopLiveView();
                    _viewModel.TouchNavigation.IsSpotWhiteBalance = false;
                    if(_viewModel.FullscreenCommand.IsFullscreen) _viewModel.FullscreenCommand.Execute(window);
                    _viewModel.CameraDataManager.AudioLevelPeekLeft = 0;
                    _viewModel.CameraDataManager.AudioLevelPeekRight = 0;
                    _viewModel.CameraDataManager.AudioLevelLeft=0;
                    _viewModel.CameraDataManager.AudioLevelRight = 0;

                    // The field is cleared before the notifications, so CanExecute and
                    // LiveViewIsOpen already report the window as closed to listeners such as the
                    // align command. LiveViewIsOpen is announced first: the buttons pass it as
                    // their command parameter, and CanExecute is asked again with the new one.
                    window = null;
                    OnPropertyChanged(nameof(LiveViewIsOpen));
                    CanExecuteChanged?.Invoke(this, null);
                    _viewModel.Infobar.RefreshTimeCode();

                    _viewModel.CameraDataManager.Rotation = 0;

                    _viewModel.Infobar.IsTimeCodeOn = false;    //デフォルトは非表示

                };

                // Enable hotkeys.（クロージャでリークしやすい箇所）
                // シャッターボタンのリピートを除外。
                window.PreviewKeyDown += new KeyEventHandler((s, e) =>{ 
                    //フォーカス中Button  リピート防止
                    if (e.IsRepeat || ((e.Key == Key.Space || e.Key == Key.Return)
                        && ((Application.Current.MainWindow.DataContext as VMBellerioManager)?.ShootingUsingShortcut("", out bool allwayShoot) ?? false)))
                        e.Handled = true;   
                    });

                // Open the window.
                window.Show();
                // By this point a PreviewKeyDown handler is attached that marks auto-repeated keys
                // as handled. It also swallows Space or Return when the main window's
                // VMBellerioManager returns true from ShootingUsingShortcut, so the focused button
                // does not act on them as well.
                window.Activate();

                // Start live view.
                await Task.Run(() => _viewModel.StartLiveView());

                //ログ情報を送信
                if (_viewModel.IsMovieMode)
                {
                    // This runs after StartLiveView has returned, back on the UI thread, and
                    // counts one opening under a key chosen by whether the view model is in movie
                    // mode.
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_LV_RECORD), null, 1u);
                }
                else
                {
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_LV_STILL), null, 1u);
                }
            }
            else
            {
                // Trigger all events.
                window.Close();
            }

            // This runs on both paths; on close, the Closed handler has normally already raised
            // the same notifications, so they are repeated. LiveViewIsOpen, the buttons' command
            // parameter, is announced before they are told to ask CanExecute again.
            OnPropertyChanged(nameof(LiveViewIsOpen));
            // Re-assert for the buttons.
            CanExecuteChanged?.Invoke(this, null);
            _viewModel.Infobar.RefreshTimeCode();
        }

        /// <summary>
        /// Executed when the device validity changes. The function asserts whether it is
        /// appropriate to open live view and enables or disables the command accordingly.
        /// </summary>
        /// <param name="parameter"></param>
        public void OnLvStatusChange(UInt64 parameter)
        {
            // The lambda contains no await, so the status handling finishes before Invoke returns,
            // although the live-view start inside Execute continues asynchronously.
            Application.Current.Dispatcher.Invoke(async () =>
            {
                // CheckVersion runs first, so the IsFullVersion tests below and in Execute see its
                // result.
                _viewModel.VMBellerioManager.Layout.CheckVersion();

                //Indicates whether if live view has been enabled. Setting it to false disables the enable button.
                if (_viewModel.VMBellerioManager.Layout.IsFullVersion && parameter == 1)
                {
                    // Only a status of exactly 1 on a full version enables live view and opens the
                    // window if it is closed; any other value disables it and turns IsLiveViewOn
                    // off.
                    _viewModel.LiveViewEnabled = true;
                    if (!LiveViewIsOpen)
                    {
                        // Execute(null) here can only open the window, since it runs only while
                        // LiveViewIsOpen is false, and Execute's own guards still apply.
                        Execute(null);
                    }
                    
                }
                else
                {
                    _viewModel.LiveViewEnabled = false;
                    // Disable the On button for Lv to avoid enabling it by accident.
                    _viewModel.IsLiveViewOn = false;
                }

            });
        }

        /// <summary>
        /// Executed when a property in the LvView view model changes. The function
        /// continually ensures that the Lv window is open if appropriate.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Event arguments.</param>
        private void LvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored.
            if (e.PropertyName == nameof(LvViewModel.IsConnected))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    CanExecuteChanged?.Invoke(this, null);

                    // On disconnect an open window is closed, which runs the Closed handler and
                    // its teardown.
                    if (!_viewModel.IsConnected)
                    {
                        window?.Close();
                        CanExecuteChanged?.Invoke(this, null);
                    }
                });
            }
        }

        /// <summary>
        /// Gets the new location for the Lv window. The window is centered
        /// on the current screen.
        /// </summary>
        /// <param name="left">The left position of the LV window.</param>
        /// <param name="top">The top position of the LV window.</param>
        private void GetPosition(out double left, out double top)
        {
            // Example: on a 1920 x 1080 screen at (0, 0) with a 1280 x 720 window, left is 320 and
            // top is 180; a window wider than that screen would give a negative left, which is
            // clipped to 0.
            var screen = NxTetherLayout.GetCurrentScreenBounds(out double dpi);

            // Center the Lv window. ２重窓は割愛
            left = screen.Left + (screen.Width - _viewModel.VMBellerioManager.Layout.LvWindowWidth) / 2;
            top = screen.Top + (screen.Height - _viewModel.VMBellerioManager.Layout.LvWindowHeight) / 2;

            // Clip to the left of the screen.
            if (left < 0)
            {
                left = 0;
            }

            // Clip to the top of the screen.
            if (top < 0)
            {
                top = 0;
            }

        }

    }
}
