using System.IO;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// The program's settings; a folder left unset is a subfolder of the settings folder.
    /// </summary>
    public class AppConfig
    {
        public string ExperimentDir { get; set; }

        public string TemplateDir { get; set; }

        public string ThemeName { get; set; } = "default";

        public string GetExperimentDir()
        {
            return ExperimentDir ?? Path.Combine(AppHelper.SettingsDir, "Experiments");
        }

        public string GetTemplateDir()
        {
            return TemplateDir ?? Path.Combine(AppHelper.SettingsDir, "Templates");
        }
    }
}
