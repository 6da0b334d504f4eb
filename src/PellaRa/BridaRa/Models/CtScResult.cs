namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Statistics over the replicates of one sample, assay and task, or over one well without a
    /// sample.
    /// </summary>
    public class CtScResult
    {
        public string SampleId { get; set; }

        public Assay Assay { get; set; }

        public AssayTaskType TaskType { get; set; }

        /// <summary>
        /// The well of a result of a well without a sample; null for a sample's replicates.
        /// </summary>
        public int? WellIndex { get; set; }

        public string DetectorName { get; set; }

        public double CtMean { get; set; }

        public double CtSD { get; set; }

        public double ConcentrationMean { get; set; }

        public double ConcentrationSD { get; set; }
    }
}
