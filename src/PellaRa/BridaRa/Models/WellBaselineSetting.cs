/*
 * Holds a per-well baseline override, copied with MemberwiseClone and compared field by field.
 */
namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A well's own baseline, or the detector's when UseDetectorSetting is set.
    /// </summary>
    public class WellBaselineSetting
    {
        public int WellIndex { get; set; }

        /// <summary>
        /// When set, CtAnalyzer passes over this entry and the assay's baseline applies.
        /// </summary>
        public bool UseDetectorSetting { get; set; }

        public bool AutomaticBaseline { get; set; }

        /// <summary>
        /// Start and end are 1-based cycles that CtAnalyzer clips to the curve; an end before the
        /// start falls back to every cycle.
        /// </summary>
        public int BaselineStart { get; set; }

        public int BaselineEnd { get; set; }

        public WellBaselineSetting DeepClone()
        {
            return (WellBaselineSetting)MemberwiseClone();
        }

        public bool AreEqual(WellBaselineSetting other)
        {
            return other != null && WellIndex == other.WellIndex && UseDetectorSetting == other.UseDetectorSetting
                && AutomaticBaseline == other.AutomaticBaseline && BaselineStart == other.BaselineStart
                && BaselineEnd == other.BaselineEnd;
        }
    }
}
