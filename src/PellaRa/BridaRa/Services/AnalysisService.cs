using System;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Computes an experiment's analysis results from its raw data and settings.
    /// </summary>
    public class AnalysisService : IAnalysisService
    {
        /// <summary>
        /// Replaces the experiment's results with a new analysis. An experiment without an
        /// analysis setting gets the default one, which the analysis fills with per-assay settings.
        /// </summary>
        public void Analyze(Experiment experiment)
        {
            var setting = experiment.Analysis.Setting ?? (experiment.Analysis.Setting = new AnalysisSetting());
            var result = new AnalysisResult();
            MeltAnalyzer.Analyze(experiment, setting, result);
            SnpAnalyzer.Analyze(experiment, setting, result);
            HrmAnalyzer.Analyze(experiment, setting, result);
            experiment.Analysis.Result = result;
        }

        public void AutoAnalyze(Experiment exp)
        {
            throw new NotImplementedException();
        }

        public CtAnalysisAlgInfo[] GetCtAlgorithmInfos(Experiment experiment)
        {
            throw new NotImplementedException();
        }
    }
}
