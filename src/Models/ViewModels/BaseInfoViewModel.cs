/*
 * Exposes an experiment's name, comment, user name and detector rows for editing, and relays each
 * change to the shared ExperimentWrap. Setters write straight into Experiment.Experiment_Property
 * and raise PropertyChanged. This object listens to its own PropertyChanged and forwards each
 * change through ExperimentWrap.FireNotifyPropertyChanged, and detector row edits and row list
 * changes are forwarded the same way. When ExperimentWrap raises Converter2Experiment, the
 * detector rows are folded back into the experiment's detector collection. UpdateView rebuilds the
 * rows from the experiment and then tells listeners through OnSetupOptionsImported.
 */
using System;
using System.Collections.Specialized;
using System.Linq;


using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Events;
using PellaRa.BridaRa.View.Models.Models;



namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// 基础设置面板数据模型
    /// 2010-08-02 10:13
    /// 已弃用
    /// </summary>
    public class BaseInfoViewModel : ViewModelBase
    {
        private ExperimentWrap _experimentWrap;

        private DetectorViewModels _Detectors;

        /// <summary>
        /// Read on every access, so it follows whatever experiment ExperimentWrap holds at that
        /// moment.
        /// </summary>
        private Experiment Experiment
        {
            get { return ExperimentWrap.Experiment; }
        }

        #region Composite

        public event EventHandler OnSetupOptionsImported;
        /// <summary>
        /// The rows are rebuilt before OnSetupOptionsImported is raised, so its handlers see data
        /// from the current experiment.
        /// </summary>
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
        /// This object's own PropertyChanged is unhooked before it is hooked, so the calls from
        /// UpdateView forward each change to ExperimentWrap once.
        /// </summary>
        private void initDataSource()
        {
            // Assigned to the field rather than the Detectors property, so the rebuild itself
            // raises no "Detectors" change.
            _Detectors = new DetectorViewModels(this.Experiment);


            this.PropertyChanged -= BaseInfoViewModel_PropertyChanged;
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(BaseInfoViewModel_PropertyChanged);
            _Detectors.CollectionChanged += new NotifyCollectionChangedEventHandler(_Detectors_CollectionChanged);

            foreach (var det in _Detectors)
            {
                det.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(BaseInfoViewModel_PropertyChanged);
            }
        }

        public ExperimentWrap ExperimentWrap
        {
            get { return _experimentWrap; }
            private set
            {
                _experimentWrap = value;
            }
        }

        public BaseInfoViewModel(ExperimentWrap e)
        {
            this.ExperimentWrap = e;
            // Attached before the rows are built; the handler reads Detectors only when the event
            // fires.
            e.Converter2Experiment += new Converter2ExperimentEventHandler(e_Converter2Experiment);
            initDataSource();
        }

        private void _Detectors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or move of detector rows is reported as a change of the "Detectors"
            // property.
            ExperimentWrap.FireNotifyPropertyChanged(this, "Detectors");
        }

        void BaseInfoViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ExperimentWrap.FireNotifyPropertyChanged(this, e.PropertyName);
        }

        /// <summary>
        /// Rebuilds the experiment's detector list from the display rows. All rows of one detector
        /// are merged into one entry carrying all their assays, even when other detectors' rows
        /// lie between them.
        /// </summary>
        private void e_Converter2Experiment(Converter2ExpEventArgs e)
        {
            // The collection is emptied first, so a detector with no remaining rows drops out of
            // the experiment.
            Experiment.Detector_Collection.Clear();

            // Example: rows (D1, A), (D2, B), (D1, C) give D1 with assays A and C, and D2 with
            // assay B. Detectors keep the order of their first row.
            foreach (DetectorDisplayViewModels dvm in Detectors)
            {
                if (!Experiment.Detector_Collection.Contains(dvm.Detector))
                {
                    Experiment.Detector_Collection.Add(dvm.Detector);
                    // Clearing is done only on a detector's first appearance, so assays added to
                    // it by earlier rows are kept.
                    dvm.Detector.Assays.Clear();
                    dvm.Detector.Assays.Add(dvm.Assay);
                }
                else
                {
                    Experiment.Detector_Collection.First(d => d == dvm.Detector).Assays.Add(dvm.Assay);
                }
            }
        }

        #region PrivateProperty
        /// <summary>
        /// 实验名称
        /// </summary>
        public string ExperimentName
        {
            get { return Experiment.Experiment_Property.Name; }
            set
            {
                Experiment.Experiment_Property.Name = value;

                OnPropertyChanged("ExperimentName");
            }
        }

        /// <summary>
        /// 实验备注
        /// </summary>
        public string Comment
        {
            get { return Experiment.Experiment_Property.Comment; }
            set
            {
                Experiment.Experiment_Property.Comment = value;

                OnPropertyChanged("Comment");
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return Experiment.Experiment_Property.UserName; }
            set
            {
                Experiment.Experiment_Property.UserName = value;

                OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// 检测器参数
        /// </summary>
        public DetectorViewModels Detectors
        {
            get
            {
                return _Detectors;
            }
            set
            {
                _Detectors = value;

                OnPropertyChanged("Detectors");
            }
        }

        #endregion PrivateProperty
    }
}
