/*
 * Contract gathering experiment services: creating experiments from a type and plate or from a
 * template path, saving experiments and templates, with separate calls or a flag for the Android
 * variant, reading sample fields by id, listing templates, and running analysis. It includes an
 * analysis entry with no options and an automatic one, plus a query for the Ct algorithms
 * available for a given experiment.
 */
using System.Collections.Generic;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;

namespace PellaRa.BridaRa.View.Controllers.DataProvider
{
    public interface IServiceMock
    {
        Experiment CreateExperiment(ExperimentType type, PlateType PlateType);
        Experiment CreateExperiment(string templatePath);
        void SaveExperiment(Experiment e, string path);
        void SaveAndroidExperiment(Experiment e, string path);
        Dictionary<string, string> GetSample(string sampleId);
        string[] GetTemplateCategries();
        IList<KeyValuePair<string, string>> GetAllTemplates();
        IEnumerable<RecentOpenExperItem> GetAllTemplates(int wellCount);
        void SaveTemplate(string category, string name, Experiment experiment, ExperTemplateContents templateContents, bool forAndroid);
        void AutoAnalyze(Experiment exp);
        CtAnalysisAlgInfo[] GetAlgorithmInfos(Experiment experiment);
        void Analyze(Experiment experiment);
    }
}
