/*
 * A list of targets whose DeepClone copies each detector, with its assays, in the same order.
 */
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class DetectorCollection : List<Detector>
    {
        public DetectorCollection DeepClone()
        {
            var clone = new DetectorCollection();
            clone.AddRange(this.Select(d => d.DeepClone()));
            return clone;
        }
    }
}
