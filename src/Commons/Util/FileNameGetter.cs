/*
 * Shows open and save file dialogs through FileDlgHelper and remembers, for each filter string,
 * the folder of the last file picked. The next dialog with the same filter starts in that folder.
 * Before each dialog, PrepareDefaultDir seeds the folder from the app config when the filter names
 * the experiment or template extension. The dialog initializer then applies the remembered folder
 * and only after that runs the caller's initializer. A null or empty result leaves the remembered
 * folder unchanged.
 */
using System.Collections.Generic;
using System;
using System.IO;
using PellaRa.BridaRa.Services;

namespace PellaRa.BridaRa.View.Commons.Util
{
    public static class FileNameGetter
	{
 
		/// <summary>
		/// The wrappers below pass a localized filter string, so the remembered folder is keyed by
		/// that translated text.
		/// </summary>
		public static String GetOpenAllFileName()
        {
            return GetOpenFileName(I18nHelper.GetMessage("PcrFileFilter.All1"));
        }

        public static string GetOpenExperimentFileName()
        {
            return GetOpenFileName(I18nHelper.GetMessage("PcrFileFilter.OpenExperiment"));
        }

        public static string GetOpenTemplateFileName()
        {
            return GetOpenFileName(I18nHelper.GetMessage("PcrFileFilter.Template"));
        }

        /// <summary>
        /// Multi-select variant: the folder of the first returned name is the one remembered for
        /// the filter.
        /// </summary>
        public static string[] GetOpenFileNames(string filter, Action<IOpenFileDlgInitializer> initAction = null)
        {
            PrepareDefaultDir(filter);

            var filenames = FileDlgHelper.Open(filter, x => {
                if (_cachedFilterDirs.ContainsKey(filter))
                    x.InitialDirectory = _cachedFilterDirs[filter];
                // Runs after InitialDirectory has been set, so a caller's initializer can override
                // the remembered folder.
                if (initAction != null)
                    initAction(x);
            }).GetFilenames();

            if (filenames != null && filenames.Length != 0)
                _cachedFilterDirs[filter] = Path.GetDirectoryName(filenames[0]);
            return filenames;
        }

        public static string GetOpenFileName(string filter, Action<IOpenFileDlgInitializer> initAction = null)
        {
            PrepareDefaultDir(filter);

            var filename = FileDlgHelper.Open(filter, x => {
                if (_cachedFilterDirs.ContainsKey(filter))
                    x.InitialDirectory = _cachedFilterDirs[filter];
                if (initAction != null)
                    initAction(x);
            }).GetFilename();

            if (!String.IsNullOrEmpty(filename))
                _cachedFilterDirs[filter] = Path.GetDirectoryName(filename);
            return filename;
        }

        public static string GetSaveFileName(string filter, Action<ISaveFileDlgInitializer> initAction = null)
        {
            PrepareDefaultDir(filter);

            var filename = FileDlgHelper.Save(filter, x => {
                if (_cachedFilterDirs.ContainsKey(filter))
                    x.InitialDirectory = _cachedFilterDirs[filter];
                if (initAction != null)
                    initAction(x);
            }).GetFilename();

            if (!String.IsNullOrEmpty(filename))
                _cachedFilterDirs[filter] = Path.GetDirectoryName(filename);
            return filename;
        }

        private static void PrepareDefaultDir(string filter)
        {
            // Seeds at most once per filter; a folder already remembered, whether from config or
            // from an earlier pick, is not replaced here.
            if (string.IsNullOrEmpty(filter) || _cachedFilterDirs.ContainsKey(filter))
                return;

            // The localized extension text counts only when it appears after the first character
            // of the filter (IndexOf > 0); a filter matching neither gets no entry, so no
            // InitialDirectory is set.
            if (filter.IndexOf(I18nHelper.GetMessage("PcrFileExt.Experiment")) > 0)
            {
                _cachedFilterDirs[filter] = AppHelper.Config.GetExperimentDir();
            }
            else if (filter.IndexOf(I18nHelper.GetMessage("PcrFileExt.Template")) > 0)
            {
                _cachedFilterDirs[filter] = AppHelper.Config.GetTemplateDir();
            }
        }
        /// <summary>
        /// Static, so remembered folders last for the life of the process and are shared by every
        /// caller.
        /// </summary>
        private static Dictionary<string, string> _cachedFilterDirs = new Dictionary<string, string>();
	}
}
