namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Drive current of one channel's light source. Channel is 0-based.
    /// </summary>
    public class CurrentInfo
    {
        public int Channel { get; set; }

        public int CurrentValue { get; set; }

        public CurrentInfo DeepClone()
        {
            return (CurrentInfo)MemberwiseClone();
        }
    }
}
