/*
 * Generic single-value event data; it differs from System.EventArgs by its type argument, as in
 * EventArgs<string>.
 */
using System;

namespace PellaRa.BridaRa.View.Models.Events
{
    

    public class EventArgs<T> : EventArgs
    {
        private T _parameter;
        public EventArgs(T parameter)
        {
            _parameter = parameter;
        }

        public T Parameter
        {
            get
            {
                return _parameter;
            }
        }
    }
}
