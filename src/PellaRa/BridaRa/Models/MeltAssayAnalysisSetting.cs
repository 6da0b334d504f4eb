/*
 * Holds one assay's melt peak search settings, kept in MeltAnalysisSetting.AssaySettings.
 * DeepClone and AreEqual let an edited copy be compared with the original.
 */
namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Peak search settings of one assay's melt curves.
    /// </summary>
    public class MeltAssayAnalysisSetting
    {
        public Assay Assay { get; set; }

        public bool Used { get; set; }

        public double MinTm { get; set; }

        public double MinTem { get; set; }

        public double MaxTem { get; set; }

        public double MinWidth { get; set; }

        public double MaxWidth { get; set; }

        public double PeakSpace { get; set; }

        public double PeakCloseFactor { get; set; }

        public MeltAssayAnalysisSetting DeepClone()
        {
            // The copy gets its own numbers and Used flag but shares the Assay object with this
            // one.
            return (MeltAssayAnalysisSetting)MemberwiseClone();
        }

        public bool AreEqual(MeltAssayAnalysisSetting other)
        {
            // Assay goes through ModelCompare.Same, so two null assays are equal; every double,
            // MinTm included, must match exactly.
            return other != null && ModelCompare.Same(Assay, other.Assay, (a, b) => a.AreEqual(b)) && Used == other.Used
                && MinTm == other.MinTm && MinTem == other.MinTem && MaxTem == other.MaxTem && MinWidth == other.MinWidth
                && MaxWidth == other.MaxWidth && PeakSpace == other.PeakSpace && PeakCloseFactor == other.PeakCloseFactor;
        }
    }
}
