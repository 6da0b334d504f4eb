using System;

namespace PellaRa.BridaRa.Services
{
    public class OpenFileDlgResult
    {
        /// <summary>
        /// The chosen file; null when the dialog was cancelled.
        /// </summary>
        public string GetFilename()
        {
            throw new NotImplementedException();
        }

        public string[] GetFilenames()
        {
            throw new NotImplementedException();
        }
    }
}
