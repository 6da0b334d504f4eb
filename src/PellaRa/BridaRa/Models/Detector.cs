using System;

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
            Assays = new AssayCollection(this);
        }

        public Detector DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(Detector other)
        {
            throw new NotImplementedException();
        }
    }
}
