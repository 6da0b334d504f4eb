using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Computes an experiment's analysis results from its raw data and settings.
    /// </summary>
    public class AnalysisService : IAnalysisService
    {
        public void Analyze(Experiment experiment)
        {
            Analyze(experiment, false);
        }

        /// <summary>
        /// Analyses with an automatic threshold and baseline for every assay; the settings are left as
        /// they are.
        /// </summary>
        public void AutoAnalyze(Experiment exp)
        {
            Analyze(exp, true);
        }

        /// <summary>
        /// The one Ct algorithm that Analyze implements: threshold crossing of the baseline-subtracted
        /// curve, or of the sigmoid fitted to it with S-curve fitting.
        /// </summary>
        public CtAnalysisAlgInfo[] GetCtAlgorithmInfos(Experiment experiment)
        {
            return new[] { new CtAnalysisAlgInfo() };
        }

        /// <summary>
        /// Replaces the experiment's results and curves with a new analysis, and clears
        /// IsNeedAnalyzeAgain. An experiment without an analysis setting is analysed with the defaults.
        /// </summary>
        private static void Analyze(Experiment exp, bool automatic)
        {
            var setting = exp.Analysis.Setting ?? new AnalysisSetting();
            var result = new AnalysisResult();
            var ctData = new CtData();

            CtAnalyzer.Analyze(exp, setting, result, ctData, automatic);

            MeltAnalyzer.Analyze(exp, setting, result);
            SnpAnalyzer.Analyze(exp, setting, result);
            HrmAnalyzer.Analyze(exp, setting, result);

            exp.Analysis.Result = result;
            exp.Analysis.CtData = ctData;
            exp.Analysis.IsNeedAnalyzeAgain = false;
        }
    }
}
