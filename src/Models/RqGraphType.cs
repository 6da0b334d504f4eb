/*
 * Relative quantity graph scale: Linear is 0, Log10 is 1.
 */
namespace PellaRa.BridaRa.View.Models
{
    public enum RqGraphType
    {
        Linear = 0,
        Log10 = 1
    }
}
