namespace PellaRa.BridaRa.Services
{
    public class SaveFileDlgResult
    {
        private readonly string _filename;

        public SaveFileDlgResult(string filename)
        {
            _filename = filename;
        }

        /// <summary>
        /// The chosen file; null when the dialog was cancelled.
        /// </summary>
        public string GetFilename()
        {
            return _filename;
        }
    }
}
