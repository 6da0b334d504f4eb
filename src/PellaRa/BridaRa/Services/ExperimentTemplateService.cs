/*
 * Lists, loads and saves experiment templates kept as .tpl files in subfolders of the configured
 * template folder, each subfolder name being a category. The category listing feeds the full
 * listing of category and name pairs. The well-count listing loads each template to read its
 * plate's well count and ranks matches by open counts from the recent-open list. Saving builds a
 * fresh experiment of the same type and plate type, copies the chosen parts into it, then writes
 * it, creating the category folder first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services.ExperimentEditHelpers;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Templates stored as files under the template folder, one folder per category.
    /// </summary>
    public class ExperimentTemplateService : IExperimentTemplateService
    {
        private const string TemplateExtension = ".tpl";

        /// <summary>
        /// Category "PCR" and name "A" give PCR\A.tpl under the template folder; this same path is
        /// what recent-open entries are matched against.
        /// </summary>
        internal static string GetTemplatePath(string category, string name)
        {
            return Path.Combine(AppHelper.Config.GetTemplateDir(), category, name + TemplateExtension);
        }

        public string[] GetTemplateCategries()
        {
            string dir = AppHelper.Config.GetTemplateDir();
            // A missing template folder gives an empty array rather than an error; only subfolder
            // names become categories.
            return Directory.Exists(dir) ? Directory.GetDirectories(dir).Select(Path.GetFileName).ToArray() : new string[0];
        }

        public IList<KeyValuePair<string, string>> GetAllTemplates()
        {
            string dir = AppHelper.Config.GetTemplateDir();
            // Only template files directly inside a category folder are listed; files at the top
            // of the template folder are not.
            return GetTemplateCategries()
                .SelectMany(c => Directory.GetFiles(Path.Combine(dir, c), "*" + TemplateExtension)
                    .Select(f => new KeyValuePair<string, string>(c, Path.GetFileNameWithoutExtension(f))))
                .ToList();
        }

        /// <summary>
        /// The templates for plates of the given well count, most often opened first.
        /// </summary>
        public IEnumerable<RecentOpenExperItem> GetAllTemplates(int wellCount)
        {
            var recent = RecentOpenExperHelper.GetItems();
            var items = new List<RecentOpenExperItem>();
            foreach (var t in GetAllTemplates())
            {
                string path = GetTemplatePath(t.Key, t.Value);
                // Each template is fully loaded just to read its well count, so one unreadable or
                // wrong-typed file throws InvalidDataException and ends the whole listing.
                int wells = ExperimentFileHelper.Load(path).Plate.PlateType.WellCount;
                // A path listed several times among the recent items has its open counts summed; a
                // template never opened gets 0.
                if (wells == wellCount)
                    items.Add(new RecentOpenExperItem { Path = path, Category = t.Key, Name = t.Value, WellCount = wells, OpenCount = recent.Where(r => r.Path == path).Sum(r => r.OpenCount) });
            }
            return items.OrderByDescending(i => i.OpenCount).ToList();
        }

        /// <summary>
        /// Keeps the experiment's properties, dyes and plate type, and the parts that
        /// templateContents names; the other parts are those of a new experiment. With forAndroid
        /// the Android form is written beside it too.
        /// </summary>
        public void Save(string category, string name, Experiment experiment, ExperTemplateContents templateContents, bool forAndroid)
        {
            // The fresh experiment supplies the defaults for any part templateContents leaves out,
            // such as its hold and 40-cycle stages when RunProgram is not set.
            var template = ExperimentEditor.CreateExperiment(experiment.Experiment_Property.ExperimentType, experiment.Plate.PlateType);
            template.Experiment_Property = experiment.Experiment_Property;
            template.Calibration = experiment.Calibration;
            template.Dye_Collection = experiment.Dye_Collection;
            if (templateContents.HasFlag(ExperTemplateContents.Plate))
                template.Plate = experiment.Plate;
            if (templateContents.HasFlag(ExperTemplateContents.Detectors))
                template.Detector_Collection = experiment.Detector_Collection;
            if (templateContents.HasFlag(ExperTemplateContents.Samples))
                template.Sample_Collection = experiment.Sample_Collection;
            if (templateContents.HasFlag(ExperTemplateContents.RunProgram))
                template.Run_Program = experiment.Run_Program;
            if (templateContents.HasFlag(ExperTemplateContents.AnalysisSetting))
                template.Analysis.Setting = experiment.Analysis.Setting;

            string path = GetTemplatePath(category, name);
            // Creates the category folder when missing and does nothing when it exists, so a new
            // category needs no separate step.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            ExperimentFileHelper.Save(path, template);
            // The Android copy sits beside the template under the same name with a .json
            // extension, such as PCR\A.json.
            if (forAndroid)
                ExperimentFileHelper.SaveAndroidExperiment(Path.ChangeExtension(path, ".json"), template);
        }
    }
}
