using System;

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
            throw new NotImplementedException();
        }

        public bool AreEqual(MeltAssayAnalysisSetting other)
        {
            throw new NotImplementedException();
        }
    }
}
