namespace PellaRa.BridaRa.Services
{
    public class OpenFileDlgResult
    {
        private readonly string[] _filenames;

        public OpenFileDlgResult(string[] filenames)
        {
            _filenames = filenames;
        }

        /// <summary>
        /// The chosen file; null when the dialog was cancelled.
        /// </summary>
        public string GetFilename()
        {
            return _filenames == null ? null : _filenames[0];
        }

        /// <summary>
        /// The chosen files; null when the dialog was cancelled.
        /// </summary>
        public string[] GetFilenames()
        {
            return _filenames;
        }
    }
}
