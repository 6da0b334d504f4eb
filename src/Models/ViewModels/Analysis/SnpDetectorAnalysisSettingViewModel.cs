/*
 * Edits an SNP detector analysis setting through a deep copy. Every property reads and writes the
 * copy, Save copies four fields back to the object passed in, and HasChanged compares the two.
 * GetOriginalData and GetEditingData return the original and the copy for the IRollbackAbleModel
 * interface.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels.Analysis
{
    public class SnpDetectorAnalysisSettingViewModel : ViewModelBase,IRollbackAbleModel<SnpDetectorAnalysisSetting>
    {
        public SnpDetectorAnalysisSetting SnpDetectorAnalysisSetting { get; private set; }

        /// <summary>
        /// Deep copy made at construction; edits stay here until Save.
        /// </summary>
        private SnpDetectorAnalysisSetting settingEditing;

        /// <summary>
        /// The original is kept by reference, and Save changes it in place.
        /// </summary>
        public SnpDetectorAnalysisSettingViewModel(SnpDetectorAnalysisSetting setting)
        {
            this.SnpDetectorAnalysisSetting = setting;
            settingEditing = setting.DeepClone();
        }

        public string DetectorName 
        {
            get 
            {
                return this.settingEditing.DetectorName;
            }
            set 
            {
                this.settingEditing.DetectorName = value;
                this.OnPropertyChanged("DetectorName");
            }
        }

        public bool IsKeepManualCalls 
        {
            get 
            {
                return this.settingEditing.IsKeepManualCalls;
            }
            set 
            {
                this.settingEditing.IsKeepManualCalls = value;
                this.OnPropertyChanged("IsKeepManualCalls");
            }
        }

        /// <summary>
        /// Built from the copy on each read, but no setter raises a notification for it, so a bound
        /// view sees a new DetectorName here only when it reads again.
        /// </summary>
        public string DisplayName 
        {
            get 
            {
                return string.Format("{0} - {1}", settingEditing.DetectorName, settingEditing.tubeName);
            }
        }

        public SnpAnalysisDataKind DataKind 
        {
            get 
            {
                return settingEditing.DataKind;
            }
            set 
            {
                settingEditing.DataKind = value;
                OnPropertyChanged("DataKind");
            }
        }

        public int CycleIndex 
        {
            get 
            {
                return this.settingEditing.CycleIndex;
            }
            // Unlike the other setters, this one raises no change notification.
            set 
            {
                this.settingEditing.CycleIndex = value;
            }
        }

        /// <summary>
        /// Compares the whole copy, so edits to DetectorName or CycleIndex also count as changes.
        /// </summary>
        public bool HasChanged() 
        {
            return !this.settingEditing.AreEqual(SnpDetectorAnalysisSetting);
        }

        /// <summary>
        /// Copies the edited fields to the original.
        /// </summary>
        public void Save() 
        {
            this.SnpDetectorAnalysisSetting.DetectorName = this.settingEditing.DetectorName;
            this.SnpDetectorAnalysisSetting.CycleIndex = this.settingEditing.CycleIndex;
            this.SnpDetectorAnalysisSetting.IsKeepManualCalls = this.settingEditing.IsKeepManualCalls;
            this.SnpDetectorAnalysisSetting.DataKind = this.settingEditing.DataKind;
        }

        public SnpDetectorAnalysisSetting GetOriginalData() {
            return this.SnpDetectorAnalysisSetting;    
        }

        /// <summary>
        /// Returns the live copy itself, so changes made through it act like edits through the
        /// properties.
        /// </summary>
        public SnpDetectorAnalysisSetting GetEditingData() {
            return this.settingEditing;
        }
    }
}
