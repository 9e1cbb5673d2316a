/*
 * Puts back the picture control values that the picture control view model snapshotted when its
 * panel was opened, so leaving the panel this way undoes what was picked in it. Each capability is
 * set only when a snapshot exists and differs from its current value.
 */
using System;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    /// <summary>
    /// This command restores the picture control state saved when the panel opened.
    /// </summary>
    public class RestorePictureControlStateCommand : ICommand
    {
        /// <summary>
        /// The view model.
        /// </summary>
        private readonly PictureControlViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="RestorePictureControlStateCommand"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="viewModel"/> is null.</exception>
        public RestorePictureControlStateCommand(PictureControlViewModel viewModel)
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// The command can run while the picture control in use is functional.
        /// </summary>
        /// <param name="parameter">Ignored.</param>
        public bool CanExecute(object parameter)
        {
            return _viewModel.IsFuctional;
        }

        /// <summary>
        /// Restores both saved values.
        /// </summary>
        /// <param name="parameter">Ignored.</param>
        public void Execute(object parameter)
        {
            var capability = _viewModel.PictureControlCapability;
            if (_viewModel.SavedState != null && capability?.CurrentState?.Value != _viewModel.SavedState)
            {
                capability.CurrentValue = _viewModel.SavedState;
            }

            var hlgCapability = _viewModel.PictureControlHLGCapability;
            if (_viewModel.SavedHlgState != null && hlgCapability?.CurrentState?.Value != _viewModel.SavedHlgState)
            {
                hlgCapability.CurrentValue = _viewModel.SavedHlgState;
            }
        }
    }
}
