using System;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// The program's settings.
    /// </summary>
    public class AppConfig
    {
        public string GetExperimentDir()
        {
            throw new NotImplementedException();
        }

        public string GetTemplateDir()
        {
            throw new NotImplementedException();
        }
    }
}
