namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A recently opened experiment or a template.
    /// </summary>
    public class RecentOpenExperItem
    {
    }
}
