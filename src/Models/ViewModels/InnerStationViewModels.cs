/*
 * Builds editable view models over an InnerStationCollection and tracks whether the user changed
 * them. The constructor keeps the passed collection as the backup, works on a DeepClone of it, and
 * wraps each entry. Each InnerStationViewModel clones its entry again, so edits land in the view
 * models' own objects. HasChanged and Save first rebuild InnerStationInfos from those objects,
 * then compare with or overwrite the backup.
 */
using System;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.ViewModels;
using System.Collections.ObjectModel;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class InnerStationViewModels : ObservableCollection<InnerStationViewModel>
    {
        public InnerStationCollection InnerStationInfos { get; private set; }
        private InnerStationCollection InnerStationInfosBackup;

        public InnerStationViewModels(InnerStationCollection innerStationInfos)
        {
            if (innerStationInfos == null)
            {
                throw new System.ArgumentNullException("InnerStationCollection");
            }
            InnerStationInfosBackup = innerStationInfos;
            InnerStationInfos = InnerStationInfosBackup.DeepClone();
            for (int i = 0; i < InnerStationInfos.Count; i++)
            {
               InnerStationInfo info =  InnerStationInfos[i];
               InnerStationViewModel viewModel = new InnerStationViewModel(info);
               // Label from the zero-based channel, e.g. channel 0 gives "F1".
               viewModel.DisplayIndex = "F" + (info.Channel +1);
               this.Add(viewModel);
            }
        }

        /// <summary>
        /// Has the side effect of rebuilding InnerStationInfos from the current view models before
        /// comparing.
        /// </summary>
        public bool HasChanged()
        {
            resetCurrentInfoCollection();
            return !InnerStationInfosBackup.AreEqual(InnerStationInfos);
        }

        /// <summary>
        /// Needed because the view models edit their own objects, not the entries of
        /// InnerStationInfos. Rebuilding also picks up items added to or removed from this
        /// collection.
        /// </summary>
        private void resetCurrentInfoCollection()
        {
            InnerStationInfos.Clear();
            foreach (InnerStationViewModel item in this)
            {
                InnerStationInfos.Add(item.InnerStationInfo);
            }
        }

        /// <summary>
        /// Writes back into the collection object passed to the constructor. It stores clones, so
        /// later edits here do not reach that collection.
        /// </summary>
        public void Save()
        {
            resetCurrentInfoCollection();
            InnerStationInfosBackup.Clear();
            foreach (InnerStationInfo item in InnerStationInfos)
            {
               InnerStationInfosBackup.Add(item.DeepClone());
            }

        }
    }
}
