/*
 * A target that owns its assays through an AssayCollection, which keeps each assay's Detector
 * pointing at its owner; cloning and comparison also walk the assays.
 */
namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A target, with the assays (one per dye) that detect it.
    /// </summary>
    public class Detector
    {
        public string Name { get; set; }

        public bool IsEndogenousControl { get; set; }

        public bool IsSameTube { get; set; }

        public AssayCollection Assays { get; private set; }

        public Detector()
        {
            // The collection is bound to this detector, so every assay added to it points back
            // here.
            Assays = new AssayCollection(this);
        }

        public Detector DeepClone()
        {
            var clone = new Detector { Name = Name, IsEndogenousControl = IsEndogenousControl, IsSameTube = IsSameTube };
            // Adding each cloned assay through the clone's collection repoints it at the cloned
            // detector, since Assay.DeepClone leaves the old one in place.
            foreach (var assay in Assays) clone.Assays.Add(assay.DeepClone());
            return clone;
        }

        public bool AreEqual(Detector other)
        {
            return other != null && Name == other.Name && IsEndogenousControl == other.IsEndogenousControl
                && IsSameTube == other.IsSameTube && ModelCompare.Items(Assays, other.Assays, (a, b) => a.AreEqual(b));
        }
    }
}
