using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Named text values of an assay, sample or study.
    /// </summary>
    public class StringProperties : Dictionary<string, string>
    {
        /// <summary>
        /// The value under key, or null when there is none.
        /// </summary>
        public string Get(string key)
        {
            string value;
            return TryGetValue(key, out value) ? value : null;
        }

        public void Set(string key, string value)
        {
            this[key] = value;
        }

        public bool AreEqual(StringProperties other)
        {
            string value;
            return other != null && Count == other.Count
                && this.All(p => other.TryGetValue(p.Key, out value) && value == p.Value);
        }
    }
}
