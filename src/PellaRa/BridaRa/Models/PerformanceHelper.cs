using System;
using System.Diagnostics;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Times a block of code and writes the elapsed time to Trace when the scope is disposed.
    /// </summary>
    public static class PerformanceHelper
    {
        /// <summary>
        /// Starts a timing scope; disposing it writes "&lt;owner type&gt;.&lt;name&gt;: &lt;ms&gt; ms".
        /// </summary>
        public static IDisposable Start(object owner, string name)
        {
            string ownerName = owner != null ? owner.GetType().Name : string.Empty;
            return new Scope(ownerName + "." + name);
        }

        private class Scope : IDisposable
        {
            private readonly string _label;
            private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

            public Scope(string label)
            {
                _label = label;
            }

            public void Dispose()
            {
                _stopwatch.Stop();
                Trace.WriteLine(_label + ": " + _stopwatch.ElapsedMilliseconds + " ms");
            }
        }
    }
}
