/*
 * Snapshots an experiment's analysis-relevant state and later tells whether that state has changed
 * since. AcceptChange runs once from the constructor and again whenever the current state should
 * become the new baseline. It deep-clones the plate, Ct setting, detectors and wells, and records
 * the passive reference dye name and reference sample id. IsSettingChanged compares the live
 * experiment against these copies through a chain of checks, and FireSettingChanged raises
 * OnSettingChanged with the previous and current result. PlateVersion counts the baselines at
 * which the plate's analysis parameters had changed, so callers can tell whether a version they
 * stored is still current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.Models.Events;

namespace PellaRa.BridaRa.View.Models.Models
{
    public class AnalysisSettingInfoModel
    {
        private ExperimentViewModel _ExperimentViewModel;
        public ExperimentViewModel ExperimentViewModel
        {
            get { return _ExperimentViewModel; }
        }

        private Experiment experiment
        {
            get
            {
                return ExperimentViewModel.Experiment;
            }
        }

        /// <summary>
        /// The baseline copies below are replaced only by AcceptChange, and every check in this
        /// class compares the live experiment against them.
        /// </summary>
        Plate plateBackup = null;

        CtAnalysisSetting ctAnalysisSettingBackUp = null;

        string _oldPassiveReferenceDyeName = null;

        DetectorCollection _oldDetectors = null;

        WellCollection _oldWell = null;

        string _oldReferenceSampleId = null;

        /// <summary>
        /// Starts at 0 and rises by one in AcceptChange only when the plate analysis parameters
        /// differ from the previous snapshot. The constructor's first call never increments it,
        /// because no snapshot exists yet.
        /// </summary>
        public int PlateVersion { get; private set; }

        public event EventHandler<ChangedEventArgs<bool>> OnSettingChanged;
        /// <summary>
        /// Holds the result of the previous FireSettingChanged call, false before the first one,
        /// and is sent as the old value of the event.
        /// </summary>
        bool lastChanged = false;
        public AnalysisSettingInfoModel(ExperimentViewModel exp)
        {
            _ExperimentViewModel = exp;
            AcceptChange();
        }


        public void AcceptChange()
        {
            // The version check must run before plateBackup is replaced, because it compares the
            // live plate with the old snapshot.
            if (plateBackup != null && IsPlateSettingChanged()) PlateVersion++;
            plateBackup = experiment.Plate.DeepClone();
            // With no analysis setting, an empty CtAnalysisSetting is kept, and
            // IsAnalysisSettingChange reports a change until a setting exists.
            if (experiment.Analysis.Setting != null)
                ctAnalysisSettingBackUp = experiment.Analysis.Setting.CtSetting.DeepClone();
            else
                ctAnalysisSettingBackUp = new CtAnalysisSetting();
            _oldPassiveReferenceDyeName = experiment.Calibration.PassiveReferenceDyeName;
            _oldReferenceSampleId = experiment.GetReferenceSampleId();
            _oldDetectors = null;
            _oldDetectors = experiment.Detector_Collection.DeepClone();
            _oldWell = null;
            _oldWell = experiment.Plate.Wells.DeepClone();
            // Clearing plateBackupTwo makes IsPlateSettingChanged ignore it until something sets
            // it again.
            experiment.plateBackupTwo = null;
        }
        /// <summary>
        /// 检测分析相关参数是否有修改
        /// </summary>
        public bool IsSettingChanged()
        {
            // Order matters: a crosstalk measurement reports no change even when a reanalysis is
            // flagged, and each later check runs only while the earlier ones find nothing.
            if (experiment.IsCrosstalkMeasurement())
            {
                return false;
            }

            if (experiment.Analysis.IsNeedAnalyzeAgain)
            {
                return true;
            }

            if (_oldReferenceSampleId != experiment.GetReferenceSampleId()) return true;

            if (IsDetectorsChanged()) return true;

            if (!experiment.Plate.Wells.AreEqual(_oldWell)) return true;

            if (IsPassiveChanged() || IsAnalysisSettingChange()) return true;

            if (IsPlateSettingChanged())
            {
                return true;
            }

            return false;
        }

        public bool IsAnalysisSettingChange()
        {
            if (experiment.Analysis.Setting == null) return true;
            return !ctAnalysisSettingBackUp.AreEqual(experiment.Analysis.Setting.CtSetting);
        }

        /// <summary>
        /// check analysis param changed
        /// </summary>
        /// <param name="plateVersion">plate的版本，必须与AcceptChange时的版本相同; -1 = 不检查版本。</param>
        public bool IsPlateSettingChanged(int plateVersion = -1)
        {
            // Example: a caller that stored PlateVersion 2 passes it after AcceptChange has
            // advanced the version to 3, and gets true without any plate comparison.
            if (plateVersion >= 0 && plateVersion != PlateVersion) return true;
            if (experiment.plateBackupTwo != null)
            {
                // When the experiment carries a second plate copy that equals this snapshot, a
                // change is reported.
                if (experiment.plateBackupTwo.AreEqual(plateBackup)) 
                {
                    return true;
                }
            }
            return AnalysisHelper.IsAnalysisParamChanged(plateBackup, experiment.Plate);
        }

        public bool IsPassiveChanged()
        {
            return _oldPassiveReferenceDyeName != experiment.Calibration.PassiveReferenceDyeName;
        }

        public void FireSettingChanged()
        {
            bool changed = IsSettingChanged();
            // The new result is stored even when there are no subscribers, so the next event's old
            // value stays correct.
            if (OnSettingChanged != null)
            {
                this.OnSettingChanged(this, new ChangedEventArgs<bool>(lastChanged, changed));
            }
            lastChanged = changed;
        }

        private bool IsDetectorsChanged()
        {
            // Any exception in the comparison is swallowed and the method falls through to false,
            // so a failure reads as no change.
            try
            {
                // Detectors are matched by Name. A different count, or any current name missing
                // from the old names, counts as a change.
                if (experiment.Detector_Collection.Count != _oldDetectors.Count) return true;//检测器个数不同
                List<string> detectorNames = new List<string>();

                foreach (PellaRa.BridaRa.Models.Detector det in _oldDetectors)
                {
                    detectorNames.Add(det.Name);
                }

                foreach (PellaRa.BridaRa.Models.Detector det in experiment.Detector_Collection)
                {
                    if (!detectorNames.Contains(det.Name)) return true;//检测器名称不同
                }

                foreach (PellaRa.BridaRa.Models.Detector det in experiment.Detector_Collection)
                {
                    // detPre begins as a blank Detector whose null Name skips the comparison. Once
                    // an old detector with the same name is seen, each later old entry in the loop
                    // compares against it too.
                    PellaRa.BridaRa.Models.Detector detPre = new PellaRa.BridaRa.Models.Detector();
                    List<string> assayNames = new List<string>();
                    foreach (PellaRa.BridaRa.Models.Detector detOld in _oldDetectors)
                    {
                        //找到old的同一个检测器
                        if (det.Name == detOld.Name)
                        {
                            detPre = detOld;
                        }

                        if (detPre.Name != null)
                        {
                            if (det.Assays.Count != detPre.Assays.Count) return true;//检测项个数不同

                            foreach (Assay assay in detPre.Assays)
                            {
                                assayNames.Add(assay.DyeName);
                            }

                            foreach (Assay assayNow in det.Assays)
                            {
                                PellaRa.BridaRa.Models.StringProperties propNow = new PellaRa.BridaRa.Models.StringProperties();
                                if (!assayNames.Contains(assayNow.DyeName)) return true;//检测项名称不同

                                Assay assayOld = new Assay();
                                foreach (KeyValuePair<string, string> prop in assayNow.Properties)//忽略不需对比的属性
                                {
                                    // These four keys are left out on both sides, so changing only
                                    // the reference concentration, reference Ct, print reference
                                    // value or judgement is not a detector change.
                                    if (prop.Key != "ReferenceConcentration" && prop.Key != "ReferenceCt" && prop.Key != "PrintReferenceValue" && prop.Key != "Judgement")
                                        propNow.Add(prop.Key, prop.Value);
                                }

                                foreach (Assay assay in detPre.Assays)
                                {
                                    PellaRa.BridaRa.Models.StringProperties propOld = new PellaRa.BridaRa.Models.StringProperties();
                                    //找到old的同一个检测项
                                    if (assay.DyeName == assayNow.DyeName)
                                    {
                                        assayOld = assay;
                                    }

                                    //判断属性
                                    if (assayOld.DyeName != null)
                                    {
                                        foreach (KeyValuePair<string, string> prop in assayOld.Properties)//忽略不需对比的属性
                                            if (prop.Key != "ReferenceConcentration" && prop.Key != "ReferenceCt" && prop.Key != "PrintReferenceValue" && prop.Key != "Judgement")
                                                propOld.Add(prop.Key, prop.Value);

                                        // Assays are paired by DyeName, and their remaining
                                        // properties must match as a whole.
                                        if (!propNow.AreEqual(propOld)) return true;//检测项属性不同
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //发现异常后 不影响实验正常使用
            }

            return false;
        }

    }
}
