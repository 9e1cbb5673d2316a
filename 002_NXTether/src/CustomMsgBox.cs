using System.Windows;
using NXTether.ViewModel;

namespace NXTether
{
    /// <summary>
    /// A message box with the caller's text, caption and icon: CheckDialogBoxCustom with the
    /// caller's message (id 11). OKCancel shows OK and Cancel, any other button set shows OK;
    /// Result tells which was clicked.
    /// </summary>
    public class CustomMsgBox : CheckDialogBoxCustom
    {
        public CustomMsgBox(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
            : base(owner, 11, icon, button == MessageBoxButton.OKCancel ? MessageBoxButtonCustom.OkCancel : MessageBoxButtonCustom.Ok, caption, messageBoxText)
        {
        }
    }

    /// <summary>
    /// The message box that CheckBoxDialogHelper shows; it behaves as CustomMsgBox.
    /// </summary>
    public class CheckBoxDialog : CustomMsgBox
    {
        public CheckBoxDialog(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
            : base(owner, messageBoxText, caption, button, icon)
        {
        }
    }
}
