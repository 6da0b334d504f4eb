namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The HRM curves of one well, over the temperatures in TempData.
    /// </summary>
    public class HRMWcResult
    {
        public int WellIndex { get; set; }

        public double[] TempData { get; set; }

        public double[] AlignedData { get; set; }

        public double[] DifferenceData { get; set; }
    }
}
