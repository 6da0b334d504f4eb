/*
 * Loads experiments from a path, or from a template's category and name, and keeps a recent list
 * in a settings file. Each open adds an entry for a new path with its well count, raises that
 * entry's open count and rewrites the whole list. Clearing removes the entries of one well count.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Opens experiments and templates and remembers the recently opened ones per well count, in
    /// recent.json in the settings folder.
    /// </summary>
    public static class RecentOpenExperHelper
    {
        private const string ItemsFile = "recent.json";

        public static Experiment Open(string path)
        {
            return OpenAndRecord(path, null);
        }

        public static Experiment Open(string category, string name)
        {
            return OpenAndRecord(ExperimentTemplateService.GetTemplatePath(category, name), category);
        }

        public static Models.JsonModel.Experiment OpenAndroid(string path)
        {
            return ExperimentFileHelper.LoadAndroidExperiment(path);
        }

        public static void ClearRecentOpenExperItems(int wellCount)
        {
            var items = GetItems();
            items.RemoveAll(i => i.WellCount == wellCount);
            AppHelper.WriteSetting(ItemsFile, items);
        }

        internal static List<RecentOpenExperItem> GetItems()
        {
            // A null read is treated as an empty list, so the first open starts a fresh file.
            return AppHelper.ReadSetting<List<RecentOpenExperItem>>(ItemsFile) ?? new List<RecentOpenExperItem>();
        }

        private static Experiment OpenAndRecord(string path, string category)
        {
            // Loading comes first, so if it throws, nothing is recorded.
            var experiment = ExperimentFileHelper.Load(path);
            var items = GetItems();
            // Entries match by exact path string, so the same file reached through a differently
            // written path gets its own entry.
            var item = items.FirstOrDefault(i => i.Path == path);
            if (item == null)
            {
                item = new RecentOpenExperItem { Path = path, Category = category, Name = Path.GetFileNameWithoutExtension(path), WellCount = experiment.Plate.PlateType.WellCount };
                items.Add(item);
            }
            item.OpenCount++;
            AppHelper.WriteSetting(ItemsFile, items);
            return experiment;
        }
    }
}
