/*
 * Mirrors the experiment's run program as an observable list of stage view models, together with
 * cover temperature, tube volume and run mode, and reports edits to ExperimentWrap. Changes to the
 * stage list rewrite Experiment.Run_Program.Stages in list order. Stage property changes, step
 * list changes and this object's own property changes are forwarded through
 * ExperimentWrap.FireNotifyPropertyChanged. UpdateView reloads the stages from the experiment and
 * then raises OnSetupOptionsImported, and CopyRunStages returns detached deep copies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

using System.Collections.Specialized;

using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// 运行程序设置数据模型
    /// </summary>
    public class RunMethodViewModel : ViewModelBase
    {
        private ExperimentWrap _experimentWrap;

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

        private ObservableCollection<RunStageViewModel> runStages = new ObservableCollection<RunStageViewModel>();

        /// <summary>
        /// 默认构造
        /// </summary>
        /// <param name="ew">实验包装对象</param>
        public RunMethodViewModel(ExperimentWrap ew)
        {
            this.ExperimentWrap = ew;
            // The stages are loaded before the CollectionChanged handler is attached, so the first
            // fill does not write them back into the program they were read from.
            initDataSource();


            RunStages.CollectionChanged += new NotifyCollectionChangedEventHandler(RunStages_CollectionChanged);

            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(RunMethodViewModel_PropertyChanged);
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

        private void initDataSource()
        {
            // A snapshot is needed because on a reload the handler is already attached, and
            // RunStages.Clear() empties Run_Program.Stages before the loop runs.
            List<RunStage> programStages = Experiment.Run_Program.Stages.ToList();

            RunStages.Clear();
            foreach (RunStage runStage in programStages)
            {
                RunStageViewModel rs = new RunStageViewModel(runStage);
                rs.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(rs_PropertyChanged);
                rs.Steps.CollectionChanged += new NotifyCollectionChangedEventHandler(Steps_CollectionChanged);
                // Once the handler is attached, each Add rewrites the whole program list.
                // Reloading three stages therefore rewrites it four times, counting the Clear.
                RunStages.Add(rs);
            }
        }

        private void Steps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any step list change is reported under the single name "RunStep".
            ExperimentWrap.FireNotifyPropertyChanged(this, "RunStep");
        }

        private void rs_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ExperimentWrap.FireNotifyPropertyChanged(this, e.PropertyName);
        }

        private void RunMethodViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ExperimentWrap.FireNotifyPropertyChanged(this, e.PropertyName);
        }

         
        private void RunStages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The program's list is rebuilt from scratch, so its order matches RunStages after
            // every change.
            Experiment.Run_Program.Stages.Clear();
            foreach (RunStageViewModel rsvm in RunStages)
            {
                Experiment.Run_Program.Stages.Add(rsvm.RunStage);
            }


            ExperimentWrap.FireNotifyPropertyChanged(this, "RunStage");
        }


        public ObservableCollection<RunStageViewModel> RunStages
        {
            get { return runStages; }
        }

        public ObservableCollection<RunStageViewModel> CopyRunStages()
        {
            ObservableCollection<RunStageViewModel> copies = new ObservableCollection<RunStageViewModel>();

            foreach (RunStageViewModel rsvm in RunStages)
            {
                RunStageViewModel clone = new RunStageViewModel(rsvm.RunStage.DeepClone());
                // The new stage view model's own steps are dropped and replaced by
                // rsvm.CopySteps(), so the clone's steps come from the source view model rather
                // than from the cloned RunStage.
                clone.Steps.Clear();

                foreach (RunStepViewModel st in rsvm.CopySteps())
                {
                    clone.Steps.Add(st);
                }

                // Copies carry none of the handlers attached in initDataSource, so their edits are
                // not forwarded to ExperimentWrap.
                copies.Add(clone);
            }
            return copies;
        }

        #region ExperimentMontior
        public double CoverTemp
        {
            get { return Experiment.Run_Program.CoverTemp; }
            set
            {
                // Each setter writes to the run program and raises a change unconditionally; the
                // constructor's self-subscription forwards that change to ExperimentWrap.
                Experiment.Run_Program.CoverTemp = value;
                OnPropertyChanged("CoverTemp");
            }
        }
        public double TubeVolume
        {
            get { return Experiment.Run_Program.TubeVolume; }

            set
            {
                Experiment.Run_Program.TubeVolume = value;
                OnPropertyChanged("TubeVolume");
            }
        }

        public int RunMode
        {
            get { return Experiment.Run_Program.RunMode; }

            set
            {
                Experiment.Run_Program.RunMode = value;
                OnPropertyChanged("RunMode");
            }
        }


        #endregion ExperimentMontior
    }
}
