/*
 * Forwards an Image from the command parameter to a required mouse-action delegate. The
 * constructor rejects a null delegate, and the command is always enabled.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    public sealed class MouseCommand : ICommand
    {
        private readonly ImageMouseActionHandler _mouseEvent;
        
        public MouseCommand(ImageMouseActionHandler mouseEvent)
        {
            this._mouseEvent = mouseEvent ?? throw new ArgumentNullException(nameof(mouseEvent));
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
            // Any parameter that is not an Image, including null, is silently ignored.
            if (parameter is Image img)
                _mouseEvent?.Invoke(img);
        }
    }
}
