/*
 * Code-behind for a draggable mode-picker window. When a toggle button's mouse capture changes, it
 * runs one of two VMBellerioManager commands with that button's CommandParameter.
 */
using NXTether.ViewModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace NXTether.Views.CapabilityPopups
{
    public partial class ExposureModePopup : Window
    {
        public ExposureModePopup()
        {
            InitializeComponent();

            this.CloseButton.Click += (s, e) => this.Close();
            this.TitleBar.PreviewMouseLeftButtonDown += (s, e) => { this.DragMove(); };
        }

        private void RdiBtnMode_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var rdoBtn = sender as ToggleButton;
            VMBellerioManager data = DataContext as VMBellerioManager;

            // Once the button is released and still checked, it runs the Pressed command if the
            // pointer has left the button and UnChecked if the pointer is still over it. While the
            // button is pressed, a checked button runs UnChecked. An unchecked button or a missing
            // view model runs nothing. The sender must be a ToggleButton.
            if (data != null && !rdoBtn.IsPressed && rdoBtn.IsChecked == true && (!rdoBtn.IsMouseDirectlyOver))
            {
                data.Cmd_RdiBtn_Mode_Pressed.Execute(rdoBtn.CommandParameter);
            }
            else if (data != null && !rdoBtn.IsPressed && rdoBtn.IsChecked == true && rdoBtn.IsMouseDirectlyOver)
            {
                data.Cmd_RdiBtn_Mode_UnChecked.Execute(rdoBtn.CommandParameter);
            }
            else if (data != null && rdoBtn.IsPressed)
            {
                if (rdoBtn.IsChecked == true)
                    data.Cmd_RdiBtn_Mode_UnChecked.Execute(rdoBtn.CommandParameter);
            }
        }
    }
}
