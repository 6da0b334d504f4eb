/*
 * Lists the kinds of stage; only Cycle stages supply the Ct readings.
 */
namespace PellaRa.BridaRa.Models
{
    public enum RunStageType
    {
        None,
        Hold,
        Cycle,
        Melt,
        Dissociation,
        Infinite
    }
}
