using System;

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
            throw new NotImplementedException();
        }

        public bool AreEqual(CtAssayAnalysisSetting other)
        {
            throw new NotImplementedException();
        }
    }
}
