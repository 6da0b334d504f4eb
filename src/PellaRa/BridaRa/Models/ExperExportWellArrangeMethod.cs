namespace PellaRa.BridaRa.Models
{
    public enum ExperExportWellArrangeMethod
    {
        /// <summary>Plate order, row by row.</summary>
        Default,
        /// <summary>Column by column.</summary>
        Column
    }
}
