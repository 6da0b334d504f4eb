/*
 * Builds one row view model per assay of each detector, keeps each row's Index and tubeIndex
 * renumbered after every change to the list, and writes the rows' detectors back into the
 * collection it was built from. Rows are added detector by detector, so the rows of one detector
 * sit together, and the renumbering relies on that.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using PellaRa.BridaRa.View.Models.Models;
using PellaRa.BridaRa.Models;
using System.Collections.ObjectModel;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class TargetLibraryViewModelList : ObservableCollection<TargetLibraryViewModel>
    {
        /// <summary>
        /// Distinct detectors across all rows, by the detectors' default equality; empty when the
        /// list is empty.
        /// </summary>
        public List<Detector> CurrentDetectors()
        {
            return this.Select(d => d.Detector).Distinct().ToList();
        }

        /// <summary>
        /// The collection passed to the constructor; Refresh and Save clear and refill it in place.
        /// </summary>
        DetectorCollection initDc;
        public TargetLibraryViewModelList(List<Dye> dyes, DetectorCollection dc)
        {
            initDc = dc;
            foreach (var detector in dc)
            {
                foreach (var assay in detector.Assays)
                {
                    Add(new TargetLibraryViewModel(dyes, detector, assay));
                }
            }
        }
        /// <summary>
        /// Renumbering runs after the base notification, so CollectionChanged handlers run before
        /// Index and tubeIndex are updated.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            resetIndex();
        }
        /// <summary>
        /// Index counts from 0 within each run of rows with the same detector; tubeIndex counts
        /// from 0 within each run of the same tube name, with the remembered name cleared at each
        /// new detector. Example: rows (D1,T1),(D1,T1),(D1,T2),(D2,T2) get Index 0,1,2,0 and
        /// tubeIndex 0,1,0,0.
        /// </summary>
        void resetIndex()
        {
            Detector lastDetector = null;
            int dIndex = 0;
            int idxTube = 0;
            string lastTubeName = null;
            for (int i = 0; i < Count; i++)
            {
                var item = this[i];
                if (item.Detector != lastDetector)
                {
                    dIndex = 0;
                    lastTubeName = null;
                }

                item.Index = dIndex++;
                if (item.TubeName != lastTubeName)
                {
                    idxTube = 0;
                }
                item.tubeIndex = idxTube++;

                lastDetector = item.Detector;
                lastTubeName = item.TubeName;
            }
        }

        /// <summary>
        /// Wraps the single detector in a new collection, so Save and Refresh write into that new
        /// collection.
        /// </summary>
        public TargetLibraryViewModelList(List<Dye> dyes, Detector d)
            : this(dyes, new DetectorCollection() { d })
        {
        }


        public bool HasChanged()
        {
            return this.Any(t => t.HasChanged());
        }

        public void Refresh()
        {
            initDc.Clear();
            foreach (var tvm in this)
            {
                initDc.Add(tvm.Detector);
            }
        }

        /// <summary>
        /// Unlike Refresh, adds each detector only once, at the position of its first row.
        /// </summary>
        public void Save()
        {
            initDc.Clear();
            List<Detector> processedDetectorList = new List<Detector>();
            foreach (var tvm in this)
            {
                if (!processedDetectorList.Contains(tvm.Detector))
                {
                    initDc.Add(tvm.Detector);
                    processedDetectorList.Add(tvm.Detector);
                }
            }
        }
    }
}
