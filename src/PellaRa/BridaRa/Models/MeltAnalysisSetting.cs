namespace PellaRa.BridaRa.Models
{
    public class MeltAnalysisSetting
    {
        /// <summary>
        /// Index of the melt stage that the melt analysis uses.
        /// </summary>
        public short UsedStageIndex { get; set; }
    }
}
