using System;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One dye of a target.
    /// </summary>
    public class Assay
    {
        public Detector Detector { get; set; }

        public string Name { get; set; }

        public Dye Dye { get; set; }

        public string DyeName
        {
            get { return Dye == null ? null : Dye.Name; }
        }

        /// <summary>
        /// Zero-based; the channel shown is ChannelIndex + 1.
        /// </summary>
        public byte ChannelIndex
        {
            get { return (byte)(Dye.Channel - 1); }
        }

        public string TubeName { get; set; }

        public string Remark { get; set; }

        public StringProperties Properties { get; set; } = new StringProperties();

        public RenderSetting RenderSetting { get; set; } = new RenderSetting();

        public Assay DeepClone()
        {
            throw new NotImplementedException();
        }

        public bool AreEqual(Assay other)
        {
            throw new NotImplementedException();
        }
    }
}
