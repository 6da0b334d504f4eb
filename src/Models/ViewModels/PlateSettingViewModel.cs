/*
 * Holds three plate layouts built from the same experiment view model: the plain, pad and wizard
 * variants. When ExperimentWrap raises Converter2Experiment, it writes the well task settings from
 * the plain layout back to the experiment. initDataSource creates fresh layouts through the
 * notifying properties, so each rebuild raises a change for all three. UpdateView repeats that
 * rebuild and then raises OnSetupOptionsImported.
 */
using System;


using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Events;
using PellaRa.BridaRa.View.Models.Models;
using System.Windows;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// 微孔板设置额外设置数据模型
    /// </summary>
    public class PlateSettingViewModel : ViewModelBase
    {
        private PlateViewModel _wells;
        private PadPlateViewModel _padWells;
        private WizardPlateViewModel _wizardWells;

        private ExperimentWrap _experimentWrap;

        #region PropertyChanged
        /// <summary>
        /// 孔 对象集合
        /// </summary>
        public PlateViewModel Wells
        {
            get { return _wells; }
            set
            {
                _wells = value;

                OnPropertyChanged("Wells");
            }
        }

        /// <summary>
        /// 孔 对象集合
        /// </summary>
        public PadPlateViewModel PadWells
        {
            get { return _padWells; }
            set
            {
                _padWells = value;

                OnPropertyChanged("PadWells");
            }
        }

        /// <summary>
        /// 孔 对象集合
        /// </summary>
        public WizardPlateViewModel WizardWells
        {
            get { return _wizardWells; }
            set
            {
                _wizardWells = value;

                OnPropertyChanged("WizardWells");
            }
        }
        #endregion PropertyChanged

        #region PrivateProperty
        private Experiment Experiment
        {
            get { return ExperimentWrap.Experiment; }
        }

        public ExperimentWrap ExperimentWrap
        {
            get { return _experimentWrap; }
            private set
            {
                _experimentWrap = value;
            }
        }
        #endregion PrivateProperty

        public PlateSettingViewModel(ExperimentWrap e)
        {
            this.ExperimentWrap = e;
            // Subscribed before the layouts exist; the handler reads Wells only when the event
            // fires.
            ExperimentWrap.Converter2Experiment += new Converter2ExperimentEventHandler(e_Converter2Experiment);
            initDataSource();
        }

        private void initDataSource()
        {
            // Each call replaces the layouts with new objects, and views bound to the old ones
            // learn of it through the property change events.
            this.Wells = new PlateViewModel(ExperimentWrap.ExperimentViewModel);
            this.PadWells = new PadPlateViewModel(ExperimentWrap.ExperimentViewModel);
            this.WizardWells = new WizardPlateViewModel(ExperimentWrap.ExperimentViewModel);

        }

        #region Composite

        public event EventHandler OnSetupOptionsImported;
        public void UpdateView()
        {
            initDataSource();

            if (OnSetupOptionsImported != null)
            {
                OnSetupOptionsImported(this, EventArgs.Empty);
            }
        }
        #endregion Composite

        /// <summary>
        /// Only the Wells layout is read here; PadWells and WizardWells do not affect the stored
        /// tasks.
        /// </summary>
        private void e_Converter2Experiment(Converter2ExpEventArgs e)
        {
            foreach (var row in Wells)
            {
                foreach (WellViewModel wvm in row.RowWells)
                {
                    // Emptied first, so each well ends with exactly one assay task per current
                    // target. For example, two targets give two tasks, each with its own type and
                    // quantity.
                    wvm.Well.Tasks.Clear();
                    foreach (var target in wvm.Targets)
                    {
                        wvm.Well.Tasks.AddAssayTask(target.DetectorViewModel.Assay, target.TaskType, target.Quantity);
                    }
                }
            }



        }
    }
}
