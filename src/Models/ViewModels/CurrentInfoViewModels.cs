/*
 * Builds editable view models over a CurrentCollection and tracks whether the user changed them.
 * The constructor keeps the passed collection as the backup, works on a DeepClone of it, and wraps
 * each entry. Each CurrentInfoViewModel clones its entry again, so edits land in the view models'
 * own objects. HasChanged and Save first rebuild CurrentInfoCollection from those objects, then
 * compare with or overwrite the backup.
 */
using System;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.ViewModels;
using System.Collections.ObjectModel;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class CurrentInfoViewModels : ObservableCollection<CurrentInfoViewModel>
    {
        public CurrentCollection CurrentInfoCollection { get; private set; }
        private CurrentCollection currentInfoCollectionBackup;

        public CurrentInfoViewModels(CurrentCollection currentCollection)
        {
            if (currentCollection == null)
            {
                throw new System.ArgumentNullException("CurrentCollection");
            }
            currentInfoCollectionBackup = currentCollection;
            CurrentInfoCollection = currentInfoCollectionBackup.DeepClone();
            for (int i = 0; i < CurrentInfoCollection.Count; i++)
            {
                CurrentInfo info = CurrentInfoCollection[i];
                CurrentInfoViewModel viewModel = new CurrentInfoViewModel(info);
                // Label from the zero-based channel, e.g. channel 0 gives "F1" and channel 3 gives
                // "F4".
                viewModel.DisplayIndex = "F" + (info.Channel + 1);
                this.Add(viewModel);
            }
        }

        /// <summary>
        /// Has the side effect of rebuilding CurrentInfoCollection from the current view models
        /// before comparing.
        /// </summary>
        public bool HasChanged()
        {
            resetCurrentInfoCollection();
            return !currentInfoCollectionBackup.AreEqual(CurrentInfoCollection);
        }

        /// <summary>
        /// Needed because the view models edit their own objects, not the entries of
        /// CurrentInfoCollection. Rebuilding also picks up items added to or removed from this
        /// collection.
        /// </summary>
        private void resetCurrentInfoCollection()
        {
            CurrentInfoCollection.Clear();
            foreach (CurrentInfoViewModel item in this)
            {
                CurrentInfoCollection.Add(item.CurrentInfo);
            }
        }

        /// <summary>
        /// Writes back into the collection object passed to the constructor. It stores clones, so
        /// later edits here do not reach that collection.
        /// </summary>
        public void Save()
        {
            resetCurrentInfoCollection();
            currentInfoCollectionBackup.Clear();
            foreach (CurrentInfo item in CurrentInfoCollection)
            {
                currentInfoCollectionBackup.Add(item.DeepClone());
            }
        }
    }
}
