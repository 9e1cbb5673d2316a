/*
 * The window layout of the main window and the live-view window. CheckVersion asks the camera
 * whether it supports the full function set: only then can the live-view window open, and the main
 * window then shows the compact release-mode button instead of all controls. The live-view window's
 * position, size and state are kept here, so the window opens where it was last closed. The static
 * helpers place the settings window beside the main window on the screen that holds the main
 * window.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Rectangle = System.Drawing.Rectangle;

namespace NXTether.ViewModel
{
    public class NxTetherLayout : INotifyPropertyChanged
    {
        private bool _isFullVersion;
        private double _lvLeft = -1.0;
        private double _lvTop = -1.0;
        private double _lvWindowWidth = 755.0;
        private double _lvWindowHeight = 707.0;
        private WindowState _lvWindowState = WindowState.Normal;

        public NxTetherLayout(VMBellerioManager vMBellerioManager)
        {
            VMBellerioManager = vMBellerioManager ?? throw new ArgumentNullException(nameof(vMBellerioManager));
        }

        public VMBellerioManager VMBellerioManager { get; }

        private Commands.AlingWindowCommand _alingWindowCommand;

        /// <summary>
        /// Lays the main and live-view windows side by side; created on first use, since it
        /// follows the live-view model's open/close command.
        /// </summary>
        public Commands.AlingWindowCommand AlingWindowCommand => _alingWindowCommand ?? (_alingWindowCommand = new Commands.AlingWindowCommand(this));

        /// <summary>
        /// True while the connected camera supports the full function set; set by CheckVersion.
        /// </summary>
        public bool IsFullVersion
        {
            get => _isFullVersion;
            private set
            {
                if (value == _isFullVersion)
                {
                    return;
                }
                _isFullVersion = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ShowAllControls));
            }
        }

        /// <summary>
        /// Without the full function set the main window shows all setting buttons itself.
        /// </summary>
        public bool ShowAllControls => !IsFullVersion;

        /// <summary>
        /// Left edge of the live-view window; a negative value other than -8 (the frame of a window
        /// placed at the screen edge) makes the window open centred on the screen.
        /// </summary>
        public double LvLeft
        {
            get => _lvLeft;
            set { if (value != _lvLeft) { _lvLeft = value; OnPropertyChanged(); } }
        }

        public double LvTop
        {
            get => _lvTop;
            set { if (value != _lvTop) { _lvTop = value; OnPropertyChanged(); } }
        }

        public double LvWindowWidth
        {
            get => _lvWindowWidth;
            set { if (value != _lvWindowWidth) { _lvWindowWidth = value; OnPropertyChanged(); } }
        }

        public double LvWindowHeight
        {
            get => _lvWindowHeight;
            set { if (value != _lvWindowHeight) { _lvWindowHeight = value; OnPropertyChanged(); } }
        }

        public WindowState LvWindowState
        {
            get => _lvWindowState;
            set { if (value != _lvWindowState) { _lvWindowState = value; OnPropertyChanged(); } }
        }

        /// <summary>
        /// Asks the connected camera whether it supports the full function set.
        /// </summary>
        public void CheckVersion()
        {
            IsFullVersion = VMBellerioManager.IsFullFuctionSupported;
        }

        /// <summary>
        /// Returns the working area of the screen that holds the main window, in device-independent
        /// units, and that screen's dots per inch (96 at 100 % scaling).
        /// </summary>
        public static Rectangle GetCurrentScreenBounds(out double dpi)
        {
            Window mainWindow = Application.Current.MainWindow;
            var screen = mainWindow != null
                ? System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(mainWindow).Handle)
                : System.Windows.Forms.Screen.PrimaryScreen;
            double scale = mainWindow != null ? VisualTreeHelper.GetDpi(mainWindow).DpiScaleX : 1.0;
            dpi = 96.0 * scale;

            Rectangle area = screen.WorkingArea;
            return new Rectangle(
                (int)Math.Round(area.Left / scale), (int)Math.Round(area.Top / scale),
                (int)Math.Round(area.Width / scale), (int)Math.Round(area.Height / scale));
        }

        /// <summary>
        /// Keeps <paramref name="popup"/> against the side of <paramref name="owner"/> it is on:
        /// a popup whose centre lies left of the owner's centre ends at the owner's left edge,
        /// any other starts at its right edge. The vertical position is kept.
        /// </summary>
        public static void MaintainHorizontalAlignment(Window popup, Window owner)
        {
            if (popup == null || owner == null)
            {
                return;
            }
            double popupWidth = GetWidth(popup);
            bool onLeft = popup.Left + popupWidth / 2 < owner.Left + GetWidth(owner) / 2;
            popup.Left = onLeft ? owner.Left - popupWidth : owner.Left + GetWidth(owner);
        }

        /// <summary>
        /// Places <paramref name="popup"/> beside <paramref name="owner"/>, on the right when it
        /// fits on the screen and on the left otherwise, with its top level with the top of
        /// <paramref name="anchor"/> (the pressed button) or of the owner. With
        /// <paramref name="keepOnScreen"/> the popup is then moved inside the screen's working area.
        /// </summary>
        public static void AlignWindows(Window popup, Window owner, FrameworkElement anchor, bool keepOnScreen)
        {
            if (popup == null || owner == null)
            {
                return;
            }
            Rectangle screen = GetCurrentScreenBounds(out double dpi);
            double popupWidth = GetWidth(popup);
            double popupHeight = popup.ActualHeight > 0 ? popup.ActualHeight : popup.Height;

            double left = owner.Left + GetWidth(owner);
            if (left + popupWidth > screen.Right)
            {
                left = owner.Left - popupWidth;
            }

            double top = owner.Top;
            PresentationSource source = anchor != null && anchor.IsVisible ? PresentationSource.FromVisual(anchor) : null;
            if (source?.CompositionTarget != null)
            {
                top = source.CompositionTarget.TransformFromDevice.Transform(anchor.PointToScreen(new Point(0, 0))).Y;
            }

            if (keepOnScreen)
            {
                left = Math.Max(screen.Left, Math.Min(left, screen.Right - popupWidth));
                top = Math.Max(screen.Top, Math.Min(top, screen.Bottom - popupHeight));
            }
            popup.Left = left;
            popup.Top = top;
        }

        /// <summary>
        /// The rendered width, or the set width before the window has been shown.
        /// </summary>
        private static double GetWidth(Window window)
        {
            return window.ActualWidth > 0 ? window.ActualWidth : window.Width;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
