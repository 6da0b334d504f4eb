/*
 * Holds a list of four-factor proportion sets, which can be copied set by set and compared with
 * another list through ModelCompare.Items on exact equality of the four factors.
 */
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class ProportionCollection : List<ProportionSet>
    {
        public ProportionCollection DeepClone()
        {
            var clone = new ProportionCollection();
            // Each set is cloned rather than shared, so the copy can be edited on its own.
            clone.AddRange(this.Select(p => p.DeepClone()));
            return clone;
        }

        public bool AreEqual(ProportionCollection other)
        {
            return ModelCompare.Items(this, other, (a, b) => a.P1 == b.P1 && a.P2 == b.P2 && a.P3 == b.P3 && a.P4 == b.P4);
        }
    }
}
