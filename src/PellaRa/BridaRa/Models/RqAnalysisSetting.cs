using System;

namespace PellaRa.BridaRa.Models
{
    public class RqAnalysisSetting
    {
        public RqAnalysisAlgorithm Algorithm { get; set; }

        /// <summary>
        /// Names of the endogenous control detectors; may be null.
        /// </summary>
        public string[] EndogenousControlDetectors { get; set; }

        public bool IsEndogenousControl(string detectorName)
        {
            throw new NotImplementedException();
        }
    }
}
