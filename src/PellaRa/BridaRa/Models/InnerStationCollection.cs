using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class InnerStationCollection : List<InnerStationInfo>
    {
        public InnerStationCollection DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(InnerStationCollection other)
        {
            throw new NotImplementedException();
        }
    }
}
