/*
 * Flattens an experiment's detectors into one observable list, with one display row per detector
 * assay; all rows of a detector share a single DetectorViewModel. When the experiment is analysed,
 * has quantification results and has an analysis setting, the endogenous-control flags come from
 * the RQ setting's detector names instead of the detector model.
 * SynchronousEndogenousControlWithRqAnalysisSetting reapplies that name list to every row.
 */
using PellaRa.BridaRa.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class DetectorViewModels : ObservableCollection<DetectorDisplayViewModels>
    {
        private Experiment _experiment;
        public Experiment Experiment
        {
            get
            {
                return _experiment;
            }
        }

        public DetectorViewModels(Experiment e) {
            _experiment = e;
            Init();
        }
        /// <summary>
        /// Leaves Experiment null and the list empty.
        /// </summary>
        public DetectorViewModels() { }

        private void Init()
        {
            var dyeList = _experiment.Dye_Collection.ToList();

            foreach (Detector detector in _experiment.Detector_Collection)
            {
                // Null detectors in the collection are skipped.
                if (null != detector)
                {
                    var detectorViewModel = new DetectorViewModel(detector);
                    foreach (var item in detector.Assays)
                    {
                        var displayViewModel = new DetectorDisplayViewModels(dyeList, detectorViewModel, item);

                        if (_experiment.RunState == RunStatus.Analysed
                            && _experiment.HasQuanResult()
                            && _experiment.Analysis.Setting != null)
                        {
                            // The flag is set before the value, so the value lands in the row's
                            // local flag and the detector model is left unchanged.
                            displayViewModel.IsEndogenousControlByAnalysisSetting = true;
                            // A null name list counts as empty, so no row is marked as a control.
                            var endogenousControlDetectors = _experiment.Analysis.Setting.RqSetting.EndogenousControlDetectors ?? new string[0];
                            displayViewModel.IsEndogenousControl = endogenousControlDetectors.Contains(displayViewModel.Detector.Name);
                        }
                        Add(displayViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the RQ list without checking the run state; Analysis.Setting must be non-null
        /// here.
        /// </summary>
        public void SynchronousEndogenousControlWithRqAnalysisSetting()
        {
            var endogenousControlDetectors = _experiment.Analysis.Setting.RqSetting.EndogenousControlDetectors ?? new string[0];
            foreach (var detectorVM in this)
            {
                detectorVM.IsEndogenousControlByAnalysisSetting = true;
                detectorVM.IsEndogenousControl = endogenousControlDetectors.Contains(detectorVM.Detector.Name);
            }
        }
    }
}
