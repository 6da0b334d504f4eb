using System;
using System.IO;
using Newtonsoft.Json;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// The program's settings and current theme, read from settings.json in the settings folder.
    /// </summary>
    public static class AppHelper
    {
        /// <summary>
        /// Folder of settings.json and the other per-user files: the BRIDARA_SETTINGS_DIR
        /// environment variable when set, otherwise BridaRa in the user's application data.
        /// </summary>
        internal static string SettingsDir
        {
            get
            {
                return Environment.GetEnvironmentVariable("BRIDARA_SETTINGS_DIR")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BridaRa");
            }
        }

        public static AppConfig Config
        {
            get { return ReadSetting<AppConfig>("settings.json") ?? new AppConfig(); }
        }

        public static Theme CurrentTheme
        {
            get { return new Theme { Name = Config.ThemeName }; }
        }

        /// <summary>
        /// Reads a JSON file of the settings folder; null when it does not exist.
        /// </summary>
        internal static T ReadSetting<T>(string fileName) where T : class
        {
            string path = Path.Combine(SettingsDir, fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : null;
        }

        internal static void WriteSetting(string fileName, object value)
        {
            Directory.CreateDirectory(SettingsDir);
            File.WriteAllText(Path.Combine(SettingsDir, fileName), JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }
}
