using System;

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
            throw new NotImplementedException();
        }

        public bool AreEqual(HRMAssayAnalysisSetting other)
        {
            throw new NotImplementedException();
        }
    }
}
