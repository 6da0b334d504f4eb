/*
 * Carries one row of the ΔΔCt output.
 */
namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The relative quantity of one sample and detector.
    /// </summary>
    public class RqSdResult
    {
        public string SampleId { get; set; }

        public string DetectorName { get; set; }

        public double DeltaCtMean { get; set; }

        public double DeltaCtSD { get; set; }

        /// <summary>
        /// This sample's ΔCt minus the reference sample's ΔCt for the same detector.
        /// </summary>
        public double DeltaDeltaCt { get; set; }

        public double NormalizedQuantityMean { get; set; }

        public double NormalizedQuantityStdDev { get; set; }

        /// <summary>
        /// Avg is 2^-ΔΔCt; with ΔΔCt 1 and ΔCt SD 0.5, Avg is 0.5, Max is 2^-0.5 ≈ 0.71 and Min is
        /// 2^-1.5 ≈ 0.35.
        /// </summary>
        public double Avg { get; set; }

        public double Max { get; set; }

        public double Min { get; set; }
    }
}
