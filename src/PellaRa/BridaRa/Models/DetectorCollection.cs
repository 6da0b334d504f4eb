using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class DetectorCollection : List<Detector>
    {
        public DetectorCollection DeepClone()
        {
            throw new NotImplementedException();
        }
    }
}
