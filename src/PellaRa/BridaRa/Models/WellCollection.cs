using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class WellCollection : List<Well>
    {
        public WellCollection DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(WellCollection other)
        {
            throw new NotImplementedException();
        }
    }
}
