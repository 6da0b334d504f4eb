/*
 * Top of the HRM results: per-assay results, found by detector and channel.
 */
namespace PellaRa.BridaRa.Models
{
    public class HRMResult
    {
        public HRMAssayResultCollection AssayResults { get; set; } = new HRMAssayResultCollection();
    }
}
