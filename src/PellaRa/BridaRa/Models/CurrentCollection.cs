using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class CurrentCollection : List<CurrentInfo>
    {
        public CurrentCollection DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(CurrentCollection other)
        {
            throw new NotImplementedException();
        }
    }
}
