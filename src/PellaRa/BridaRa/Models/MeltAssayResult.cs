namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The melt results of one assay, per well.
    /// </summary>
    public class MeltAssayResult
    {
        public string DetectorName { get; set; }

        public int ChannelIndex { get; set; }

        public MeltWcResultCollection WcResults { get; set; } = new MeltWcResultCollection();
    }
}
