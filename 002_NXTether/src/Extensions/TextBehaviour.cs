/*
 * Provides an attached flag that, once set to true on a TextBox, stops the user from selecting
 * text and from copying, cutting or pasting through the standard commands. The flag's change
 * callback wires two handlers onto the box; both handlers are static and shared by every box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NXTether.Extensions
{
    public class TextBehaviour
    {
        public static readonly DependencyProperty DisableCopyPasteSelectionProperty =
           DependencyProperty.RegisterAttached("DisableCopyPasteSelection", typeof(bool), typeof(TextBox),
           new PropertyMetadata(false, OnBehaviourChange));

        public static bool GetDisableCopyPasteSelection(DependencyObject obj)
        {
            return (bool)obj.GetValue(DisableCopyPasteSelectionProperty);
        }

        public static void SetDisableCopyPasteSelection(DependencyObject obj, bool value)
        {
            obj.SetValue(DisableCopyPasteSelectionProperty, value);
        }

        private static void OnBehaviourChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textbox = d as TextBox;
            // Handlers are attached only on a change to true; a later change to false leaves them
            // in place.
            if (textbox != null && e.NewValue.Equals(true))
            {
                textbox.SelectionChanged += Textbox_SelectionChanged;
                CommandManager.AddPreviewCanExecuteHandler(textbox, CommandExecutedPreview);
            }
        }

        private static void Textbox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var textbox = sender as TextBox;
            // Any non-blank selection is collapsed as soon as it is made; a selection of only
            // whitespace is left as it is.
            if (textbox !=null && !string.IsNullOrWhiteSpace(textbox.SelectedText)) 
            {
                textbox.SelectionLength = 0;
            }
        }

        static void CommandExecutedPreview(object sender, CanExecuteRoutedEventArgs e)
        {
            // Marking the preview CanExecute as handled while CanExecute stays false reports these
            // three commands as unavailable. That disables their keyboard shortcuts and menu
            // entries for this box.
            if (e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
            }
        }
    }
}
