using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class DyeCollection : List<Dye>
    {
        public DyeCollection DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(DyeCollection other)
        {
            throw new NotImplementedException();
        }

        public void Unfreeze()
        {
            throw new NotImplementedException();
        }
    }
}
