using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class Plate
    {
        public PlateType PlateType { get; set; }

        public WellCollection Wells { get; set; } = new WellCollection();

        public Plate DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(Plate other)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<Detector> GetUsedDetectors()
        {
            throw new NotImplementedException();
        }
    }
}
