/*
 * Steps the portrait hue by a signed integer delta and permits a step only when the new hue stays
 * strictly inside -7 to 7. The view model's Hue notifications raise CanExecuteChanged. Buttons
 * bound with deltas of +1 and -1 therefore enable and disable as the hue moves between its limits.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    /// <summary>
    /// This command increases or decreases the hue for the Portrait
    /// impression control mode.
    /// </summary>
    public class ChangeHueCommand : ICommand
    {
        /// <summary>
        /// The view model.
        /// </summary>
        private readonly PortraitImpressionViewModel _portraitImpressionViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeHueCommand"/> class.
        /// </summary>
        /// <param name="portraitImpressionViewModel">The view model.</param>
        public ChangeHueCommand(PortraitImpressionViewModel portraitImpressionViewModel)
        {
            _portraitImpressionViewModel = portraitImpressionViewModel;

            // Because the command listens to the view model directly, a change to Hue from any
            // source refreshes its enabled state.
            _portraitImpressionViewModel.PropertyChanged += PortraitImpressionViewModel_PropertyChanged;
        }

        /// <summary>
        /// Executed when a Hue property in the view model has changed. This serves
        /// to update the command state.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        private void PortraitImpressionViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property names are ignored, so a Brightness change does not requery this
            // command.
            if (e.PropertyName == "Hue")
            {
                // The notification is marshalled synchronously to the UI thread, so bound controls
                // can requery whichever thread raised the change.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    CanExecuteChanged?.Invoke(this, null);
                });
            }

        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// Indicates whether the <seealso cref="ICommand"/> can execute.
        /// </summary>
        /// <param name="parameter">Delta value.</param>
        /// <returns><c>True</c> if the command can be executed; otherwise, <c>false</c>. 
        /// Execution is only possible if <paramref name="parameter"/> is an integer and if the
        /// delta value summed to the current value is within the range (-7, 7) of the hue. 
        /// </returns>
        public bool CanExecute(object parameter)
        {
            if (parameter is int)
            {
                int value = (int)parameter;

                // Example: Hue at -6 with a delta of -1 gives -7, which fails the > -7 test, while
                // a delta of +1 gives -5 and passes.
                int num = _portraitImpressionViewModel.Hue + value;
                return num < 7 && num > -7;
            }
            return false;   
        }

        /// <summary>
        /// Changes the hue by <paramref name="parameter"/>.
        /// </summary>
        /// <param name="parameter">Delta value.</param>
        public void Execute(object parameter)
        {
            if (parameter is int)
            {
                int value = (int)parameter;

                // The delta is added as given, so the limits hold only when callers go through
                // CanExecute first.
                _portraitImpressionViewModel.Hue += value;
            }
        }
    }
}
