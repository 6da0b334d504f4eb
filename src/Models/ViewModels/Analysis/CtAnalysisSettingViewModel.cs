/*
 * Edits a Ct analysis setting through a deep copy and writes it back to the original only on Save.
 * The top-level fields are read and written on the copy. Per-assay settings are wrapped in
 * DetectorCtAnalysisSettingViewModel children built from the original's AssaySettings, and each
 * child keeps its own copy. Save copies the four top-level fields into the original and then asks
 * each child to save. HasChanged compares the copy with the original and then consults the
 * children.
 */
using System.Collections.ObjectModel;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Extension;

namespace PellaRa.BridaRa.View.Models.ViewModels.Analysis
{
    public class CtAnalysisSettingViewModel : ViewModelBase
    {
        /// <summary>
        /// The object passed to the constructor. Save writes into it and HasChanged compares
        /// against it.
        /// </summary>
        private CtAnalysisSetting ctAnalysisSettingBackup;

        private CtAnalysisSetting ctAnalysisSetting;

        private Experiment experiment;
        private ObservableCollection<DetectorCtAnalysisSettingViewModel> _DetectorCtSettings = new ObservableCollection<DetectorCtAnalysisSettingViewModel>();
        public CtAnalysisSettingViewModel(Experiment exp, CtAnalysisSetting setting)
        {
            experiment = exp;
            ctAnalysisSetting = setting.DeepClone();
            ctAnalysisSettingBackup = setting;
            // Children wrap the original's assay entries, not the copy's, so a child's Save writes
            // straight into setting.AssaySettings.
            foreach (CtAssayAnalysisSetting ctAssayAnalysisSetting in setting.AssaySettings)
            {
                DetectorCtAnalysisSettingViewModel assaySetting = new DetectorCtAnalysisSettingViewModel(exp, ctAssayAnalysisSetting);
                this._DetectorCtSettings.Add(assaySetting);
            }
        }

        public void Save()
        {
            // UsedStages is assigned by reference, so the original and the copy then share one
            // array.
            ctAnalysisSettingBackup.UsedStages = this.UsedStages;
            ctAnalysisSettingBackup.UsedStep = this.UsedStep;
            ctAnalysisSettingBackup.AlgorithmName = this.AlgorithmName;
            ctAnalysisSettingBackup.IsSCurveFittingEnabled = this.IsSCurveFittingEnabled;
            foreach (DetectorCtAnalysisSettingViewModel detectorSetting in this.DetectorCtSettings)
            {
                detectorSetting.Save();
            }
        }

        /// <summary>
        /// Each setter raises its own change notification. HasChanged is computed on each call
        /// rather than notified.
        /// </summary>
        public int[] UsedStages 
        {
            get 
            {
                return this.ctAnalysisSetting.UsedStages;
            }
            set 
            {
                this.ctAnalysisSetting.UsedStages = value;
                OnPropertyChanged("UsedStages");
            }
        }

        public int UsedStep
        {
            get 
            {
                return this.ctAnalysisSetting.UsedStep;
            }

            set 
            {
                this.ctAnalysisSetting.UsedStep = value;
                OnPropertyChanged("UsedStep");
            }
        }

        public string AlgorithmName { 
            get{
                return this.ctAnalysisSetting.AlgorithmName;
            }

            set {
                this.ctAnalysisSetting.AlgorithmName = value;
                OnPropertyChanged("AlgorithmName");
            } 
        }

        public bool IsSCurveFittingEnabled
        {
            get 
            {
                return this.ctAnalysisSetting.IsSCurveFittingEnabled;
            }
            set 
            {
                this.ctAnalysisSetting.IsSCurveFittingEnabled = value;
                OnPropertyChanged("IsSCurveFittingEnabled");
            }
        }

        public ObservableCollection<DetectorCtAnalysisSettingViewModel> DetectorCtSettings
        {
            get { return _DetectorCtSettings; }
        }

        /// <summary>
        /// Any top-level field that differs (UsedStages by value) is a change. If none does, the
        /// detectors are checked one by one, and the first detector reporting a change returns
        /// true.
        /// </summary>
        public bool HasChanged()
        {
            bool changed = this.ctAnalysisSetting.AlgorithmName != this.ctAnalysisSettingBackup.AlgorithmName;
            // A null array on either side counts as empty, so null against new int[0] is no
            // change. {1,2} against {2,1} is a change, because SequenceEqual checks order.
            changed = changed || !(this.ctAnalysisSetting.UsedStages ?? new int[0]).SequenceEqual(this.ctAnalysisSettingBackup.UsedStages ?? new int[0]);
            changed = changed || this.ctAnalysisSetting.UsedStep != this.ctAnalysisSettingBackup.UsedStep;
            changed = changed || this.ctAnalysisSetting.IsSCurveFittingEnabled != this.ctAnalysisSettingBackup.IsSCurveFittingEnabled;
            if (changed)
            {
                return true;
            }
            else
            {
                foreach (DetectorCtAnalysisSettingViewModel detectorAssaySetting in this.DetectorCtSettings)
                {
                    if (detectorAssaySetting.HasChanged())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

}
