/*
 * Gives the UI one static entry point for experiment, template, sample and analysis operations.
 * Most methods forward to a single shared IServiceMock. Opening experiments and templates and
 * clearing recent-open items go instead to RecentOpenExperHelper. Detector, run-stage and run-step
 * creation call ExperimentEditor directly and wrap the result in its view model. No other state is
 * kept here, so the methods carry no required call order.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.Services.ExperimentEditHelpers;
using PellaRa.BridaRa.View.Commons.Extension;
using PellaRa.BridaRa.View.Commons.Util;
using PellaRa.BridaRa.View.Models.Models;
using PellaRa.BridaRa.View.Models.ViewModels;
using System.Collections.Generic;
using System.IO;

namespace PellaRa.BridaRa.View.Controllers.DataProvider
{
    public class UIServiceDataProvider
    {
        /// <summary>
        /// Created when the class is first used, which also resolves the template and analysis
        /// services inside ServiceMockImpl. All static callers share this one instance.
        /// </summary>
        static IServiceMock Service = new ServiceMockImpl();

        public static DetectorViewModel GetNewDetector(Experiment exp)
        {
            var detector = ExperimentEditor.CreateDetector(exp);
            // ExperimentEditor may return no detector. In that case callers receive null instead
            // of a view model and must check for it.
            if (detector != null)
            {
                return new DetectorViewModel(detector);
            }
            return null;
        }

        public static void SaveExperiment(Experiment e, string path)
        {
            Service.SaveExperiment(e, path);
        }

        public static void SaveAndroidExperiment(Experiment e, string path)
        {
            Service.SaveAndroidExperiment(e, path);
        }


        public static Experiment OpenExperiment(string path)
        {
            // Opening goes through RecentOpenExperHelper rather than the shared service, unlike
            // saving.
            return RecentOpenExperHelper.Open(path);
        }
        /// <summary>
        /// Returns the JsonModel Experiment type, not the type returned by OpenExperiment.
        /// </summary>
        public static PellaRa.BridaRa.Models.JsonModel.Experiment OpenAndroidExperiment(string path)
        {
            return RecentOpenExperHelper.OpenAndroid(path);
        }

        public static Dictionary<string, string> GetSample(string sampleId)
        {
            return Service.GetSample(sampleId);
        }
        public static RunStageViewModel CreateDefalutRunStage(Experiment exp,PellaRa.BridaRa.Models.RunStageType type)
        {
            // The created stage is wrapped at once, with no null check on what CreateRunStage
            // returns.
            return new RunStageViewModel(ExperimentEditor.CreateRunStage(exp, type));
        }

        public static RunStepViewModel CreataDefaultRunStep(Experiment exp, RunStep currentStep)
        {
            return new RunStepViewModel(ExperimentEditor.CreateRunStep(exp,currentStep));
        }


        public static IEnumerable<RecentOpenExperItem> GetAllTemplates(int wellCount)
        {
            return Service.GetAllTemplates(wellCount);
        }

        public static void ClearUsedFrequency(int well)
        {
            RecentOpenExperHelper.ClearRecentOpenExperItems(well);
        }

        public static Experiment OpenTemplate(string category, string name)
        {
            return RecentOpenExperHelper.Open(category, name);
        }

        public static string[] GetTemplateCategries()
        {
            return Service.GetTemplateCategries();
        }

        public static void SaveTemplate(string category, string name, Experiment exp, ExperTemplateContents templateContents, bool forAndroid)
        {
            Service.SaveTemplate(category, name, exp, templateContents, forAndroid);
        }

        public static Experiment GetNewExperiment(ExperimentType type, PlateType PlateType)
        {
            return Service.CreateExperiment(type, PlateType);
        }

        public static void AutoAnalyze(Experiment exp)
        {
            Service.AutoAnalyze(exp);
        }

        /// <summary>
        /// Turns each key/value pair into a two-level node: the key becomes the parent's Path and
        /// the value the Path of its single child. For example, the pair ("A", "B") gives one
        /// TemplateModel with Path "A" whose SubTemplates holds one model with Path "B". An empty
        /// list gives an empty result.
        /// </summary>
        private static IList<TemplateModel> ConverterTempDic2TemplateModel(IList<KeyValuePair<string, string>> temps)
        {
            List<TemplateModel> templates = new List<TemplateModel>();
            foreach (var pair in temps)
            {
                TemplateModel tm = new TemplateModel();
                tm.Path = pair.Key;
                tm.SubTemplates = new List<TemplateModel>();
                TemplateModel subTm = new TemplateModel();
                subTm.Path = pair.Value;
                tm.SubTemplates.Add(subTm);
                templates.Add(tm);
            }
            return templates;
        }

        /// <summary>
        /// 提取出实验对应的Ct分析算法
        /// </summary>
        /// <param name="experiment"></param>
        /// <returns></returns>
        public static CtAnalysisAlgInfo[] GetAlgorithmInfos(Experiment experiment)
        {
            // Fetches the analysis service anew here instead of going through the shared Service,
            // though both paths end in GetCtAlgorithmInfos.
            IAnalysisService analysis = ServiceHelper.GetAnalysisService();
            return analysis.GetCtAlgorithmInfos(experiment);
        }

        public static void Analyze(Experiment exp)
        {
            Service.Analyze(exp);
        }
    }
}
