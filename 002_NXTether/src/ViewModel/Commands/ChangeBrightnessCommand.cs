/*
 * Steps the portrait brightness by a signed integer delta and keeps the result strictly between -7
 * and 7. The enabled state is recomputed whenever the view model reports a Brightness change. A
 * button for +1 therefore disables itself once the value reaches 6 and enables again after a step
 * back.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    /// <summary>
    /// This command changes brightness for Portrait impression control.
    /// </summary>
    public class ChangeBrightnessCommand : ICommand
    {
        /// <summary>
        /// The view model,
        /// </summary>
        private readonly PortraitImpressionViewModel _portraitImpressionViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeBrightnessCommand"/> class.
        /// </summary>
        /// <param name="portraitImpressionViewModel">The view model,</param>
        public ChangeBrightnessCommand(PortraitImpressionViewModel portraitImpressionViewModel)
        {
            _portraitImpressionViewModel = portraitImpressionViewModel;

            // The subscription lasts as long as the view model, so every Brightness change
            // refreshes the enabled state, including changes not made through this command.
            _portraitImpressionViewModel.PropertyChanged += PortraitImpressionViewModel_PropertyChanged;
        }

        /// <summary>
        /// Executed when a Brightness property in the view model has changed. This serves
        /// to update the command state.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event arguments.</param>
        /// 
        private void PortraitImpressionViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Brightness")
            {
                // Dispatcher.Invoke runs the notification synchronously on the UI thread, so bound
                // controls can requery CanExecute even when Brightness changes on another thread;
                // the calling thread waits until the handlers finish.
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
        /// delta value summed to the current value is within the range (-7, 7) of the brightness. 
        /// </returns>
        public bool CanExecute(object parameter)
        {
            if (parameter is int)
            {
                int value = (int)parameter;

                // Example: with Brightness at 5, a delta of 1 gives 6 and is allowed, while a
                // delta of 2 gives 7 and is refused; boxed values of other types, such as a long
                // or a string, are also refused.
                int num = _portraitImpressionViewModel.Brightness + value;
                return num < 7 && num > -7;
            }

            return false;
        }

        /// <summary>
        /// Increments the brightness by <paramref name="parameter"/>.
        /// </summary>
        /// <param name="parameter">Delta value.</param>
        public void Execute(object parameter)
        {
            if (parameter is int)
            {
                int value = (int)parameter;

                // The delta is applied without checking the range; only CanExecute enforces the
                // limits.
                _portraitImpressionViewModel.Brightness += value;
            }
        }

    }
}
