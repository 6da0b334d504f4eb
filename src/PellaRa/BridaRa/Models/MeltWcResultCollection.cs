using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class MeltWcResultCollection : List<MeltWcResult>
    {
        /// <summary>
        /// Appends all results of another collection.
        /// </summary>
        public void Add(MeltWcResultCollection items)
        {
            AddRange(items);
        }
    }
}
