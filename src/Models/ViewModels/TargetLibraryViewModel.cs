/*
 * Binds one Detector and Assay pair, together with the available dye list, as a row of a target
 * library editor. Most setters write straight into the Detector, the Assay, or the assay's
 * RenderSetting and Properties, and then raise a change notification. Index and tubeIndex only
 * drive the Visible and TubeVisible flags, which are true when the index is 0. TubeName renames a
 * tube across the assays of the assay's detector, and Ext1 to Ext6 map to the first six
 * AssayColumnHelper column names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.Commons.Extension;
using System.Windows.Media;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class TargetLibraryViewModel : ViewModelBase
    {
        Detector detector;

        public Detector Detector
        {
            get { return detector; }
            private set { detector = value; }
        }
        Assay assay;

        public Assay Assay
        {
            get { return assay; }
        }

        /// <summary>
        /// Both indexes default to 0, so a new row is visible until a caller sets a non-zero index.
        /// </summary>
        private int idx = 0;
        private int _tubeIndex = 0;
        private bool _isReadOnly = false;

        public int Index
        {
            get
            {
                return this.idx;
            }
            set
            {
                // Raises Visible rather than Index, since Visible is derived from it.
                this.idx = value;
                OnPropertyChanged("Visible");
            }

        }

        public int tubeIndex
        {
            get
            {
                return _tubeIndex;
            }
            set
            {
                _tubeIndex = value;
                OnPropertyChanged("TubeVisible");
            }
        }

        public bool TubeVisible
        {
            get
            {
                return tubeIndex == 0;
            }
        }

        public bool Visible
        {
            get
            {
                return Index == 0;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                // No change notification is raised.
                _isReadOnly = value;
            }
        }

        List<Dye> Dyes
        {
            get;
            set;
        }
        public TargetLibraryViewModel(List<Dye> dyeList, Detector detector, Assay assay)
        {
            this.Dyes = dyeList;
            this.Detector = detector;
            // AlleleDspName is copied from the assay name once; later AssayName edits do not
            // update it.
            AlleleDspName = assay.Name;
            this.assay = assay;
        }
        public String GetTargetName()
        {
            return this.detector.Name;
        }
        public string TargetName
        {

            get
            {
                return detector.Name;
            }
            set
            {
                // Null or empty names are ignored, so the detector's name is never cleared through
                // this property.
                if (string.IsNullOrEmpty(value)) return;
                detector.Name = value;

                OnPropertyChanged("TargetName");
            }
        }

        public bool IsSameTube
        {
            get { return detector.IsSameTube; }
            set
            {
                detector.IsSameTube = value;
                OnPropertyChanged("IsSameTube");
            }
        }


        string _AlleleDspName;
        public string AlleleDspName
        {
            get { return _AlleleDspName; }
            set
            {
                _AlleleDspName = value;

                OnPropertyChanged("AlleleDspName");
            }
        }


        public string AssayName
        {
            get
            {
                return assay.Name;

            }
            set
            {
                assay.Name = value;

                OnPropertyChanged("AssayName");
            }
        }


        public string DyeName
        {

            get
            {
                return assay.Dye.Name;
            }
            set
            {
                // First throws InvalidOperationException when no dye in the list has that name, so
                // the value must come from Dyes.
                Dye d = Dyes.First(d1 => d1.Name == value);
                assay.Dye = d;
                OnPropertyChanged("DyeName");
            }
        }
        public string TubeName
        {
            get
            {
                return assay.TubeName;
            }
            set
            {
                if (string.IsNullOrEmpty(value)) return;

                // The clone keeps the old tube name fixed while the loop below rewrites names. If
                // this assay is among the detector's assays, its own name changes partway through
                // the loop, and comparing against it would stop matching the rest.
                Assay oldAssay = Assay.DeepClone();

                // A name already used by any assay of the detector, including the current name,
                // makes the setter do nothing, so two tubes are never merged here.
                foreach (var sitem in Assay.Detector.Assays)
                {
                    if (sitem.TubeName.Equals(value))
                    {
                        return;
                    }

                }

                // Every assay that shares the old tube name is renamed: renaming tube A to C moves
                // all assays in A to C.
                foreach (var sitem in Assay.Detector.Assays)
                {
                    if (oldAssay.TubeName.Equals(sitem.TubeName))
                    {
                        sitem.TubeName = value;
                    }

                }
                oldAssay.Detector = Assay.Detector.DeepClone();
                oldAssay.Dye = Assay.Dye.DeepClone();
                OnPropertyChanged("TubeName");
            }
        }

        public string Remark
        {
            get { return assay.Remark; }
            set
            {
                assay.Remark = value;
                OnPropertyChanged("Remark");
            }
        }

        public Color Color
        {
            // The colour is kept in the assay's RenderSetting; the setter writes and raises
            // without an equality check.
            get { return assay.RenderSetting.GetBackColor(); }
            set
            {
                assay.RenderSetting.SetBackColor(value);
                OnPropertyChanged("Color");
            }
        }

        public bool HasChanged()
        {
            return false;
        }
        public void Save()
        {

        }


        /// <summary>
        /// Ext1 to Ext6 store free text in the assay's Properties, keyed by
        /// AssayColumnHelper.ColumnNames at positions 0 to 5.
        /// </summary>
        public string Ext1
        {
            get
            {
                return GetExt(0);
            }
            set
            {
                SetExt(0, value);
                OnPropertyChanged("Ext1");
            }
        }
        public string Ext2
        {
            get
            {
                return GetExt(1);
            }
            set
            {
                SetExt(1, value);
                OnPropertyChanged("Ext2");
            }
        }
        public string Ext3
        {
            get
            {
                return GetExt(2);
            }
            set
            {
                SetExt(2, value);
                OnPropertyChanged("Ext3");
            }
        }
        public string Ext4
        {
            get
            {
                return GetExt(3);
            }
            set
            {
                SetExt(3, value);
                OnPropertyChanged("Ext4");
            }
        }
        public string Ext5
        {
            get
            {
                return GetExt(4);
            }
            set
            {
                SetExt(4, value);
                OnPropertyChanged("Ext5");
            }
        }
        public string Ext6
        {
            get
            {
                return GetExt(5);
            }
            set
            {
                SetExt(5, value);
                OnPropertyChanged("Ext6");
            }
        }

        private string GetExt(int index)
        {
            // Indexing throws if ColumnNames has fewer entries than the requested position.
            string key = AssayColumnHelper.ColumnNames[index];
            return assay.Properties.Get(key);
        }

        private void SetExt(int index, string value)
        {
            string key = AssayColumnHelper.ColumnNames[index];
            assay.Properties.Set(key, value);
        }


    }
}
