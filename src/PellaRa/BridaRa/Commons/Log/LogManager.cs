using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace PellaRa.BridaRa.Commons.Log
{
    /// <summary>
    /// Creates loggers that write through System.Diagnostics.Trace.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// A logger named after the class that calls this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILogger GetCurrentClassLogger()
        {
            var method = new StackFrame(1).GetMethod();
            var type = method != null ? method.DeclaringType : null;
            return new TraceLogger(type != null ? type.FullName : string.Empty);
        }

        /// <summary>
        /// Writes messages to Trace with the logger name as category.
        /// </summary>
        private class TraceLogger : ILogger
        {
            private readonly string _name;

            public TraceLogger(string name)
            {
                _name = name;
            }

            public bool IsDebugEnabled
            {
                get { return Trace.Listeners.Count > 0; }
            }

            public void Debug(string message, params object[] args)
            {
                // Without args the message is written as is, so braces in it do not throw.
                string text = args == null || args.Length == 0 ? message : string.Format(message, args);
                Trace.WriteLine(text, _name);
            }
        }
    }
}
