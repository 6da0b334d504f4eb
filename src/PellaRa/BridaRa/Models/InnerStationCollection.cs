/*
 * List of inner-station readings that copies each reading and compares readings by channel and
 * current value.
 */
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class InnerStationCollection : List<InnerStationInfo>
    {
        public InnerStationCollection DeepClone()
        {
            var clone = new InnerStationCollection();
            clone.AddRange(this.Select(s => s.DeepClone()));
            return clone;
        }

        public bool AreEqual(InnerStationCollection other)
        {
            // Pairs compare by position, so the same readings in another order are not equal.
            return ModelCompare.Items(this, other, (a, b) => a.Channel == b.Channel && a.CurrentValue == b.CurrentValue);
        }
    }
}
