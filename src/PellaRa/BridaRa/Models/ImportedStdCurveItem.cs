namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// One standard of an imported curve.
    /// </summary>
    public class ImportedStdCurveItem
    {
        public double Concentration { get; set; }
    }
}
