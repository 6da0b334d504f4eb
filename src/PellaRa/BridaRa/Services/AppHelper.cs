using System;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// The program's settings and current theme.
    /// </summary>
    public static class AppHelper
    {
        public static AppConfig Config
        {
            get { throw new NotImplementedException(); }
        }

        public static Theme CurrentTheme
        {
            get { throw new NotImplementedException(); }
        }
    }
}
