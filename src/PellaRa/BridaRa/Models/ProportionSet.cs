namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// Four proportion factors of the optical calibration.
    /// </summary>
    public class ProportionSet
    {
        public double P1 { get; set; }

        public double P2 { get; set; }

        public double P3 { get; set; }

        public double P4 { get; set; }

        public ProportionSet DeepClone()
        {
            return (ProportionSet)MemberwiseClone();
        }
    }
}
