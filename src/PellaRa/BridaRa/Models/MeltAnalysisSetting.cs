using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    public class MeltAnalysisSetting
    {
        /// <summary>
        /// Index of the melt stage that the melt analysis uses.
        /// </summary>
        public short UsedStageIndex { get; set; }

        /// <summary>
        /// Peak search settings, one per assay on the plate; the analysis adds missing ones.
        /// </summary>
        public List<MeltAssayAnalysisSetting> AssaySettings { get; set; } = new List<MeltAssayAnalysisSetting>();

        /// <summary>
        /// HRM normalisation settings (HRM runs on the same melt stage), one per assay of an HRM
        /// experiment; the analysis adds missing ones.
        /// </summary>
        public List<HRMAssayAnalysisSetting> HRMAssaySettings { get; set; } = new List<HRMAssayAnalysisSetting>();
    }
}
