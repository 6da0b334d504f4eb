/*
 * Per-assay Ct settings keyed by detector name and channel index: a threshold and a baseline
 * range, each of which is either automatic or fixed.
 */
namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Threshold and baseline of one assay.
    /// </summary>
    public class CtAssayAnalysisSetting
    {
        public string DetectorName { get; set; }

        public byte ChannelIndex { get; set; }

        public bool AutomaticThreshold { get; set; }

        public double Threshold { get; set; }

        public bool AutomaticBaseline { get; set; }

        public int BaselineStart { get; set; }

        public int BaselineEnd { get; set; }

        public CtAssayAnalysisSetting DeepClone()
        {
            // Every field is a string or a value type, so a memberwise copy is already a full
            // copy.
            return (CtAssayAnalysisSetting)MemberwiseClone();
        }

        public bool AreEqual(CtAssayAnalysisSetting other)
        {
            // Threshold uses exact double equality, so any difference in it counts as a change.
            return other != null && DetectorName == other.DetectorName && ChannelIndex == other.ChannelIndex
                && AutomaticThreshold == other.AutomaticThreshold && Threshold == other.Threshold
                && AutomaticBaseline == other.AutomaticBaseline && BaselineStart == other.BaselineStart
                && BaselineEnd == other.BaselineEnd;
        }
    }
}
