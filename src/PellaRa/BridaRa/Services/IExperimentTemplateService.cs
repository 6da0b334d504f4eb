/*
 * Contract for listing stored experiment templates by category, or for a given well count, and for
 * saving an experiment as a named template.
 */
using System.Collections.Generic;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    public interface IExperimentTemplateService
    {
        string[] GetTemplateCategries();

        /// <summary>
        /// Every template as a (category, name) pair.
        /// </summary>
        IList<KeyValuePair<string, string>> GetAllTemplates();

        IEnumerable<RecentOpenExperItem> GetAllTemplates(int wellCount);

        void Save(string category, string name, Experiment experiment, ExperTemplateContents templateContents, bool forAndroid);
    }
}
