/*
 * Generic cancelable event data: handlers read Parameter and may set the inherited Cancel flag for
 * the raiser to check.
 */
using System.ComponentModel;

namespace PellaRa.BridaRa.View.Models.Events
{
    public class CancelEventArgs<T> : System.ComponentModel.CancelEventArgs
    {
        private T _parameter;

        public CancelEventArgs(T parameter)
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
