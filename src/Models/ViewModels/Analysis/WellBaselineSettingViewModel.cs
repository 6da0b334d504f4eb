/*
 * Edits one well's baseline setting through a deep copy, optionally following its assay's setting.
 * The constructor subscribes to the given DetectorCtAnalysisSettingViewModel, and while
 * UseDetectorSetting is true, that view model's baseline changes are mirrored into this copy. Save
 * writes four fields back to the object passed in, and HasChanged compares that object with the
 * copy. DisplayName and WellName are held only here and are neither saved nor compared.
 */
using System.ComponentModel;
using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels.Analysis
{
    public class WellBaselineSettingViewModel : ViewModelBase
    {
        private WellBaselineSetting _WellBaselineSettingBackup;

        private WellBaselineSetting _WellBaselineSetting;

        /// <summary>
        /// Replacing this swaps the edited copy, so later edits, Save and HasChanged use the new
        /// object; no notification is raised.
        /// </summary>
        public WellBaselineSetting WellBaselineSetting
        {
            get { return _WellBaselineSetting; }
            set { _WellBaselineSetting = value; }
        }

        /// <summary>
        /// The assay view model whose baseline edits this well follows.
        /// </summary>
        public readonly DetectorCtAnalysisSettingViewModel AssaySettingViewModel;

        public WellBaselineSettingViewModel(WellBaselineSetting wbs, DetectorCtAnalysisSettingViewModel assaySettingViewModel) {
            this._WellBaselineSettingBackup = wbs;
            this._WellBaselineSetting = wbs.DeepClone();

            AssaySettingViewModel = assaySettingViewModel;
            assaySettingViewModel.PropertyChanged += assaySettingViewModel_PropertyChanged;
        }

        void assaySettingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only later changes on the assay are mirrored; switching UseDetectorSetting on does
            // not copy the assay's current values.
            if (!this.UseDetectorSetting) return;

            if (e.PropertyName == "AutomaticBaseline")
            {
                this.AutomaticBaseline = AssaySettingViewModel.AutomaticBaseline;
                // Going to manual also copies the assay's start and end, so assay cycles 3 to 15
                // become the well's. Going automatic copies only the flag and leaves the well's
                // numbers as they were.
                if (!this.AutomaticBaseline)
                {
                    this.BaselineStart = AssaySettingViewModel.BaselineStart;
                    this.BaselineEnd = AssaySettingViewModel.BaselineEnd;
                }
            }
            else if (e.PropertyName == "BaselineStart")
            {
                this.BaselineStart = AssaySettingViewModel.BaselineStart;
            }
            else if (e.PropertyName == "BaselineEnd")
            {
                this.BaselineEnd = AssaySettingViewModel.BaselineEnd;
            }
        }

        /// <summary>
        /// WellIndex is not copied back to the original.
        /// </summary>
        public void Save()
        {
            _WellBaselineSettingBackup.UseDetectorSetting = this.UseDetectorSetting;

            _WellBaselineSettingBackup.AutomaticBaseline = this.AutomaticBaseline;
            _WellBaselineSettingBackup.BaselineEnd = this.BaselineEnd;
            _WellBaselineSettingBackup.BaselineStart = this.BaselineStart;
        }

        public int WellIndex
        {
            get
            {
                return this.WellBaselineSetting.WellIndex;
            }
            set
            {
                this.WellBaselineSetting.WellIndex = value;
                OnPropertyChanged("WellIndex");
            }
        }
        string _DisplayName;
        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                _DisplayName = value;
                OnPropertyChanged("DisplayName");
            }
        }
        string _WellName;
        public string WellName
        {
            get
            {
                return _WellName;
            }
            set
            {
                _WellName = value;
                OnPropertyChanged("WellName");
            }
        }
        public bool UseDetectorSetting
        {
            get
            {
                return this.WellBaselineSetting.UseDetectorSetting;
            }
            set
            {
                this.WellBaselineSetting.UseDetectorSetting = value;
                OnPropertyChanged("UseDetectorSetting");
            }
        }

        public bool AutomaticBaseline
        {
            get
            {
                return this.WellBaselineSetting.AutomaticBaseline;
            }
            set
            {
                this.WellBaselineSetting.AutomaticBaseline = value;
                OnPropertyChanged("AutomaticBaseline");
            }
        }

        public int BaselineStart
        {
            get
            {
                return this.WellBaselineSetting.BaselineStart;
            }

            set
            {
                this.WellBaselineSetting.BaselineStart = value;
                OnPropertyChanged("BaselineStart");
            }
        }

        public int BaselineEnd
        {
            get
            {
                return this.WellBaselineSetting.BaselineEnd;
            }

            set
            {
                this.WellBaselineSetting.BaselineEnd = value;
                OnPropertyChanged("BaselineEnd");
            }
        }

        public bool HasChanged()
        {
            return !this._WellBaselineSettingBackup.AreEqual(this.WellBaselineSetting);
        }
    }
}
