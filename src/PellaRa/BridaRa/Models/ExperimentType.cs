/*
 * Experiment kinds recorded in ExperimentProperty; HRM experiments also get per-assay HRM
 * settings.
 */
namespace PellaRa.BridaRa.Models
{
    public enum ExperimentType
    {
        Standard,
        Absolute,
        Relative,
        SNPs,
        HRM
    }
}
