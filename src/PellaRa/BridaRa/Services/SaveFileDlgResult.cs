using System;

namespace PellaRa.BridaRa.Services
{
    public class SaveFileDlgResult
    {
        /// <summary>
        /// The chosen file; null when the dialog was cancelled.
        /// </summary>
        public string GetFilename()
        {
            throw new NotImplementedException();
        }
    }
}
