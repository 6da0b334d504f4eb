using System.IO;

namespace PellaRa.BridaRa.Services
{
    public static class FileHelper
    {
        /// <summary>
        /// The name made safe as a file name: each character that a file name cannot hold
        /// becomes "_".
        /// </summary>
        public static string AsFileName(string name)
        {
            return string.Join("_", name.Split(Path.GetInvalidFileNameChars()));
        }
    }
}
