using System.Linq;

namespace WPP_Console
{
    using System.Windows;
    using System.Windows.Controls;

    // We can simply derive from our base implementation:
    public class CloseableTabItem : TabItem
    {
        // Declare a routed event for CloseTab.
        public static readonly RoutedEvent CloseTabEvent;

        /// <summary>
        /// The event is registered once per type. Bubbling lets a TabControl or window listen for
        /// CloseTab from any of its tabs.
        /// </summary>
        static CloseableTabItem()
        {
            // Register the routed event.
            CloseTabEvent = EventManager.RegisterRoutedEvent(
                "CloseTab", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(CloseableTabItem));

            // The default style is looked up by this type's key. The theme style for
            // CloseableTabItem supplies the template that holds PART_Close.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(CloseableTabItem),
                new FrameworkPropertyMetadata(typeof(CloseableTabItem)));
        }

        // Provide CLR accessors for the event.
        public event RoutedEventHandler CloseTab
        {
            add { AddHandler(CloseTabEvent, value); }
            remove { RemoveHandler(CloseTabEvent, value); }
        }

        // Handle the click on close by raising a new event.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If a template has no PART_Close button, the tab simply never raises CloseTab.
            Button closeButton = GetTemplateChild("PART_Close") as Button;
            if (closeButton != null)
                closeButton.Click += new RoutedEventHandler(closeButton_Click);
        }

        /// <summary>
        /// The tab itself is the event source, so handlers can tell which tab to remove.
        /// </summary>
        void closeButton_Click(object sender, RoutedEventArgs e)
        {
            // Raise the new event.
            this.RaiseEvent(new RoutedEventArgs(CloseableTabItem.CloseTabEvent, this));
        }
    }
}
