using System;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Shows the open and save file dialogs.
    /// </summary>
    public static class FileDlgHelper
    {
        public static OpenFileDlgResult Open(string filter, Action<IOpenFileDlgInitializer> init)
        {
            throw new NotImplementedException();
        }

        public static SaveFileDlgResult Save(string filter, Action<ISaveFileDlgInitializer> init)
        {
            throw new NotImplementedException();
        }
    }
}
