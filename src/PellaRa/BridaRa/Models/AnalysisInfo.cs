namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The analysis of an experiment: its settings, the amplification curves it used and its
    /// results.
    /// </summary>
    public class AnalysisInfo
    {
        /// <summary>
        /// Null while the experiment has no analysis setting.
        /// </summary>
        public AnalysisSetting Setting { get; set; }

        public AnalysisResult Result { get; set; } = new AnalysisResult();

        public CtData CtData { get; set; } = new CtData();

        public bool IsNeedAnalyzeAgain { get; set; }
    }
}
