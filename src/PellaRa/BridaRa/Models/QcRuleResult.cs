namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The outcome of one QC rule on one well.
    /// </summary>
    public class QcRuleResult
    {
    }
}
