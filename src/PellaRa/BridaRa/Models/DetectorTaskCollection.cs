using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The targets of one well.
    /// </summary>
    public class DetectorTaskCollection : List<DetectorTask>
    {
        public void AddAssayTask(Assay assay, AssayTaskType taskType, double knownConcentration)
        {
            throw new NotImplementedException();
        }

        public DetectorTaskCollection DeepClone()
        {
            throw new NotImplementedException();
        }
    }
}
