/*
 * Implements IServiceMock by forwarding each call to an existing helper or service. Experiment
 * creation goes to ExperimentEditor, file saving and loading to ExperimentFileHelper, and sample
 * lookup to SampleProvider. Template and analysis work go to the two services obtained from
 * ServiceHelper when the instance is built. It holds no state beyond those two service references
 * and adds no checks of its own.
 */
using System.Collections.Generic;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.Services.ExperimentEditHelpers;

namespace PellaRa.BridaRa.View.Controllers.DataProvider
{
    public class ServiceMockImpl : IServiceMock
    {
        /// <summary>
        /// Resolved once per instance at construction, and every template call below reuses it.
        /// </summary>
        private IExperimentTemplateService templateService = ServiceHelper.GetExperimentTemplateService();
        private IAnalysisService analysisService = ServiceHelper.GetAnalysisService();

        public Experiment CreateExperiment(ExperimentType type, PlateType PlateType)
        {
            return ExperimentEditor.CreateExperiment(type, PlateType);
        }

        public void SaveExperiment(Experiment e, string path)
        {
            // ExperimentFileHelper takes the path first, the reverse of this method's parameter
            // order.
            ExperimentFileHelper.Save(path, e);
        }

        public void SaveAndroidExperiment(Experiment e, string path)
        {
            ExperimentFileHelper.SaveAndroidExperiment(path, e);
        }

        /// <summary>
        /// Overload that loads an existing experiment from a file rather than building a new one.
        /// </summary>
        public Experiment CreateExperiment(string filePath)
        {
            return ExperimentFileHelper.Load(filePath);
        }

        public Dictionary<string, string> GetSample(string sampleId)
        {
            return SampleProvider.GetSample(sampleId);
        }

        public string[] GetTemplateCategries()
        {
            return templateService.GetTemplateCategries();
        }

        public IList<KeyValuePair<string, string>> GetAllTemplates()
        {
            return templateService.GetAllTemplates();
        }

        public IEnumerable<RecentOpenExperItem> GetAllTemplates(int wellCount)
        {
            return templateService.GetAllTemplates(wellCount);
        }

        public void SaveTemplate(string category, string name, Experiment experiment, ExperTemplateContents templateContents, bool forAndroid)
        {
            templateService.Save(category, name, experiment, templateContents, forAndroid);
        }

        public void AutoAnalyze(Experiment exp)
        {
            analysisService.AutoAnalyze(exp);
        }

        public CtAnalysisAlgInfo[] GetAlgorithmInfos(Experiment experiment)
        {
            // Maps the interface name GetAlgorithmInfos onto the analysis service's
            // GetCtAlgorithmInfos.
            return analysisService.GetCtAlgorithmInfos(experiment);
        }

        public void Analyze(Experiment experiment)
        {
            analysisService.Analyze(experiment);
        }
    }
}
