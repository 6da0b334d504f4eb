/*
 * Presents the cover temperature, tube volume, run mode and run stages of the experiment's
 * RunMethodViewModel for run setup, reading and writing straight through to it. The run method
 * view model is looked up through ExperimentViewModel on every access, so a replaced instance is
 * picked up without rebinding.
 */
using System.Collections.ObjectModel;

using System.Windows;

using PellaRa.BridaRa.Models;
using PellaRa.BridaRa;
using PellaRa.BridaRa.View.Models.Models;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// 运行程序配置
    /// </summary>
    public class RunInitViewModel : ViewModelBase
    {
        private ExperimentViewModel experimentViewModel;

        private RunMethodViewModel runMethodViewModel
        {
            get { return experimentViewModel.RunMethodViewModel; }
        }

        public RunInitViewModel(ExperimentViewModel e)
        {
            this.experimentViewModel = e;
        }

        public double CoverTemp
        {
            get { return runMethodViewModel.CoverTemp; }
            set
            {
                // Equal values return early, so no change is raised on this object or on
                // RunMethodViewModel, whose setters notify on every assignment.
                if (runMethodViewModel.CoverTemp == value)
                    return;

                runMethodViewModel.CoverTemp = value;

                OnPropertyChanged("CoverTemp");
            }
        }

        public double TubeVolume
        {
            get { return runMethodViewModel.TubeVolume; }

            set
            {
                if (runMethodViewModel.TubeVolume == value)
                    return;

                runMethodViewModel.TubeVolume = value;
                OnPropertyChanged("TubeVolume");
            }
        }

        public int RunMode
        {
            get { return runMethodViewModel.RunMode; }

            set
            {
                if (runMethodViewModel.RunMode == value)
                    return;


                runMethodViewModel.RunMode = value;
                OnPropertyChanged("RunMode");
            }
        }

        /// <summary>
        /// 运行步骤
        /// </summary>
        public ObservableCollection<RunStageViewModel> RunStages
        {
            // This is the same collection instance as RunMethodViewModel's, so edits here reach
            // the experiment through that view model's handlers.
            get { return runMethodViewModel.RunStages; }
        }
    }
}
