using System;

namespace PellaRa.BridaRa.Services
{
    public static class FileHelper
    {
        /// <summary>
        /// The name made safe as a file name.
        /// </summary>
        public static string AsFileName(string name)
        {
            throw new NotImplementedException();
        }
    }
}
