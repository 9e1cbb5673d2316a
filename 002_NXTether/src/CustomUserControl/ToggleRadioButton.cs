using System;
using System.Windows;
using System.Windows.Controls;
using NXTether.ViewModel;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// A radio button that a second click unchecks. While checked it shows a window of
    /// WindowType, created on checking and closed on unchecking; closing the window unchecks the
    /// button. The DataContext's IPopupHost is told when the window opens and closes, and its
    /// HidePopup event unchecks the button.
    /// </summary>
    public class ToggleRadioButton : RadioButton
    {
        public static readonly DependencyProperty WindowTypeProperty = DependencyProperty.Register("WindowType", typeof(Type), typeof(ToggleRadioButton), new PropertyMetadata(null, WindowTypeChanged));
        public Type WindowType
        {
            get { return (Type)GetValue(WindowTypeProperty); }
            set { SetValue(WindowTypeProperty, value); }
        }

        /// <summary>
        /// DataContext of the opened window; when null the window gets this button's DataContext.
        /// </summary>
        public static readonly DependencyProperty WindowDataContextProperty = DependencyProperty.Register("WindowDataContext", typeof(object), typeof(ToggleRadioButton), new PropertyMetadata(null));
        public object WindowDataContext
        {
            get { return GetValue(WindowDataContextProperty); }
            set { SetValue(WindowDataContextProperty, value); }
        }

        private Window popup;
        private IPopupHost popupHost;

        /// <summary>
        /// A window of the old type is closed when the type changes, for example when the host
        /// switches between photo and movie mode.
        /// </summary>
        private static void WindowTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = d as ToggleRadioButton;
            if (button != null && button.popup != null)
                button.SetCurrentValue(IsCheckedProperty, false);
        }

        protected override void OnToggle()
        {
            if (IsChecked == true)
                SetCurrentValue(IsCheckedProperty, false);
            else
                base.OnToggle();
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            OpenPopup();
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            ClosePopup();
        }

        private void OpenPopup()
        {
            if (WindowType == null || popup != null)
                return;

            popupHost = DataContext as IPopupHost;
            popupHost?.OnPopupRequested();
            // The host may have unchecked this button while closing its other panels.
            if (IsChecked != true)
            {
                popupHost?.OnPopupClosed();
                popupHost = null;
                return;
            }

            popup = (Window)Activator.CreateInstance(WindowType);
            popup.DataContext = WindowDataContext ?? DataContext;
            popup.Owner = Window.GetWindow(this);
            popup.Closed += Popup_Closed;
            if (popupHost != null)
            {
                popupHost.HidePopup += PopupHost_HidePopup;
                popupHost.SyncPopup(popup);
            }
            popup.Show();
        }

        /// <summary>
        /// A window may refuse to close (while its shooting runs); the button then stays checked.
        /// </summary>
        private void ClosePopup()
        {
            if (popup == null)
                return;

            popup.Close();
            if (popup != null)
                SetCurrentValue(IsCheckedProperty, true);
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            popup.Closed -= Popup_Closed;
            popup = null;
            if (popupHost != null)
            {
                popupHost.HidePopup -= PopupHost_HidePopup;
                popupHost.OnPopupClosed();
                popupHost = null;
            }
            SetCurrentValue(IsCheckedProperty, false);
        }

        private void PopupHost_HidePopup(object sender, EventArgs e)
        {
            SetCurrentValue(IsCheckedProperty, false);
        }
    }
}
