namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// An assay of this experiment that uses the imported curve ImportedAssayId.
    /// </summary>
    public class ImportedStdCurveUsedAssay
    {
        public string DetectorName { get; set; }

        public string AssayName { get; set; }

        public byte ChannelIndex { get; set; }

        public short ImportedAssayId { get; set; }

        public ImportedStdCurveUsedAssay DeepClone()
        {
            return (ImportedStdCurveUsedAssay)MemberwiseClone();
        }
    }
}
