/*
 * A list of per-channel light-source currents; DeepClone copies each entry, and AreEqual compares
 * entries only on channel and current value.
 */
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class CurrentCollection : List<CurrentInfo>
    {
        public CurrentCollection DeepClone()
        {
            var clone = new CurrentCollection();
            clone.AddRange(this.Select(c => c.DeepClone()));
            return clone;
        }

        public bool AreEqual(CurrentCollection other)
        {
            return ModelCompare.Items(this, other, (a, b) => a.Channel == b.Channel && a.CurrentValue == b.CurrentValue);
        }
    }
}
