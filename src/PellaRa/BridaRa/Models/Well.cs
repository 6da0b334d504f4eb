using System;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One well of the plate. Wells are numbered row by row from 0.
    /// </summary>
    public class Well
    {
        public Well(short wellIndex)
        {
            WellIndex = wellIndex;
        }

        public short WellIndex { get; private set; }

        public Plate Plate { get; set; }

        /// <summary>
        /// Row letter and 1-based column, e.g. A1; null while the well has no plate.
        /// </summary>
        public string Name
        {
            get
            {
                if (Plate == null) return null;
                int columns = Plate.PlateType.ColumnCount;
                return (char)('A' + WellIndex / columns) + (WellIndex % columns + 1).ToString();
            }
        }

        public string SampleId { get; set; }

        public bool Omit { get; set; }

        public DetectorTaskCollection Tasks { get; set; } = new DetectorTaskCollection();

        public IEnumerable<AssayTask> FindAssayTasks(Func<AssayTask, bool> predicate)
        {
            return Tasks.SelectMany(t => t.AssayTasks).Where(predicate);
        }
    }
}
