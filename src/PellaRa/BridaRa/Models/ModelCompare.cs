using System;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Null-safe comparisons shared by the models' AreEqual.
    /// </summary>
    internal static class ModelCompare
    {
        /// <summary>
        /// True when both are null, or both are set and equal by the given test.
        /// </summary>
        public static bool Same<T>(T a, T b, Func<T, T, bool> equal) where T : class
        {
            if (a == null || b == null) return a == b;
            return equal(a, b);
        }

        /// <summary>
        /// True when both are null, or both hold as many items and each pair is equal by the given
        /// test.
        /// </summary>
        public static bool Items<T>(IEnumerable<T> a, IEnumerable<T> b, Func<T, T, bool> equal)
        {
            if (a == null || b == null) return a == null && b == null;
            var x = a.ToList();
            var y = b.ToList();
            return x.Count == y.Count && x.Zip(y, equal).All(e => e);
        }
    }
}
