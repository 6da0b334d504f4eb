/*
 * Holds one target's genotyping options, which can be copied and compared field by field.
 */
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

        /// <summary>
        /// MemberwiseClone gives a full copy here, because every field is a string, enum, int or
        /// bool.
        /// </summary>
        public SnpDetectorAnalysisSetting DeepClone()
        {
            return (SnpDetectorAnalysisSetting)MemberwiseClone();
        }

        public bool AreEqual(SnpDetectorAnalysisSetting other)
        {
            // A null other is unequal; strings compare by value and are case-sensitive.
            return other != null && DetectorName == other.DetectorName && tubeName == other.tubeName
                && DataKind == other.DataKind && CycleIndex == other.CycleIndex && IsKeepManualCalls == other.IsKeepManualCalls;
        }
    }
}
