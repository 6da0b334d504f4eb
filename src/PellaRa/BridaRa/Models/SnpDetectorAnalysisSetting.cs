using System;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Genotyping settings of one target.
    /// </summary>
    public class SnpDetectorAnalysisSetting
    {
        public string DetectorName { get; set; }

        public string tubeName { get; set; }

        public SnpAnalysisDataKind DataKind { get; set; }

        public int CycleIndex { get; set; }

        public bool IsKeepManualCalls { get; set; }

        public SnpDetectorAnalysisSetting DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(SnpDetectorAnalysisSetting other)
        {
            throw new NotImplementedException();
        }
    }
}
