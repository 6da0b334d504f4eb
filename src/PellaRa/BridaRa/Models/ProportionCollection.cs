using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class ProportionCollection : List<ProportionSet>
    {
        public ProportionCollection DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(ProportionCollection other)
        {
            throw new NotImplementedException();
        }
    }
}
