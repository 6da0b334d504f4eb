/*
 * Holds a theme name, which GetThemeName returns as it was stored.
 */
namespace PellaRa.BridaRa.Services
{
    public class Theme
    {
        public string Name { get; set; }

        public string GetThemeName()
        {
            return Name;
        }
    }
}
