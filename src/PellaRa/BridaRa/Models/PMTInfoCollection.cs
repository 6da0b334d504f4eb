using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class PMTInfoCollection : List<PMTInfo>
    {
        public PMTInfoCollection DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(PMTInfoCollection other)
        {
            throw new NotImplementedException();
        }
    }
}
