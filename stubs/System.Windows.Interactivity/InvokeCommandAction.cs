/*
 * Stand-in for System.Windows.Interactivity's InvokeCommandAction (the package is not served
 * here): when its trigger fires, it executes Command with CommandParameter if the command can
 * execute.
 */
using System.Windows.Input;

namespace System.Windows.Interactivity
{
    public class InvokeCommandAction : Freezable
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(InvokeCommandAction), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(InvokeCommandAction), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// This action runs even when it is not attached, unlike the library's, which does nothing
        /// without an AssociatedObject.
        /// </summary>
        public void Invoke()
        {
            ICommand command = Command;
            object parameter = CommandParameter;
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new InvokeCommandAction();
        }
    }
}
