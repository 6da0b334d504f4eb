/*
 * Wraps one Experiment in an ExperimentWrap, keeps a deep-cloned snapshot for change detection,
 * and owns the per-section view models built on that wrap. The constructor creates the six section
 * view models through their lazy getters and stores each under its runtime type name. The stored
 * entries are locked against the public Set(key, vm), while other keys can be added freely. Change
 * notifications from the wrap are relayed through NotifyPropertyChanged, and explicit Fire methods
 * raise the analysis, crosstalk and clear events to subscribers.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Events;
using PellaRa.BridaRa.View.Models.ViewModels;
using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.View.Models.Models
{
    public class ExperimentViewModel : ViewModelBase
    {
        /// <summary>
        /// Public field assigned last in the constructor; FireAnalysisSuccessEvent dereferences it,
        /// so it must stay non-null.
        /// </summary>
        public AnalysisSettingInfoModel AnalysisSettingInfoModel;
        public bool IsInConsolidatedReport { get; set; }

        /// <summary>
        /// Baseline for HasChanged and PartHasChanged, refreshed only by the constructor and
        /// AcceptChange.
        /// </summary>
        private Experiment experimentBackup;
        private ExperimentWrap _experimentWrap;
        private BaseInfoViewModel _BaseInfoViewModel;
        private SampleInfoViewModel _SampleInfoViewModel;
        private PlateSettingViewModel _PlateSettingViewModel;
        private RunMethodViewModel _RunMethodViewModel;
        private RunInitViewModel _RunInitViewModel;
        private RunMonitorViewModel _RunMonitorViewModel;

        public event EventHandler<EventArgs> OnClearRunAndResultEvent;
        public event EventHandler<EventArgs> OnAnalysisSuccessEvent;
        public event EventHandler<ChangedEventArgs<CaliCrosstalk>> OnCrosstalkChangedEvent;

        /// <summary>
        /// Reads through ExperimentWrap on every call. Replacing the wrap changes what this
        /// returns, but the snapshot and any view models already created stay tied to the previous
        /// wrap.
        /// </summary>
        public Experiment Experiment
        {
            get
            {
                return ExperimentWrap.Experiment;
            }
        }

        public ExperimentWrap ExperimentWrap
        {
            get
            {
                return _experimentWrap;
            }
            set
            {
                this._experimentWrap = value;
            }
        }

        /// <summary>
        /// Compares the live experiment with the snapshot from construction or the last
        /// AcceptChange; PartHasChanged does the same with PartEqual.
        /// </summary>
        public bool HasChanged()
        {
            return !this.Experiment.AreEqual(this.experimentBackup);
        }

        public bool PartHasChanged()
        {
            return !this.Experiment.PartEqual(this.experimentBackup);
        }

        [Obsolete("Wait To Delete...", false)]
        public bool IsArchivedExperiment
        {
            get { return this.Experiment.IsArchivedExperiment(); }
        }

        /// <summary>
        /// IsArchivedExperiment is computed on every read, so bindings only refresh when this
        /// raises PropertyChanged for it by name.
        /// </summary>
        public void FireIsArchivedChanged()
        {
            this.OnPropertyChanged("IsArchivedExperiment");
        }

        /// <summary>
        /// Takes a deep clone, so later edits to the live experiment cannot alter the new baseline.
        /// </summary>
        public void AcceptChange()
        {
            this.experimentBackup = this.Experiment.DeepClone();
        }

        public event EventHandler<System.EventArgs> NotifyPropertyChanged;
        /// <summary>
        /// ViewModels is the lookup used by Get and Set. readOnlyViewModels holds the keys
        /// registered in the constructor, which Set(key, vm) refuses to replace.
        /// </summary>
        private Dictionary<string, IViewModel> ViewModels = new Dictionary<string, IViewModel>();
        private Dictionary<string, IViewModel> readOnlyViewModels = new Dictionary<string, IViewModel>();

        /// <summary>
        /// The wrap and its back-reference are set first because the lazy getters called below pass
        /// ExperimentWrap into each section view model. Each AddViewModelToReadOnly call forces
        /// creation through its getter. AnalysisSettingInfoModel is built last, after the sections
        /// exist.
        /// </summary>
        public ExperimentViewModel(Experiment e)
        {
            this.ExperimentWrap = new ExperimentWrap(e);
            this.ExperimentWrap.ExperimentViewModel = this;
            experimentBackup = e.DeepClone();

            this.ExperimentWrap.NotifyPropertyChanged += ExperimentWrap_NotifyPropertyChanged;

            this.AddViewModelToReadOnly(BaseInfoViewModel);
            this.AddViewModelToReadOnly(RunMethodViewModel);
            this.AddViewModelToReadOnly(SampleInfoViewModel);
            this.AddViewModelToReadOnly(PlateSettingViewModel);
            this.AddViewModelToReadOnly(RunInitViewModel);
            this.AddViewModelToReadOnly(RunMonitorViewModel);

            // ViewModels is still empty here, so every read-only entry gets copied across; the key
            // check only matters if entries were added earlier.
            foreach (var item in readOnlyViewModels)
            {
                if (!this.ViewModels.ContainsKey(item.Key))
                {
                    this.ViewModels.Add(item.Key, item.Value);
                }
            }

            this.AnalysisSettingInfoModel = new AnalysisSettingInfoModel(this);
        }

        /// <summary>
        /// Passes on the wrap's original sender and string argument, so subscribers see the wrap,
        /// not this object, as the sender.
        /// </summary>
        private void ExperimentWrap_NotifyPropertyChanged(object sender, EventArgs<string> e)
        {
            if (NotifyPropertyChanged != null)
            {
                NotifyPropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// The key is the runtime type's full name, for example the namespace-qualified
        /// BaseInfoViewModel name. Get must use that exact string, and registering a second view
        /// model of the same runtime type throws ArgumentException.
        /// </summary>
        private void AddViewModelToReadOnly(IViewModel vm)
        {
            this.readOnlyViewModels.Add(vm.GetType().ToString(), vm);
        }

        /// <summary>
        /// Creates the view model on first read. A later set replaces only this field, while the
        /// ViewModels entry keeps the first instance. The other section properties below follow the
        /// same rule.
        /// </summary>
        public BaseInfoViewModel BaseInfoViewModel
        {
            get
            {
                if (_BaseInfoViewModel == null)
                {
                    _BaseInfoViewModel = new BaseInfoViewModel(this.ExperimentWrap);
                }
                return _BaseInfoViewModel;
            }
            set
            {
                _BaseInfoViewModel = value;
            }
        }

        public SampleInfoViewModel SampleInfoViewModel
        {
            get
            {
                if (_SampleInfoViewModel == null)
                {
                    _SampleInfoViewModel = new SampleInfoViewModel(ExperimentWrap);
                }
                return _SampleInfoViewModel;
            }
            set
            {
                _SampleInfoViewModel = value;
            }
        }

        public PlateSettingViewModel PlateSettingViewModel
        {
            get
            {
                if (_PlateSettingViewModel == null)
                {
                    _PlateSettingViewModel = new PlateSettingViewModel(ExperimentWrap);
                }
                return _PlateSettingViewModel;
            }
            set
            {
                _PlateSettingViewModel = value;
            }
        }

        public RunMethodViewModel RunMethodViewModel
        {
            get
            {
                if (_RunMethodViewModel == null)
                {
                    _RunMethodViewModel = new RunMethodViewModel(ExperimentWrap);
                }
                return _RunMethodViewModel;
            }
            set
            {
                _RunMethodViewModel = value;
            }
        }

        /// <summary>
        /// Unlike the other sections, this one receives the whole ExperimentViewModel rather than
        /// the wrap.
        /// </summary>
        public RunInitViewModel RunInitViewModel
        {
            get
            {
                if (_RunInitViewModel == null)
                {
                    _RunInitViewModel = new RunInitViewModel(this);
                }
                return _RunInitViewModel;
            }
            set
            {
                _RunInitViewModel = value;
            }
        }

        /// <summary>
        /// Builds its two parts from the current Experiment instead of the wrap, so replacing the
        /// wrap later does not rebind them.
        /// </summary>
        public RunMonitorViewModel RunMonitorViewModel
        {
            get
            {
                if (_RunMonitorViewModel == null)
                {
                    RunInfoViewModel runInfoViewModel = new RunInfoViewModel(Experiment);
                    RuntimeInfoViewModel runtimeInfoViewModel = new RuntimeInfoViewModel(Experiment);
                    _RunMonitorViewModel = new RunMonitorViewModel(runtimeInfoViewModel, runInfoViewModel);
                }
                return _RunMonitorViewModel;
            }
            set
            {
                _RunMonitorViewModel = value;
            }
        }

        /// <summary>
        /// Returns default(T), which is null for reference types, when the key is absent. The cast
        /// throws InvalidCastException if the stored view model is not a T.
        /// </summary>
        public T Get<T>(string key)
            where T : IViewModel
        {
            if (this.ViewModels.ContainsKey(key))
            {
                return (T)this.ViewModels[key];
            }
            return default(T);
        }

        public IViewModel Get(string key)
        {
            if (this.ViewModels.ContainsKey(key))
            {
                return this.ViewModels[key];
            }
            return null;
        }

        /// <summary>
        /// Throws InvalidOperationException for keys registered in the constructor; any other key
        /// is added or overwritten. For example, Set("custom", vm) twice keeps the second vm.
        /// </summary>
        public void Set(string key, IViewModel vm)
        {
            if (this.readOnlyViewModels.ContainsKey(key))
            {
                throw new System.InvalidOperationException("This View Model is readonly!");
            }

            this.Set(key, vm, true);
        }

        /// <summary>
        /// Does not consult readOnlyViewModels. With overwrite false an existing entry is kept
        /// unchanged without any error, and with overwrite true it is replaced.
        /// </summary>
        public void Set(string key, IViewModel vm, bool overwrite)
        {
            if (this.ViewModels.ContainsKey(key))
            {
                if (overwrite)
                {
                    this.ViewModels[key] = vm;
                }
            }
            else
            {
                this.ViewModels.Add(key, vm);
            }
        }

        public void FireClearRunAndResultEvent()
        {
            if (OnClearRunAndResultEvent != null) OnClearRunAndResultEvent(this, new System.EventArgs());
        }

        /// <summary>
        /// Settings are accepted and their change fired before success subscribers run, so handlers
        /// see the settings already committed. The handlers run inside the scope returned by
        /// PerformanceHelper.Start.
        /// </summary>
        public void FireAnalysisSuccessEvent()
        {
            this.AnalysisSettingInfoModel.AcceptChange();
            this.AnalysisSettingInfoModel.FireSettingChanged();

            using (PerformanceHelper.Start(this, "FireAnalysisSuccessEvent"))
            {
                this.OnAnalysisSuccessEvent?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public void FireOnCrosstalkChangedEvent(CaliCrosstalk oldcc, CaliCrosstalk newcc)
        {
            if (OnCrosstalkChangedEvent != null) OnCrosstalkChangedEvent(this, new ChangedEventArgs<CaliCrosstalk>(oldcc, newcc));
        }

        /// <summary>
        /// Content changes are forwarded to the wrap's FireConverter2Experiment.
        /// </summary>
        public void OnContentChanged()
        {
            this.ExperimentWrap.FireConverter2Experiment();
        }

        /// <summary>
        /// Refreshes only the four editable sections, not RunInit or RunMonitor. OnViewUpdated is
        /// raised after all four are done, so its subscribers see refreshed state.
        /// </summary>
        public void UpdateView()
        {
            this.BaseInfoViewModel.UpdateView();
            this.SampleInfoViewModel.UpdateView();
            this.PlateSettingViewModel.UpdateView();
            this.RunMethodViewModel.UpdateView();

            if (this.OnViewUpdated != null)
            {
                this.OnViewUpdated(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> OnViewUpdated;
    }
}
