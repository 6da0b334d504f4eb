using System;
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
            if (experiment.Analysis.Setting == null)
                experiment.Analysis.Setting = new AnalysisSetting();
            MeltAnalyzer.Analyze(experiment);
            SnpAnalyzer.Analyze(experiment);
            HrmAnalyzer.Analyze(experiment);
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
