namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// An assay whose standard curve was imported.
    /// </summary>
    public class ImportedStdCurveAssay
    {
        public short AssayId { get; set; }

        public string DetectorName { get; set; }

        public string AssayName { get; set; }

        public string DyeName { get; set; }
    }
}
