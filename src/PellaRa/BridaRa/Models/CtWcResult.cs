namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The Ct result of one well on one channel.
    /// </summary>
    public class CtWcResult
    {
        public int WellIndex { get; set; }

        public int ChannelIndex { get; set; }

        /// <summary>
        /// Zero or less when the curve has no Ct.
        /// </summary>
        public double Ct { get; set; }

        public double Concentration { get; set; }
    }
}
