/*
 * Groups assay selection view models that share one detector, and holds the task type and standard
 * quantity chosen for that group. The constructor and AddAssay take the detector view model from
 * the incoming assays. They reject any assay whose detector does not compare equal through
 * AreEqual, and point each accepted assay's back reference at this group before adding it to
 * AssayList. Setting TaskType drives the rest of the state: it decides whether the quantity is
 * editable, zeroes the quantity for non-standard tasks, toggles Visibility, and raises
 * notifications for the properties that depend on it.
 */
using PellaRa.BridaRa.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class DetectorSelectViewModel : ViewModelBase
    {
        /// <summary>
        /// Public backing field of DetectorViewModel, so code can assign it directly and skip the
        /// private setter.
        /// </summary>
        public DetectorViewModel detectorViewModel;
        /// <summary>
        /// Gets detector
        /// </summary>
        public Detector Detector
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

        #region AssayList

        private ObservableCollection<AssaySelectViewModel> _assayList = new ObservableCollection<AssaySelectViewModel>();
        public ObservableCollection<AssaySelectViewModel> AssayList
        {
            get
            {
                return _assayList;
            }
        }

        private PellaRa.BridaRa.Models.Experiment _Experiment;
        public PellaRa.BridaRa.Models.Experiment Experiment
        {
            get { return _Experiment; }
            set { _Experiment = value; }
        }
        #endregion

        /// <summary>
        /// Throws ArgumentException when the two detectors differ by AreEqual. This guard keeps
        /// every entry of AssayList on the same detector.
        /// </summary>
        private void checkSameDetectorViewModel(DetectorViewModel first, DetectorViewModel second)
        {
            if (!first.Detector.AreEqual(second.Detector))
            {
                throw new ArgumentException("DetectorViewModel is not same");
            }
        }

        #region IsChecked

        /// <summary>
        /// Nullable, starting at false; null is stored and compared like any other value.
        /// </summary>
        private bool? _IsChecked = false;
        public bool? IsChecked
        {
            get { return _IsChecked; }
            set
            {
                if (_IsChecked == value) { return; }
                _IsChecked = value;
                OnPropertyChanged("IsTaskEdit");
                OnPropertyChanged("IsChecked");
            }
        }

        #endregion

        #region TaskEdit

        /// <summary>
        /// True for every task type except NoneUnknown. The TaskType setter raises this property's
        /// notification.
        /// </summary>
        public bool IsTaskEdit { get { return TaskType != AssayTaskType.NoneUnknown; } }

        #endregion

        /// <summary>
        /// First() throws InvalidOperationException on an empty list, so at least one assay is
        /// required. Every assay, the first included, is checked against the first one's detector
        /// before it is linked and added.
        /// </summary>
        public DetectorSelectViewModel(Experiment exp, List<AssaySelectViewModel> assayList)
        {
            _Experiment = exp;
            this.DetectorViewModel = assayList.First().Assay.DetectorViewModel;
            foreach (var item in assayList)
            {
                checkSameDetectorViewModel(this.DetectorViewModel, item.Assay.DetectorViewModel);

                item.DetectorSelectViewModel = this;
                AssayList.Add(item);
            }
        }

        public string DetectorName { get { return this.DetectorViewModel.Name; } }
        public bool IsSameTube { get { return this.DetectorViewModel.IsSameTube; } }

        /// <summary>
        /// Adopts the assay's detector view model if none is set yet; otherwise a mismatch throws
        /// before anything changes, so the list and the assay's back reference stay untouched.
        /// </summary>
        public void AddAssay(AssaySelectViewModel asvm)
        {
            if (this.DetectorViewModel == null)
            {
                this.DetectorViewModel = asvm.Assay.DetectorViewModel;
            }
            else
            {
                checkSameDetectorViewModel(this.DetectorViewModel, asvm.Assay.DetectorViewModel);
            }

            asvm.DetectorSelectViewModel = this;
            AssayList.Add(asvm);
        }


        /// <summary>
        /// Changed only by the TaskType setter, and true exactly when the task is Standard. No
        /// notification is raised for it.
        /// </summary>
        private bool _isQuantityEdit = false;
        public bool IsQuantityEdit
        {
            get
            {
                return _isQuantityEdit;
            }
        }

        private double _quantity = 0;
        public double Quantity
        {
            get { return _quantity; }
            set
            {
                // Only a Standard task keeps a value, normalized by ConcentrationHelper; any other
                // task type stores 0. For example, setting 5 while TaskType is NoneUnknown stores
                // 0. A quantity assigned before TaskType becomes Standard is therefore lost.
                double newValue = TaskType == AssayTaskType.Standard ? ConcentrationHelper.NormalizeConcentration(value) : 0;
                if (_quantity == newValue) { return; }
                _quantity = newValue;
                OnPropertyChanged("Quantity");
            }
        }
        private Visibility _visibility = Visibility.Collapsed;
        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {
                if (_visibility == value) { return; }
                _visibility = value;
                OnPropertyChanged("Visibility");
            }
        }

        private AssayTaskType _TaskType;

        public AssayTaskType TaskType
        {
            get { return _TaskType; }
            set
            {
                if (_TaskType == value) { return; }
                _TaskType = value;
                _isQuantityEdit = _TaskType == AssayTaskType.Standard ? true : false;
                // Runs after _TaskType has changed, so the Quantity setter sees a non-standard
                // task and stores 0, not NaN. Switching back to Standard later leaves the quantity
                // at 0.
                if (_TaskType != AssayTaskType.Standard) Quantity = double.NaN;
                Visibility = _TaskType == AssayTaskType.Standard ? Visibility.Visible : Visibility.Collapsed;
                OnPropertyChanged("IsTaskEdit");
                OnPropertyChanged("TaskName");
                OnPropertyChanged("TaskType");
            }
        }

        public string TaskName { get { return DetectorHelper.GetTaskName(TaskType); } }
    }
}
