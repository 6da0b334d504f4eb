namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A photomultiplier of the instrument.
    /// </summary>
    public class PMTInfo
    {
        public string SerialNo { get; set; }

        public double Sensitivity { get; set; }

        public PMTInfo DeepClone()
        {
            return (PMTInfo)MemberwiseClone();
        }
    }
}
