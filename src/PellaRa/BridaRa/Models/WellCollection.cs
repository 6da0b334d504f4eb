/*
 * Holds the plate's wells as a list. A copy rebuilds each well with its own tasks, and a
 * comparison checks index, sample, omission and tasks.
 */
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class WellCollection : List<Well>
    {
        /// <summary>
        /// The copied wells keep their plate; Plate.DeepClone points them at its copy.
        /// </summary>
        public WellCollection DeepClone()
        {
            var clone = new WellCollection();
            foreach (var well in this)
            {
                // A new Well is built because WellIndex has a private setter; Tasks is
                // deep-cloned, so task edits on the copy stay separate.
                clone.Add(new Well(well.WellIndex)
                {
                    Plate = well.Plate, SampleId = well.SampleId, Omit = well.Omit, Tasks = well.Tasks.DeepClone()
                });
            }
            return clone;
        }

        public bool AreEqual(WellCollection other)
        {
            return ModelCompare.Items(this, other, (a, b) => a.WellIndex == b.WellIndex && a.SampleId == b.SampleId
                && a.Omit == b.Omit && ModelCompare.Items(a.Tasks, b.Tasks, SameTask));
        }

        /// <summary>
        /// Tasks match on detector name, and their assay tasks pair up on type, known concentration
        /// and assay, with assays compared by their own AreEqual.
        /// </summary>
        private static bool SameTask(DetectorTask a, DetectorTask b)
        {
            return a.DetectorName == b.DetectorName && ModelCompare.Items(a.AssayTasks, b.AssayTasks, (x, y) =>
                x.TaskType == y.TaskType && x.KnownConcentration.Equals(y.KnownConcentration)
                && ModelCompare.Same(x.Assay, y.Assay, (m, n) => m.AreEqual(n)));
        }
    }
}
