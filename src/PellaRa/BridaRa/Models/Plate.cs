using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class Plate
    {
        public PlateType PlateType { get; set; }

        public WellCollection Wells { get; set; } = new WellCollection();

        /// <summary>
        /// The copy shares the plate type, which does not change.
        /// </summary>
        public Plate DeepClone()
        {
            var clone = new Plate { PlateType = PlateType, Wells = Wells.DeepClone() };
            foreach (var well in clone.Wells) well.Plate = clone;
            return clone;
        }

        public bool AreEqual(Plate other)
        {
            return other != null && ModelCompare.Same(PlateType, other.PlateType, (a, b) => a.RowCount == b.RowCount
                && a.ColumnCount == b.ColumnCount) && Wells.AreEqual(other.Wells);
        }

        /// <summary>
        /// The detectors of the wells' assay tasks, each once, in the order they are first met.
        /// </summary>
        public IEnumerable<Detector> GetUsedDetectors()
        {
            return Wells.SelectMany(w => w.FindAssayTasks(t => t.Detector != null)).Select(t => t.Detector).Distinct().ToList();
        }
    }
}
