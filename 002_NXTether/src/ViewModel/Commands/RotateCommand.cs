/*
 * Rotates the camera display in steps given as an int parameter, turning off auto rotation on
 * every execution. A zero angle resets rotation, and any other angle accumulates.
 */
using System;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    public sealed class RotateCommand : ICommand
    {
        private readonly CameraDataManager _manager;

        public RotateCommand(CameraDataManager cameraDataManager)
        {
            this._manager = cameraDataManager ?? throw new ArgumentNullException(nameof(cameraDataManager));
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }
        
        public bool CanExecute(object parameter) => parameter is int;
        
        public void Execute(object parameter)
        {
            if (parameter is int angle)
            {
                _manager.AutoRotate = false;
                if (angle == 0)
                {
                    _manager.Rotation = 0;
                    return;
                }
                // Adds to the current rotation and wraps at 360: 270 plus 180 gives 450, which
                // wraps to 90. A negative sum stays negative, because % keeps the sign of the
                // dividend.
                _manager.Rotation = (angle + _manager.Rotation) % 360;
            }
        }
    }
}
