/*
 * Supplies the shared enabled-state logic for camera commands. A derived command is enabled only
 * while the LvViewModel reports a connected camera and both flags, availability and operability,
 * are set. Whenever IsConnected changes, the base raises CanExecuteChanged; on connection it also
 * calls LoadCapability and then CheckCapability, which derived classes may override to compute
 * those flags. UpdateExecution is the single place that raises CanExecuteChanged, always on the UI
 * thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using NXTether.Model;

namespace NXTether.ViewModel.Commands
{
    /// <summary>
    /// Command base class for most SDK routines.
    /// </summary>
    public abstract class SdkBaseCommand : ICommand
    {
        /// <summary>
        /// Indicates whether the capability is currently operable.
        /// </summary>
        protected bool _isOperable;

        /// <summary>
        /// Indicates whether the device has the capability.
        /// </summary>
        protected bool _isAvailable;

        /// <summary>
        /// The view model.
        /// </summary>
        protected readonly LvViewModel _lvViewModel;

        /// <summary>
        /// The Bellerio SDK wrapper class.
        /// </summary>
        protected readonly BellerioManager _bellerioManager;

        /// <summary>
        /// When overridden in a derived class, defines a command
        /// and initiates its functions.
        /// </summary>
        /// <param name="parameter">Data used by the command. 
        /// If the command does not require data to be passed, 
        /// this object can be set to a null reference.
        /// </param>
        public abstract void Execute(object parameter);


        /// <summary>
        /// Initializes a new instance of the <see cref="SdkBaseCommand"/> class.
        /// </summary>
        /// <param name="lvViewModel">The view model.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="lvViewModel" /> or when its <c>BellerioManager</c> property is <c>null</c>.</exception>
        public SdkBaseCommand(LvViewModel lvViewModel)
        {
            _lvViewModel = lvViewModel ?? throw new ArgumentNullException(nameof(lvViewModel));

            // Both references are fixed at construction, and a view model without a BellerioManager
            // is rejected here rather than failing later.
            _bellerioManager = lvViewModel.BellerioManager ?? throw new ArgumentNullException(nameof(BellerioManager));

            // The subscription drives all capability checks, so a command built while a camera is
            // already connected stays disabled until IsConnected next changes.
            _lvViewModel.PropertyChanged += LvViewModel_PropertyChanged;
        }
        /// <summary>
        /// Called when a property has changed in the view model. The function determines
        /// whether the camera is connected. If it is, the capabilities of the device
        /// are loaded and checked.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e"></param>
        private void LvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LvViewModel.IsConnected))
            {
                // Raising first means a disconnect disables the command at once because CanExecute
                // reads IsConnected; the flags themselves keep their values.
                UpdateExecution();

                if (_lvViewModel.IsConnected)
                {
                    // Check the capabilities of the device.
                    LoadCapability();
                    // Availability is loaded before operability is checked, so an override of
                    // CheckCapability can read _isAvailable; each step raises CanExecuteChanged
                    // again, so one connect produces three notifications.
                    CheckCapability();
                }
            }
        }

        /// <summary>
        /// Determines if the camera has this capability. The device is assumed to be compatible.
        /// </summary>
        public virtual void LoadCapability()
        {
            // The base treats every device as capable, and an override may set the flag to false
            // instead.
            _isAvailable = true;

            UpdateExecution();
        }

        /// <summary>
        /// Checks that the capability is still current.
        /// This command assumes no dependency.
        /// </summary>
        public virtual void CheckCapability()
        {
            _isOperable = true;

            UpdateExecution();
        }

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// Indicates whether the <seealso cref="ICommand" /> can execute.
        /// </summary>
        /// <param name="parameter">Ignored.</param>
        /// <returns><c>True</c> if the command can be executed; otherwise, <c>false</c>.</returns>
        public virtual bool CanExecute(object parameter)
        {
            // Example: connected with _isAvailable true but _isOperable false gives false; both
            // flags start false, so the command stays disabled until the first connect.
            return _lvViewModel.IsConnected && _isAvailable && _isOperable;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Updates the execution state of the command.
        /// </summary>
        protected void UpdateExecution()
        {
            // Dispatcher.Invoke runs the handlers synchronously on the UI thread, so callers on
            // other threads can update the state, and the caller blocks until the handlers return.
            Application.Current.Dispatcher.Invoke(() =>
            {
                CanExecuteChanged?.Invoke(this, null);
            });
        }

    }




}
