using System;

namespace PellaRa.BridaRa.Services
{
    public class Theme
    {
        public string GetThemeName()
        {
            throw new NotImplementedException();
        }
    }
}
