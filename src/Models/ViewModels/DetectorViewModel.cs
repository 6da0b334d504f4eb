/*
 * Three view models over a detector model. DetectorViewModel wraps a Detector, builds an
 * AssayViewModel for each of its assays, and mirrors later adds, removes and resets of its Assays
 * collection into the detector's own list. DetectorDisplayViewModels presents one assay of a
 * detector as a row. Edits to target, assay, tube, dye and remark are written to the shared model
 * and reported through optional callbacks, and optional validation delegates can veto a change
 * first. DetectorViewModelWrap adds a check box state and relays any change of its display view
 * model as Name, DyeName and Colors notifications.
 */
using PellaRa.BridaRa.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;
using PellaRa.BridaRa.Services;
using System.Windows.Media;
using PellaRa.BridaRa.View.Commons.Extension;
using System.Windows;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class DetectorViewModel : ViewModelBase
    {
        private PellaRa.BridaRa.Models.Detector detector;

        public bool Vaild { get; set; }

        public PellaRa.BridaRa.Models.Detector Detector
        {
            get { return detector; }
            private set { detector = value; }
        }

        private ObservableCollection<AssayViewModel> assays = new ObservableCollection<AssayViewModel>();

        /// <summary>
        /// Assays is filled before the handler is attached, so the initial wrappers do not re-add
        /// their assays to the detector. From then on the handler keeps both lists in step.
        /// </summary>
        public DetectorViewModel(PellaRa.BridaRa.Models.Detector d)
        {
            Detector = d;
            foreach (var item in d.Assays)
            {
                var avm = new AssayViewModel(item);
                Assays.Add(avm);
            }
            Assays.CollectionChanged += Assays_CollectionChanged;
        }

        /// <summary>
        /// Only Add, Remove and Reset are mirrored; any other action, such as Replace or Move,
        /// leaves Detector.Assays as it is.
        /// </summary>
        private void Assays_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (AssayViewModel avm in e.NewItems)
                {
                    Detector.Assays.Add(avm.Assay);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (AssayViewModel avm in e.OldItems)
                {
                    Detector.Assays.Remove(avm.Assay);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Clearing the observable collection raises Reset without OldItems, so the
                // detector's list is emptied as a whole.
                Detector.Assays.Clear();
            }
        }

        public ObservableCollection<AssayViewModel> Assays
        {
            get { return assays; }
        }

        /// <summary>
        /// Writes through to the detector model and raises the notification even when the value is
        /// unchanged.
        /// </summary>
        public string Name
        {
            get { return detector.Name; }
            set
            {
                detector.Name = value;
                OnPropertyChanged("Name");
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

        /// <summary>
        /// Reads and writes the detector's IsEndogenousControl, but notifies under the name
        /// IsEndogenousControl2.
        /// </summary>
        public bool IsEndogenousControl2
        {
            get { return detector.IsEndogenousControl; }
            set
            {
                detector.IsEndogenousControl = value;
                OnPropertyChanged("IsEndogenousControl2");
            }
        }
    }

    /// <summary>
    /// Check-box wrapper around one display row. Its names and color are read live from that row.
    /// </summary>
    public class DetectorViewModelWrap : ViewModelBase
    {
        private DetectorDisplayViewModels _DetectorViewModel;

        public DetectorDisplayViewModels DetectorViewModel
        {
            get { return _DetectorViewModel; }
            private set { _DetectorViewModel = value; }
        }
        #region IsChecked

        /// <summary>
        /// Starts checked.
        /// </summary>
        private bool _IsChecked = true;
        #endregion
        public DetectorViewModelWrap(DetectorDisplayViewModels DetectorViewModel)
        {
            this.DetectorViewModel = DetectorViewModel;
            DetectorViewModel.PropertyChanged += DetectorViewModel_PropertyChanged;
        }

        /// <summary>
        /// Any property change of the row, whatever its name, re-raises these three. AssayName is
        /// not relayed.
        /// </summary>
        private void DetectorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("DyeName");
            OnPropertyChanged("Colors");
        }

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; OnPropertyChanged("IsChecked"); }
        }

        public string Name { get { return this.DetectorViewModel.Detector.Name; } }
        public string DyeName { get { return this.DetectorViewModel.DyeName; } }
        public string AssayName { get { return this.DetectorViewModel.AssayName; } }

        public Color Colors { get { return this.DetectorViewModel.Color; } }
    }
    /// <summary>
    /// One row for a single assay of a detector. Several rows can share one DetectorViewModel, so a
    /// target rename made through one row changes the name every row of that detector reads.
    /// </summary>
    public class DetectorDisplayViewModels : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Each validator receives this row and the proposed value. Returning false cancels the set
        /// with no change and no notification. The target check runs only on the row whose Index is
        /// 0.
        /// </summary>
        public Func<DetectorDisplayViewModels, string, bool> CheckCanSetTargetName;
        public Func<DetectorDisplayViewModels, string, bool> CheckCanSetAssayName;
        public Func<DetectorDisplayViewModels, string, bool> CheckCanSetTubeName;

        /// <summary>
        /// UpdateDetectorName receives the old and new target names after the rename.
        /// UpdateAssayInfo receives a snapshot of the assay taken before the edit, with its
        /// detector and dye cloned separately, and then the live assay after the edit.
        /// </summary>
        public Action<string, string> UpdateDetectorName;
        public Action<Assay, Assay> UpdateAssayInfo;

        private DetectorViewModel detectorViewModel;
        public PellaRa.BridaRa.Models.Detector Detector
        {
            get
            {
                return this.DetectorViewModel.Detector;
            }
        }

        public DetectorViewModel DetectorViewModel
        {
            get
            {
                return detectorViewModel;
            }
            private set
            {
                detectorViewModel = value;
            }
        }

        /// <summary>
        /// Index 0 marks the first row of a detector group, and IndexTube 0 the first row of a
        /// tube. Visible, VisibleTube and the Display names test these positions.
        /// </summary>
        private int idx;
        private int _indexTube;
        public int Index
        {
            get { return idx; }
            set
            {
                idx = value;
                OnPropertyChanged("Visible");
            }
        }

        public int IndexTube
        {
            get { return _indexTube; }
            set
            {
                _indexTube = value;
                OnPropertyChanged("VisibleTube");
                OnPropertyChanged("TubeName");
                OnPropertyChanged("DisplayTubeName");
            }
        }

        private Assay assay;
        public Assay Assay
        {
            get
            {
                return assay;
            }
        }

        public List<Dye> DyeList { get; set; }

        /// <summary>
        /// AlleleDspName is copied from the assay name here, and later AssayName edits do not
        /// update it. The handler subscription means an IsSameTube change made through another row
        /// sharing the detector is re-raised on this row.
        /// </summary>
        public DetectorDisplayViewModels(List<Dye> dyes, DetectorViewModel detectorViewModel, Assay assay)
        {
            DyeList = dyes;
            this.DetectorViewModel = detectorViewModel;
            AlleleDspName = assay.Name;
            detectorViewModel.PropertyChanged += DetectorViewModel_PropertyChanged;
            this.assay = assay;
        }
        #region EndogenousControl By Analysis Setting

        /// <summary>
        /// Endogenous-control flag used in place of the detector model's value while
        /// IsEndogenousControlByAnalysisSetting is true.
        /// </summary>
        private bool _isEndogenousControl;

        #endregion
        private void DetectorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSameTube")
            {
                OnPropertyChanged("IsSameTube");
            }
        }

        public bool Visible
        {
            get
            {
                return Index == 0;
            }
        }
        public bool VisibleTube
        {
            get
            {
                return IndexTube == 0;
            }
        }

        #region Read Only

        private bool _isReadOnly;
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
            }
        }
        #endregion
        /// <summary>
        /// Joins the target and the assay display name; for example, target "T1" and display name
        /// "A1" give "T1 - A1".
        /// </summary>
        public string Name
        {
            get
            {
                return string.Format("{0} - {1}", TargetName, AssayDisplayName);
            }
        }

        /// <summary>
        /// Raises TargetName and Name without changing anything. The TargetName setter notifies
        /// only the row being edited, so other rows that share the detector need this call to show
        /// the new name.
        /// </summary>
        public void FireTargetNameChangedEvent()
        {
            OnPropertyChanged("TargetName");
            OnPropertyChanged("Name");
        }

        /// <summary>
        /// The setter skips unchanged values, asks the validator on the Index 0 row only, writes to
        /// the shared detector view model, and then reports the old and new names.
        /// </summary>
        public string TargetName
        {
            get
            {
                return this.DetectorViewModel.Name;
            }
            set
            {
                if (this.DetectorViewModel.Name == value)
                {
                    return;
                }

                if (CheckCanSetTargetName != null && Index == 0)
                {
                    if (!CheckCanSetTargetName(this, value)) return;
                }

                string oldTargetName = this.DetectorViewModel.Name;
                this.DetectorViewModel.Name = value;

                if (UpdateDetectorName != null)
                {
                    UpdateDetectorName(oldTargetName, this.DetectorViewModel.Name);
                }

                OnPropertyChanged("TargetName");
                OnPropertyChanged("Name");
            }
        }

        public bool IsSameTube
        {
            get
            {
                return this.DetectorViewModel.IsSameTube;
            }
            set
            {
                this.DetectorViewModel.IsSameTube = value;
                OnPropertyChanged("IsSameTube");
            }
        }
        /// <summary>
        /// Reads or writes the local flag when IsEndogenousControlByAnalysisSetting is set, and the
        /// detector model otherwise. That flag must be set before this value for the write to stay
        /// local.
        /// </summary>
        public bool IsEndogenousControl
        {
            get { return IsEndogenousControlByAnalysisSetting ? _isEndogenousControl : Detector.IsEndogenousControl; }
            set
            {
                if (IsEndogenousControlByAnalysisSetting)
                    _isEndogenousControl = value;
                else
                    Detector.IsEndogenousControl = value;
                OnPropertyChanged("IsEndogenousControl");
                OnPropertyChanged("IsEndogenousControlDisplay");
            }
        }

        public bool IsEndogenousControlByAnalysisSetting { get; set; }
        /// <summary>
        /// Localized "Yes" when the row is a control, an empty string otherwise.
        /// </summary>
        public string IsEndogenousControlDisplay => IsEndogenousControl ? I18nHelper.GetMessage("Yes") : "";

        public string AssayName
        {
            get
            {
                if (Assay == null) { return ""; }
                return Assay.Name;
            }
            // Skips unchanged names and lets the validator veto. The snapshot is cloned before the
            // name is set, so the callback can compare the old assay with the new one.
            set
            {
                if (Assay.Name == value)
                {
                    return;
                }

                if (CheckCanSetAssayName != null)
                {
                    if (!CheckCanSetAssayName(this, value)) return;
                }

                var oldInfo = Assay.DeepClone();
                oldInfo.Detector = Assay.Detector.DeepClone();
                oldInfo.Dye = Assay.Dye.DeepClone();

                Assay.Name = value;

                if (UpdateAssayInfo != null)
                {
                    UpdateAssayInfo(oldInfo, Assay);
                }

                OnPropertyChanged("AssayName");
                OnPropertyChanged("Name");
                OnPropertyChanged("AssayDisplayName");
            }
        }

        /// <summary>
        /// A null, empty or whitespace-only assay name falls back to the dye name; otherwise
        /// GetAssayName supplies the text.
        /// </summary>
        public string AssayDisplayName
        {
            get
            {
                if (Assay == null) { return ""; }
                if (string.IsNullOrWhiteSpace(Assay.Name))
                {
                    return Assay.DyeName;
                }
                return Assay.GetAssayName();
            }
        }

        public string Remark
        {
            get
            {
                return assay.Remark;
            }
            // Has no equality check and no validator, so every assignment snapshots the assay and
            // calls UpdateAssayInfo, even when the remark is unchanged.
            set
            {
                var oldInfo = Assay.DeepClone();
                oldInfo.Detector = Assay.Detector.DeepClone();
                oldInfo.Dye = Assay.Dye.DeepClone();

                assay.Remark = value;

                if (UpdateAssayInfo != null)
                {
                    UpdateAssayInfo(oldInfo, Assay);
                }

                OnPropertyChanged("Remark");
            }
        }

        public string DyeName
        {
            get
            {
                if (assay == null) { return ""; }
                return assay.DyeName;
            }
            // Null input is ignored. First throws InvalidOperationException when no dye in DyeList
            // has the name. The lookup runs before the snapshot, so a failed lookup leaves the
            // assay unchanged.
            set
            {
                if (value == null)
                {
                    return;
                }

                var dye = DyeList.First(d => d.Name == value);

                var oldInfo = Assay.DeepClone();
                oldInfo.Detector = Assay.Detector.DeepClone();
                oldInfo.Dye = Assay.Dye.DeepClone();

                assay.Dye = dye;

                if (UpdateAssayInfo != null)
                {
                    UpdateAssayInfo(oldInfo, Assay);
                }

                OnPropertyChanged("DyeName");
                OnPropertyChanged("Name");
                OnPropertyChanged("AssayDisplayName");
            }
        }

        /// <summary>
        /// Stored as the background color of the assay's render setting.
        /// </summary>
        public Color Color
        {
            get
            {
                return assay.RenderSetting.GetBackColor();
            }
            set
            {
                assay.RenderSetting.SetBackColor(value);
                OnPropertyChanged("Color");
            }
        }

        /// <summary>
        /// Only the row with IndexTube 0 shows the tube name; the other rows of the tube show an
        /// empty string.
        /// </summary>
        public string DisplayTubeName
        {
            get
            {
                if (IndexTube == 0)
                {
                    return TubeName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Only the row with Index 0 shows the target name.
        /// </summary>
        public string DisplayTargetName
        {
            get
            {
                if (Index == 0)
                {
                    return TargetName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string TubeName
        {
            get
            {
                if (assay == null) { return ""; }
                return assay.TubeName;
            }
            // Renames the tube on every assay of the same detector whose tube name equals the old
            // one, this assay included. For example, tubes "T1", "T1", "T2" renamed to "T3" from a
            // T1 row become "T3", "T3", "T2". The loop walks the detector model's list, not the
            // view model's list.
            set
            {
                var oldInfo = Assay.DeepClone();
                if (Assay.TubeName == value)
                {
                    return;
                }

                if (CheckCanSetTubeName != null)
                {
                    if (!CheckCanSetTubeName(this, value)) return;
                }

                oldInfo.Detector = Assay.Detector.DeepClone();
                oldInfo.Dye = Assay.Dye.DeepClone();

                var all = Assay.Detector.Assays;
                foreach (var detectorAssay in all)
                {
                    if (oldInfo.TubeName.Equals(detectorAssay.TubeName))
                    {
                        detectorAssay.TubeName = value;
                    }
                }

                if (UpdateAssayInfo != null)
                {
                    UpdateAssayInfo(oldInfo, Assay);
                }

                OnPropertyChanged("TubeName");
            }
        }

        /// <summary>
        /// Joins AssayName, not the target name, with the dye name; for example, assay "A1" and dye
        /// "D1" give "A1-D1".
        /// </summary>
        public string TargetDyeName
        {
            get
            {
                return AssayName + "-" + assay.DyeName;
            }
        }

        private string _AlleleDspName;

        public string AlleleDspName
        {
            get
            {
                return _AlleleDspName;
            }
            set
            {
                _AlleleDspName = value;
            }
        }

        /// <summary>
        /// Extra message reported for TargetName whenever it is not empty.
        /// </summary>
        public string VaildString { get; set; }

        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// IDataErrorInfo check, in which only the TargetName column is validated. An empty target
        /// name takes priority over VaildString, and null means the value is valid. Error always
        /// returns null, so there is no object-level error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "TargetName")
                {
                    if (string.IsNullOrEmpty(TargetName))
                    {
                        return I18nHelper.GetMessage("SetupView.TargetNameCannotBeNull");
                    }
                    if (!string.IsNullOrEmpty(VaildString))
                    {
                        return VaildString;
                    }
                }
                return null;
            }
        }

        #region Ext
        /// <summary>
        /// Ext1 to Ext6 map positions 0 to 5 of AssayColumnHelper.ColumnNames to entries of the
        /// assay's Properties, keyed by column name.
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

        /// <summary>
        /// The index must lie within ColumnNames, or the array access throws.
        /// </summary>
        private string GetExt(int index)
        {
            var columnName = AssayColumnHelper.ColumnNames[index];
            return assay.Properties.Get(columnName);
        }
        private void SetExt(int index, string value)
        {
            var columnName = AssayColumnHelper.ColumnNames[index];
            assay.Properties.Set(columnName, value);
        }
        #endregion
    }
}
