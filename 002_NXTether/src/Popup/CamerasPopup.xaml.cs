/*
 * Code-behind for a camera selection window. The constructor makes the passed view model the
 * binding source, pressing the mouse on a panel drags the window, and a text box's text is copied
 * into CameraName when it gains focus.
 */
using NXTether.Common;
using NXTether.Model;
using NXTether.Popup;
using NXTether.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NXTether.Popup
{
    public partial class CamerasPopup : Window
    {
        public CamerasPopup(VMBellerioManager vModel)
        {
            InitializeComponent();
            // This is set after InitializeComponent so that the XAML bindings resolve against the
            // passed view model.
            this.DataContext = vModel;
        }

        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void btn_Close_CameraSelectPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // CameraName keeps the text as it stood when focus arrived, so later typing does not
            // change it until the box is focused again.
            this.CameraName = ((TextBox)sender).Text;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
        }
        public string CameraName { get; set; }
    }
}
