using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The samples, detectors and replicate results of the experiments of a study.
    /// </summary>
    public class MergedExperiment
    {
        public List<Sample> Samples { get; set; } = new List<Sample>();

        public List<Detector> Detectors { get; set; } = new List<Detector>();

        public CtScResultCollection ScResults { get; set; } = new CtScResultCollection();
    }
}
