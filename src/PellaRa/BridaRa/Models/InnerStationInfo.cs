namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Reading of the inner reference station on one channel. Channel is 0-based.
    /// </summary>
    public class InnerStationInfo
    {
        public int Channel { get; set; }

        public int CurrentValue { get; set; }

        public InnerStationInfo DeepClone()
        {
            return (InnerStationInfo)MemberwiseClone();
        }
    }
}
