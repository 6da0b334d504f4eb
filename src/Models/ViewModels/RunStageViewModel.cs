/*
 * Edits one run stage through a list of step view models. The constructor builds a
 * RunStepViewModel for each model step, then subscribes to the list's CollectionChanged event.
 * After that, adding, removing or moving a step view model rewrites RunStage.Steps in list order
 * and renumbers the steps from 1. CycleCount, StepHoldingSeconds and StepTempStat write straight
 * to the model, while StepTemp lives on the last step. Changing CycleCount clamps each step's
 * ExtionBeginCycle to the new maximum of CycleCount minus one.
 */
using PellaRa.BridaRa.Models;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// ViewModel of RunStage
    /// </summary>
    public class RunStageViewModel : ViewModelBase
    {
        private RunStage runStage;
        /// <summary>
        /// 步骤集合
        /// </summary>
        public RunStage RunStage
        {
            get { return runStage; }
            private set { runStage = value; }
        }

        private ObservableCollection<RunStepViewModel> steps = new ObservableCollection<RunStepViewModel>();
        /// <summary>
        /// Starts at -1 before any selection is set.
        /// </summary>
        private int _SelectedIdx = -1;

        public RunStageViewModel(RunStage rs)
        {
            RunStage = rs;

            foreach (var step in rs.Steps)
            {
                steps.Add(new RunStepViewModel(this, step));
            }

            // The handler is subscribed after the initial fill, so building the list does not
            // trigger a rewrite of RunStage.Steps.
            Steps.CollectionChanged += Steps_CollectionChanged;
        }

        private void Steps_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The model list is rebuilt from scratch on every change, so it always matches the
            // view list's order. Renumbering runs afterwards.
            RunStage.Steps.Clear();
            foreach (RunStepViewModel stepVM in Steps)
            {
                RunStage.Steps.Add(stepVM.RunStep);
            }

            ResetStep(Steps);
        }

        /// <summary>
        /// 循环次数
        /// </summary>
        public int CycleCount
        {
            get { return runStage.CycleCount; }
            set
            {
                // There is no equality check here: every set writes the value and raises all three
                // notifications, including those for the dependent minimum and maximum.
                RunStage.CycleCount = value;
                OnPropertyChanged("CycleCount");
                OnPropertyChanged("MinExtionBeginCycle");
                OnPropertyChanged("MaxExtionBeginCycle");

                // With CycleCount 10 the maximum is 9, so a step at cycle 12 drops to 9. With
                // CycleCount 0 or 1 the maximum is 0, and any step above it is cleared to null.
                var max = MaxExtionBeginCycle;

                foreach (var item in steps)
                {
                    // A null ExtionBeginCycle compares as false here and stays null.
                    if (item.ExtionBeginCycle > max)
                        if (max == 0) item.ExtionBeginCycle = null;
                        else item.ExtionBeginCycle = max;
                }

            }
        }

        /// <summary>
        /// 维持时间
        /// </summary>
        public int StepHoldingSeconds
        {
            get { return runStage.StepHoldingSeconds; }
            set
            {
                if (RunStage.StepHoldingSeconds == value)
                    return;

                RunStage.StepHoldingSeconds = value;
                OnPropertyChanged("StepHoldingSeconds");
            }
        }

        /// <summary>
        /// 步进温度状态.
        /// null or checked
        /// </summary>
        public bool? StepTempStat
        {
            get { return runStage.StepTempStat; }
            set
            {
                // Callers must pass true or false: a null that differs from the stored value
                // reaches value.Value, which throws InvalidOperationException.
                if (RunStage.StepTempStat == value) return;

                RunStage.StepTempStat = value.Value;
                // Turning stepping off sets StepTemp and StepHoldingSeconds to 0, and turning it
                // on sets 0.3 and 20. Both go through their setters, so each raises its own
                // notification, and StepTemp is written only when steps exist.
                if (!value.Value)
                {
                    StepTemp = 0;
                    StepHoldingSeconds = 0;
                }
                else
                {
                    StepTemp = 0.3;
                    StepHoldingSeconds = 20;
                }
                OnPropertyChanged("StepTempStat");
            }
        }

        public double? StepTemp
        {
            get
            {
                // Reads the last step's value. With no steps the getter reports 0 and the setter
                // ignores writes.
                if (Steps.Count > 0)
                {
                    return Steps.Last().StepTemp;
                }

                return 0;
            }
            set
            {
                if (Steps.Count > 0)
                {
                    Steps.Last().StepTemp = value;
                    OnPropertyChanged("StepTemp");
                }
            }
        }

        /// <summary>
        /// 集合
        /// </summary>
        public ObservableCollection<RunStepViewModel> Steps
        {
            get { return steps; }
        }

        //深度拷贝步骤
        public ObservableCollection<RunStepViewModel> CopySteps()
        {
            ObservableCollection<RunStepViewModel> copies = new ObservableCollection<RunStepViewModel>();

            foreach (RunStepViewModel step in Steps)
            {
                // Wraps a deep clone of each RunStep with the one-argument RunStepViewModel
                // constructor, so editing a copy leaves this stage's steps unchanged.
                var addStep = new RunStepViewModel(step.RunStep.DeepClone());
                copies.Add(addStep);
            }

            return copies;
        }

        /// <summary>
        /// 试验阶段类型.
        /// </summary>
        public RunStageType StageType
        {
            get { return RunStage.StageType; }
        }

        /// <summary>
        /// 试验阶段类型描述.
        /// </summary>
        public string StageTypeDes
        {
            get { return getStageWithType(StageType); }
        }

        private string getStageWithType(RunStageType stageType)
        {
            // None maps to an empty label; every other type uses its localized enum text.
            if (stageType == RunStageType.None) return "";
            return I18nHelper.GetEnumText(stageType);
        }

        /// <summary>
        /// Gets or sets the selected temp idx.
        /// </summary>
        /// <value>The selected temp idx.</value>
        public int SelectedIdx
        {
            get
            {
                return _SelectedIdx;
            }

            set
            {
                if (_SelectedIdx == value)
                    return;

                _SelectedIdx = value;
                OnPropertyChanged("SelectedIdx");
            }
        }

        private void ResetStep(ObservableCollection<RunStepViewModel> stepViewModels)
        {
            var i = 1;
            foreach (var step in stepViewModels)
            {
                // Numbering is 1-based in list order, so three steps become 1, 2 and 3.
                step.StepIndex = i++;
            }
        }

        /// <summary>
        /// 最大开始扩增步骤循环数
        /// </summary>
        public int MaxExtionBeginCycle
        {
            get
            {
                // CycleCount 40 gives 39, and a CycleCount of 0 or below gives 0.
                if (CycleCount > 0) return CycleCount - 1;
                else return 0;
            }
        }

        /// <summary>
        /// 最小开始扩增步骤循环数
        /// </summary>
        public int MinExtionBeginCycle
        {
            get
            {
                var max = MaxExtionBeginCycle;
                // The result is 1 unless the maximum is below 1; for example, CycleCount 1 gives
                // both a minimum and a maximum of 0.
                return max < 1 ? max : 1;
            }
        }
    }
}
