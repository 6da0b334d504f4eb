using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.Models
{
    public class CtScResultCollection : List<CtScResult>
    {
        /// <summary>
        /// The result of a sample, assay and task, or null.
        /// </summary>
        public CtScResult Find(string sampleId, Assay assay, AssayTaskType taskType)
        {
            return this.FirstOrDefault(r => r.SampleId == sampleId && r.Assay == assay && r.TaskType == taskType);
        }
    }
}
