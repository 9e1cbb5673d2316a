/*
 * A WPF button that runs one command when it goes down and another when it comes back up. Four
 * dependency properties hold the two commands and their parameters. The override of
 * OnIsPressedChanged picks the pair that matches the new IsPressed state and runs that command
 * only if its CanExecute allows it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// A button that runs PressedCommand when it is pressed and ReleaseCommand when it is
    /// released, for actions that last while the button is held down.
    /// </summary>
    public class PressReleaseButton : Button
    {
        /// <summary>
        /// The default is null, so nothing runs on press until a command is bound or set.
        /// </summary>
        public static readonly DependencyProperty PressedCommandProperty = DependencyProperty.Register("PressedCommand", typeof(ICommand), typeof(PressReleaseButton), new PropertyMetadata(null));
        public ICommand PressedCommand
        {
            get { return (ICommand)GetValue(PressedCommandProperty); }
            set { SetValue(PressedCommandProperty, value); }
        }

        public static readonly DependencyProperty PressedCommandParameterProperty = DependencyProperty.Register("PressedCommandParameter", typeof(object), typeof(PressReleaseButton), new PropertyMetadata(null));
        public object PressedCommandParameter
        {
            get { return GetValue(PressedCommandParameterProperty); }
            set { SetValue(PressedCommandParameterProperty, value); }
        }

        public static readonly DependencyProperty ReleaseCommandProperty = DependencyProperty.Register("ReleaseCommand", typeof(ICommand), typeof(PressReleaseButton), new PropertyMetadata(null));
        public ICommand ReleaseCommand
        {
            get { return (ICommand)GetValue(ReleaseCommandProperty); }
            set { SetValue(ReleaseCommandProperty, value); }
        }

        public static readonly DependencyProperty ReleaseCommandParameterProperty = DependencyProperty.Register("ReleaseCommandParameter", typeof(object), typeof(PressReleaseButton), new PropertyMetadata(null));
        public object ReleaseCommandParameter
        {
            get { return GetValue(ReleaseCommandParameterProperty); }
            set { SetValue(ReleaseCommandParameterProperty, value); }
        }

        /// <summary>
        /// IsPressed follows the mouse button and the space key.
        /// </summary>
        protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
            // The base handling runs first; only after it does either command run.
            base.OnIsPressedChanged(e);

            // IsPressed already holds the new state here. True selects the press pair and false
            // the release pair, so one press and release runs PressedCommand and then
            // ReleaseCommand, once each.
            ICommand command = IsPressed ? PressedCommand : ReleaseCommand;
            object parameter = IsPressed ? PressedCommandParameter : ReleaseCommandParameter;
            // A null command or a false CanExecute skips just this change; the opposite change
            // still runs its own command.
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }
    }
}
