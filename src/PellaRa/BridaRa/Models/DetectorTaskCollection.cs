using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The targets of one well.
    /// </summary>
    public class DetectorTaskCollection : List<DetectorTask>
    {
        /// <summary>
        /// Adds the assay's task to the task of its detector, which is added first when the well
        /// does not have it yet.
        /// </summary>
        public void AddAssayTask(Assay assay, AssayTaskType taskType, double knownConcentration)
        {
            string detectorName = assay.Detector.Name;
            var task = this.FirstOrDefault(t => t.DetectorName == detectorName);
            if (task == null)
            {
                task = new DetectorTask { DetectorName = detectorName };
                Add(task);
            }
            task.AssayTasks.Add(new AssayTask { Assay = assay, TaskType = taskType, KnownConcentration = knownConcentration });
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
