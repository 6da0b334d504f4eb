namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// A quality-control rule and its limit.
    /// </summary>
    public class QcRule
    {
        public string Description { get; set; }

        public string DisplayValue { get; set; }

        public bool IsUsed { get; set; }
    }
}
