/*
 * List of photomultipliers that copies each item and compares items by serial number and
 * sensitivity.
 */
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class PMTInfoCollection : List<PMTInfo>
    {
        public PMTInfoCollection DeepClone()
        {
            var clone = new PMTInfoCollection();
            clone.AddRange(this.Select(p => p.DeepClone()));
            return clone;
        }

        public bool AreEqual(PMTInfoCollection other)
        {
            // Pairs compare by position, so the same tubes in another order count as different.
            return ModelCompare.Items(this, other, (a, b) => a.SerialNo == b.SerialNo && a.Sensitivity == b.Sensitivity);
        }
    }
}
