/*
 * Builds an open or save file dialog with the given filter and lets an optional callback set its
 * starting folder through a small wrapper. It then shows the dialog modally and wraps the chosen
 * path or paths, or null on cancel, in a result object.
 */
using System;
using Microsoft.Win32;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Shows the open and save file dialogs.
    /// </summary>
    public static class FileDlgHelper
    {
        /// <summary>
        /// Several files may be picked; GetFilename gives the first.
        /// </summary>
        public static OpenFileDlgResult Open(string filter, Action<IOpenFileDlgInitializer> init)
        {
            var dialog = new OpenFileDialog { Filter = filter, Multiselect = true };
            if (init != null)
                init(new Initializer(dialog));
            // ShowDialog returns a nullable bool, and only true counts as a choice, so a cancelled
            // or closed dialog gives a null file list.
            return new OpenFileDlgResult(dialog.ShowDialog() == true ? dialog.FileNames : null);
        }

        public static SaveFileDlgResult Save(string filter, Action<ISaveFileDlgInitializer> init)
        {
            var dialog = new SaveFileDialog { Filter = filter };
            if (init != null)
                init(new Initializer(dialog));
            return new SaveFileDlgResult(dialog.ShowDialog() == true ? dialog.FileName : null);
        }

        /// <summary>
        /// One wrapper serves both initializer interfaces because both dialogs derive from
        /// FileDialog, which holds InitialDirectory.
        /// </summary>
        private class Initializer : IOpenFileDlgInitializer, ISaveFileDlgInitializer
        {
            private readonly FileDialog _dialog;

            public Initializer(FileDialog dialog)
            {
                _dialog = dialog;
            }

            public string InitialDirectory
            {
                set { _dialog.InitialDirectory = value; }
            }
        }
    }
}
