/*
 * Immutable old/new value pair for change events; both values are fixed at construction and only
 * readable afterwards, so a handler sees the values as they were when the event was raised.
 */
using System;

namespace PellaRa.BridaRa.View.Models.Events
{
    public class ChangedEventArgs<T> : EventArgs
    {
        private T _oldValue;
        private T _newValue;

        public ChangedEventArgs(T oldValue, T newValue)
        {
            _oldValue = oldValue;
            _newValue = newValue;
        }

        public T OldValue
        {
            get
            {
                return _oldValue;
            }
        }

        public T NewValue
        {
            get
            {
                return _newValue;
            }
        }
    }
}
