using System;
using System.ComponentModel;
using System.Windows;

namespace NXTether.ViewModel
{
    /// <summary>
    /// Provides an API to control the popup that UI controls such as AutoFocus target mark. 
    /// </summary>
    public interface IPopupHost : INotifyPropertyChanged
    {
        /// <summary>
        /// Indicates whether any popup is currently displayed
        /// </summary>
        bool AnyPopupOpen { get; }
        
        /// <summary>
        /// Gives the bounding rectangle of the parent popup.
        /// </summary>
        Rect ParentPopupBoundingBox { get; }
        
        /// <summary>
        /// Returns the currently active window's scale value. Popups use this scale to adjust their width.
        /// </summary>
        double ScaleValue { get; }

        /// <summary>
        /// Event that is fired when an object requests the popup to closed.
        /// </summary>
        event EventHandler HidePopup;

        /// <summary>
        /// Called by children who need to show a popup. The port passes this call to the parent to open on its behalf.
        /// </summary>
        void OnPopupRequested();

        /// <summary>
        /// Used by children to close themselves
        /// </summary>
        void OnPopupClosed();

        /// <summary>
        /// Objects that wish to hide/show the MainWindow's setting button call this function.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        void UpdateSettingWindowPosition(double left, double top);

        /// <summary>
        /// Called by children with the popup window they open, so the host follows its showing and hiding.
        /// </summary>
        void SyncPopup(Window window);
    }
}
