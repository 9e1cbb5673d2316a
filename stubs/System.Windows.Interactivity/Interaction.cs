/*
 * Stand-in for System.Windows.Interactivity's Interaction.Triggers (the package is not served
 * here): an attached collection of event triggers. Each trigger in it is attached to the element
 * that holds the collection, also those added later.
 */
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached("ShadowTriggers", typeof(FreezableCollection<EventTrigger>), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// Returns the element's trigger collection, creating it on first use; XAML adds the
        /// triggers of &lt;i:Interaction.Triggers&gt; to the collection returned here.
        /// </summary>
        public static FreezableCollection<EventTrigger> GetTriggers(DependencyObject obj)
        {
            var triggers = (FreezableCollection<EventTrigger>)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new FreezableCollection<EventTrigger>();
                // Held as a property value, the collection and its triggers and actions take the
                // element as inheritance context, so their bindings see its DataContext.
                obj.SetValue(TriggersProperty, triggers);
                ((INotifyCollectionChanged)triggers).CollectionChanged += (s, e) =>
                {
                    if (e.OldItems != null)
                    {
                        foreach (EventTrigger trigger in e.OldItems)
                        {
                            trigger.Detach();
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (EventTrigger trigger in e.NewItems)
                        {
                            trigger.Attach(obj);
                        }
                    }
                };
            }
            return triggers;
        }
    }
}
