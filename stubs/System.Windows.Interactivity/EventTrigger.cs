/*
 * Stand-in for System.Windows.Interactivity's EventTrigger (the package is not served here): while
 * attached to an element, each time the element raises the event named EventName, every action
 * in Actions is invoked.
 */
using System.Reflection;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    [ContentProperty("Actions")]
    public class EventTrigger : Freezable
    {
        /// <summary>
        /// Only InvokeCommandAction fits in this collection; the library's trigger takes any
        /// TriggerAction.
        /// </summary>
        private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly("Actions", typeof(FreezableCollection<InvokeCommandAction>), typeof(EventTrigger), new PropertyMetadata(null));
        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        /// <summary>
        /// EventName is null by default here, so a trigger that leaves it unset never fires; the
        /// library defaults to Loaded.
        /// </summary>
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register("EventName", typeof(string), typeof(EventTrigger), new PropertyMetadata(null, OnEventNameChanged));

        private DependencyObject associatedObject;
        private EventInfo subscribedEvent;
        private Delegate handler;

        public EventTrigger()
        {
            SetValue(ActionsPropertyKey, new FreezableCollection<InvokeCommandAction>());
        }

        public FreezableCollection<InvokeCommandAction> Actions
        {
            get { return (FreezableCollection<InvokeCommandAction>)GetValue(ActionsProperty); }
        }

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public void Attach(DependencyObject obj)
        {
            Detach();
            associatedObject = obj;
            Subscribe();
        }

        public void Detach()
        {
            Unsubscribe();
            associatedObject = null;
        }

        protected override Freezable CreateInstanceCore()
        {
            return new EventTrigger();
        }

        private static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var trigger = (EventTrigger)d;
            trigger.Unsubscribe();
            trigger.Subscribe();
        }

        private void Subscribe()
        {
            if (associatedObject == null || string.IsNullOrEmpty(EventName))
            {
                return;
            }
            // Only the attached element is watched here; the library can also watch a SourceObject
            // or SourceName.
            subscribedEvent = associatedObject.GetType().GetEvent(EventName);
            if (subscribedEvent == null)
            {
                throw new ArgumentException("The element of type " + associatedObject.GetType().Name + " has no event named " + EventName + ".");
            }
            // One handler serves every event whose arguments derive from EventArgs.
            handler = Delegate.CreateDelegate(subscribedEvent.EventHandlerType, this, typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            subscribedEvent.AddEventHandler(associatedObject, handler);
        }

        private void Unsubscribe()
        {
            if (subscribedEvent != null)
            {
                subscribedEvent.RemoveEventHandler(associatedObject, handler);
                subscribedEvent = null;
                handler = null;
            }
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (InvokeCommandAction action in Actions)
            {
                action.Invoke();
            }
        }
    }
}
