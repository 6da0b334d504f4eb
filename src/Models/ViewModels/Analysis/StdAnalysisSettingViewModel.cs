/*
 * Edits how the standard-curve setting uses imported curves, through a deep copy. The constructor
 * builds one row per used-assay record of the copy, each matched to an experiment assay, and one
 * combo-box entry per imported assay; rows edit the copy's records directly. Save writes the flag
 * to the original and replaces its used-assay list. HasChanged compares the copy with the original
 * as a whole.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PellaRa.BridaRa.Models;


namespace PellaRa.BridaRa.View.Models.ViewModels.Analysis
{
    public class StdAnalysisSettingViewModel : ViewModelBase
    {
        private StandardCurveSetting stdAnalysisSettingBackup;

        private StandardCurveSetting stdAnalysisSetting;

        private Experiment experiment;

        private ObservableCollection<ImportedStdCurveUsedAssayViewModel> _ImportedStdCurveUsedItemList = new ObservableCollection<ImportedStdCurveUsedAssayViewModel>();

        /// <summary>
        /// A public field filled once in the constructor. It is not observable, so later additions
        /// do not reach a bound combo box.
        /// </summary>
        public List<ImportedStdCurveAssayViewModel> ComboxItemSourceList = new List<ImportedStdCurveAssayViewModel>();
        public StdAnalysisSettingViewModel(Experiment exp, StandardCurveSetting setting)
        {

            experiment = exp;
            stdAnalysisSetting = setting.DeepClone();
            stdAnalysisSettingBackup = setting;

            var assays = experiment.Detector_Collection.SelectMany(d => d.Assays).ToList();

            foreach (var item in stdAnalysisSetting.ImportedSetting.UsedAssays)
            {
                // Matched on detector name, channel index and assay name; with no match, the row's
                // Assay is null.
                var assay = assays.FirstOrDefault(a => a.Detector.Name == item.DetectorName && a.ChannelIndex == item.ChannelIndex && a.Name == item.AssayName);
                // item belongs to the copy, so edits made through the row change the copy and show
                // up in HasChanged.
                var model = new ImportedStdCurveUsedAssayViewModel(item, assay);
                ImportedStdCurveUsedItemList.Add(model);
            }

            foreach (ImportedStdCurveAssay importedAssay in stdAnalysisSetting.ImportedSetting.ImportedAssays)
            {
                ComboxItemSourceList.Add(new ImportedStdCurveAssayViewModel(importedAssay));
            }
        }

        public void Save()
        {
            stdAnalysisSettingBackup.IsUsedImportedSetting = this.IsUsedImportedSetting;

            // The original's list is emptied on every Save, so turning IsUsedImportedSetting off
            // leaves it empty rather than keeping the old entries.
            stdAnalysisSettingBackup.ImportedSetting.UsedAssays.Clear();

            if (IsUsedImportedSetting)
            {
                foreach (var item in ImportedStdCurveUsedItemList)
                {
                    // Copies of the rows' records are added, so later row edits reach the original
                    // only on the next Save.
                    stdAnalysisSettingBackup.ImportedSetting.UsedAssays.Add(item.ImportedUsedAssay.DeepClone());
                }
            }
        }

        public bool IsUsedImportedSetting
        {
            get
            {
                return this.stdAnalysisSetting.IsUsedImportedSetting;
            }
            set
            {
                this.stdAnalysisSetting.IsUsedImportedSetting = value;
                OnPropertyChanged("IsUsedImportedSetting");
            }
        }
        public ObservableCollection<ImportedStdCurveUsedAssayViewModel> ImportedStdCurveUsedItemList
        {
            get { return _ImportedStdCurveUsedItemList; }
        }
        public bool HasChanged()
        {
            return !this.stdAnalysisSetting.AreEqual(this.stdAnalysisSettingBackup);
        }
    }
}
