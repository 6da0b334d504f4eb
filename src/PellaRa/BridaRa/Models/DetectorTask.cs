using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One target in a well, with a task for each of its assays.
    /// </summary>
    public class DetectorTask
    {
        public string DetectorName { get; set; }

        public IList<AssayTask> AssayTasks { get; set; } = new List<AssayTask>();

        public IEnumerable<Assay> Assays
        {
            get { return AssayTasks.Select(t => t.Assay); }
        }
    }
}
