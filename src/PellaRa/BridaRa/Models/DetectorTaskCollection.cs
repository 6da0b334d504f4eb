using System;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>
        /// The copied tasks point at the same assays, which belong to the experiment's detectors.
        /// </summary>
        public DetectorTaskCollection DeepClone()
        {
            var clone = new DetectorTaskCollection();
            foreach (var task in this)
            {
                clone.Add(new DetectorTask
                {
                    DetectorName = task.DetectorName,
                    AssayTasks = task.AssayTasks.Select(t => new AssayTask
                    {
                        Assay = t.Assay, TaskType = t.TaskType, KnownConcentration = t.KnownConcentration
                    }).ToList()
                });
            }
            return clone;
        }
    }
}
