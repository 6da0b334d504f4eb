using System;
using System.Collections.Generic;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Templates stored as files under the template folder, one folder per category.
    /// </summary>
    public class ExperimentTemplateService : IExperimentTemplateService
    {
        public string[] GetTemplateCategries()
        {
            throw new NotImplementedException();
        }

        public IList<KeyValuePair<string, string>> GetAllTemplates()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<RecentOpenExperItem> GetAllTemplates(int wellCount)
        {
            throw new NotImplementedException();
        }

        public void Save(string category, string name, Experiment experiment, ExperTemplateContents templateContents, bool forAndroid)
        {
            throw new NotImplementedException();
        }
    }
}
