/*
 * Contract for running analyses on an experiment and listing its Ct algorithms.
 */
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    public interface IAnalysisService
    {
        void Analyze(Experiment experiment);

        void AutoAnalyze(Experiment exp);

        CtAnalysisAlgInfo[] GetCtAlgorithmInfos(Experiment experiment);
    }
}
