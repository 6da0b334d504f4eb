/*
 * Holds one assay's HRM pre-melt and post-melt normalisation ranges, kept in
 * MeltAnalysisSetting.HRMAssaySettings. DeepClone and AreEqual let an edited copy be checked
 * against the original.
 */
namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Normalisation ranges of one assay's HRM curves.
    /// </summary>
    public class HRMAssayAnalysisSetting
    {
        public Assay Assay { get; set; }

        public bool Used { get; set; }

        public double PreMeltStart { get; set; }

        public double PreMeltStop { get; set; }

        public double PostMeltStart { get; set; }

        public double PostMeltStop { get; set; }

        public double Number { get; set; }

        public HRMAssayAnalysisSetting DeepClone()
        {
            // The copy gets its own numbers and Used flag but shares the same Assay object.
            return (HRMAssayAnalysisSetting)MemberwiseClone();
        }

        public bool AreEqual(HRMAssayAnalysisSetting other)
        {
            // A null Assay matches only a null Assay; the doubles must match exactly.
            return other != null && ModelCompare.Same(Assay, other.Assay, (a, b) => a.AreEqual(b)) && Used == other.Used
                && PreMeltStart == other.PreMeltStart && PreMeltStop == other.PreMeltStop
                && PostMeltStart == other.PostMeltStart && PostMeltStop == other.PostMeltStop && Number == other.Number;
        }
    }
}
