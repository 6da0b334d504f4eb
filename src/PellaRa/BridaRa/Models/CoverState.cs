namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// State of the instrument lid.
    /// </summary>
    public enum CoverState
    {
        Closed,
        Open
    }
}
