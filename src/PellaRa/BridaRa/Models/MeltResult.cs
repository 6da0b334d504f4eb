/*
 * Top of the melt results: per-assay results, found by detector and channel.
 */
namespace PellaRa.BridaRa.Models
{
    public class MeltResult
    {
        public MeltAssayResultCollection AssayResults { get; set; } = new MeltAssayResultCollection();
    }
}
