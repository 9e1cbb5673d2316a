/*
 * Moves the autofocus point by a shift and starts autofocus there. Execute takes a starting point
 * in virtual coordinates from GetFocusPosition and adds the shift from a FocusPointParameter. It
 * scales that point from the virtual size to the camera's display rectangle, offsets it by the
 * rectangle's origin and passes the result to the touch navigation's ExecuteAutoFocus. The command
 * is always enabled; instead, Execute does nothing unless the shooting area and touch navigation
 * are enabled and spot white balance is off.
 */
using System;
using System.Windows;
using System.Windows.Input;
using NXTether.Model;

namespace NXTether.ViewModel.Commands
{
    /// <summary>
    /// This command moves the focus range.
    /// </summary>
    public class MoveFocusCommand : ICommand
    {
        /// <summary>
        /// The data manager.
        /// </summary>
        private readonly CameraDataManager _manager;

        /// <summary>
        /// Initializes a new instance of the <see cref="MoveFocusCommand"/> class.
        /// </summary>
        /// <param name="manager">The data manager.</param>
        public MoveFocusCommand(CameraDataManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Needed to implement the interface.
            add { }
            remove { }
        }

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// Indicates whether the <seealso cref="ICommand"/> can execute.
        /// </summary>
        /// <param name="parameter">Data used by the command. 
        /// If the command does not require data to be passed, this object can be set to a null reference.</param>
        /// <returns><c>True</c> if the command can be executed; otherwise, <c>false</c>.</returns>
        public bool CanExecute(object parameter)
        {
            // The command is always executable.
            return true;
        }

        /// <summary>
        /// Shifts the position of the inner focus window by Shift.
        /// </summary>
        /// <param name="parameter"><see cref="FocusPointParameter"/> parameter with values of the shift vector.</param>
        public void Execute(object parameter)
        {
            FocusPointParameter coordinates = parameter as FocusPointParameter;
            
            // A parameter of any other type, or null, makes the as-cast yield null, so the call
            // does nothing.
            if( (coordinates != null) &&
                    (_manager.LvViewModel.VMBellerioManager.IsShootingAreaEnabled == true)   &&
                    (_manager.LvViewModel.TouchNavigation.IsNavigationEnabled == true)    &&
                    (_manager.LvViewModel.TouchNavigation.IsSpotWhiteBalance == false)
              ) 
            {
                // Get the current focus position.
                Point focusPosition = GetFocusPosition();

                // Shift to the indicated position.
                focusPosition += coordinates.Shift;

                // Convert from virtual coordinates.
                double x = focusPosition.X;
                double y = focusPosition.Y;

                // scale = DisplayRectangle / VirtualRect
                Rect displayRectangle = _manager.DisplayRectangle;
                // Example: a display rectangle at (10, 20) sized 640 x 480 over a virtual area of
                // 1000 x 750 gives scales of 0.64, so the virtual point (500, 375) becomes (320,
                // 240), and after the offset (330, 260).
                double scale_x = displayRectangle.Width / _manager.VirtualWidth;
                double scale_y = displayRectangle.Height / _manager.VirtualHeight;

                x *= scale_x;
                y *= scale_y;

                // To camera display coordinate.
                 x += displayRectangle.Left;
                 y += displayRectangle.Top;
                 
                // Only strictly positive coordinates are sent; Convert.ToUInt32 rounds each double
                // to the nearest integer and throws OverflowException for values that round below
                // zero, which this test keeps out.
                if (x > 0 && y > 0) {
                    _manager?.LvViewModel?.TouchNavigation?.ExecuteAutoFocus(Convert.ToUInt32(x), Convert.ToUInt32(y), focusPosition);
                }
            }
        }

        /// <summary>
        /// Gets the focus position. This can be either the spot focus position or
        /// the center of the viewport.
        /// </summary>
        /// <returns></returns>
        private Point GetFocusPosition()
        {
            // The point is returned in the same virtual coordinates that Execute later scales.
            double x, y;
            // Ready if not zoom out.
            if (_manager?.LvViewModel?.ZoomCommand?.CurrentIndex == 0)
            {
                // At zoom index 0 the centre of the focus rectangle is used; for example, a
                // rectangle from 100 to 300 horizontally gives x = 200. If any link in the
                // null-conditional chain is null, the comparison is false and the virtual centre
                // is used instead.
                var rect = _manager.FocusRectangle;
                x = (rect.Left + rect.Right) / 2;
                y = (rect.Top + rect.Bottom) / 2;
                return new Point(x, y);
            }
            // Set viewCenter as a start point.
            x = _manager.VirtualWidth / 2;
            // Otherwise the start point is the middle of the virtual area, for example (500, 375)
            // for a 1000 x 750 area.
            y = _manager.VirtualHeight / 2;

            return new Point(x, y);
        }
    }
}
