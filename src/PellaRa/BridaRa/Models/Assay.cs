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

        /// <summary>
        /// The copy still points at this assay's detector until it is added to another one.
        /// </summary>
        public Assay DeepClone()
        {
            var clone = (Assay)MemberwiseClone();
            clone.Dye = Dye == null ? null : Dye.DeepClone();
            clone.Properties = new StringProperties();
            foreach (var p in Properties) clone.Properties.Add(p.Key, p.Value);
            clone.RenderSetting = new RenderSetting { BackColor = RenderSetting.BackColor };
            return clone;
        }

        public bool AreEqual(Assay other)
        {
            return other != null && Name == other.Name && ModelCompare.Same(Dye, other.Dye, (a, b) => a.AreEqual(b))
                && TubeName == other.TubeName && Remark == other.Remark && Properties.AreEqual(other.Properties)
                && RenderSetting.BackColor == other.RenderSetting.BackColor;
        }
    }
}
