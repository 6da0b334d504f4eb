using System.Collections.Generic;

namespace PellaRa.BridaRa.Services
{
    public static class SampleProvider
    {
        /// <summary>
        /// The column values of a sample, by its ID, from samples.json in the settings folder
        /// (an object of sample IDs, each an object of column name to value); none for an unknown ID.
        /// </summary>
        public static Dictionary<string, string> GetSample(string sampleId)
        {
            var samples = AppHelper.ReadSetting<Dictionary<string, Dictionary<string, string>>>("samples.json");
            Dictionary<string, string> values;
            return samples != null && samples.TryGetValue(sampleId, out values) ? values : new Dictionary<string, string>();
        }
    }
}
