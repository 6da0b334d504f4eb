using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class DyeCollection : List<Dye>
    {
        public DyeCollection DeepClone()
        {
            var clone = new DyeCollection();
            clone.AddRange(this.Select(d => d.DeepClone()));
            return clone;
        }

        public bool AreEqual(DyeCollection other)
        {
            return ModelCompare.Items(this, other, (a, b) => a.AreEqual(b));
        }

        /// <summary>
        /// Lets the collection be cleared and refilled. Nothing in the model freezes a dye
        /// collection, so there is nothing to lift.
        /// </summary>
        public void Unfreeze()
        {
        }
    }
}
