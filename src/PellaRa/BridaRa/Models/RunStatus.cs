/*
 * Gives the two states of a run: not yet analysed, or analysed.
 */
namespace PellaRa.BridaRa.Models
{
    public enum RunStatus
    {
        None,
        Analysed
    }
}
