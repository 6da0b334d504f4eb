namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A Ct algorithm that the analysis offers.
    /// </summary>
    public class CtAnalysisAlgInfo
    {
    }
}
