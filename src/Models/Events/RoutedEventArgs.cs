/*
 * WPF routed event data that carries a typed value. Each constructor passes the matching arguments
 * to the base RoutedEventArgs constructor and stores the value, which stays read-only afterwards.
 */
using System.Windows;

namespace PellaRa.BridaRa.View.Models.Events
{
    public class RoutedEventArgs<T> : System.Windows.RoutedEventArgs
    {
        public RoutedEventArgs(T value)
            : base()
        {
            _value = value;
        }

        public RoutedEventArgs(RoutedEvent routedEvent, T value)
            : base(routedEvent)
        {
            _value = value;
        }

        public RoutedEventArgs(RoutedEvent routedEvent, object source, T value)
            : base(routedEvent, source)
        {
            _value = value;
        }
        
        private T _value;
        public T Value
        {
            get { return _value; }
        }
    }
}
