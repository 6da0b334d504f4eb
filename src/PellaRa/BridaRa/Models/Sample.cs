using System;

namespace PellaRa.BridaRa.Models
{
    public class Sample
    {
        public string SampleId { get; set; }

        public string SampleName { get; set; }

        public StringProperties Properties { get; set; } = new StringProperties();

        public RenderSetting RenderSetting { get; set; } = new RenderSetting();

        public string Get(string columnKey)
        {
            throw new NotImplementedException();
        }
    }
}
