/*
 * Relative quantity plot grouping: by Sample 0 or Target 1.
 */
namespace PellaRa.BridaRa.View.Models
{
    public enum RqPlotType
    {
        Sample = 0,
        Target = 1
    }
}
