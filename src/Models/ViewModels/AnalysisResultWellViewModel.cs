/*
 * Keeps a list of per-target WellInfoViewModel entries in step with a well's Targets collection.
 * The constructor subscribes to that collection's change events. Additions create entries only
 * while IsForAnalysis is true, removals drop entries by target DisplayName, and a reset clears the
 * list. Dispose detaches the handler; until then the well's collection keeps a reference to this
 * object.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class AnalysisResultWellViewModel
    {
        public ExperimentViewModel ExperimentViewModel
        {
            get
            {
                return WellViewModel.ExperimentViewModel;
            }
        }

        public AnalysisResultWellViewModel(WellViewModel well)
        {
            this.WellViewModel = well;
            // From here on the well's Targets collection references this object through the
            // handler, until Dispose removes it.
            this.WellViewModel.Targets.CollectionChanged += Targets_CollectionChanged;
        }

        void Targets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Replace and Move actions match none of the branches and leave the list unchanged.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                WellInfoViewModel wellInfo = null;
                foreach (TargetSelectViewModel item in e.NewItems)
                {
                    // Checked at event time, so changing IsForAnalysis affects only later
                    // additions. The list is created lazily and stays null until the first
                    // qualifying add.
                    if (IsForAnalysis)
                    {
                        if (this.WellInfoViewModelList == null)
                        {
                            this.WellInfoViewModelList = new List<WellInfoViewModel>();
                        }
                        wellInfo = new WellInfoViewModel(WellViewModel, item);
                        this.WellInfoViewModelList.Add(wellInfo);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (TargetSelectViewModel item in e.OldItems)
                {
                    if (this.WellInfoViewModelList != null)
                    {
                        // Matches by DisplayName, so every entry whose target shares the removed
                        // item's display name is dropped. Entries with a null Target are kept.
                        this.WellInfoViewModelList.RemoveAll(x => x.Target != null && x.Target.DisplayName == item.DisplayName);
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (this.WellInfoViewModelList != null)
                {
                    this.WellInfoViewModelList.Clear();
                }
            }
        }

        public WellViewModel WellViewModel { get; private set; }

        public bool IsForAnalysis { get; set; }

        public bool IsForMelt { get; set; }

        /// <summary>
        /// Null until the first qualifying addition, and callers may replace it.
        /// </summary>
        public List<WellInfoViewModel> WellInfoViewModelList { get; set; }

        public void Dispose()
        {
            this.WellViewModel.Targets.CollectionChanged -= Targets_CollectionChanged;
        }
        
    }
}
