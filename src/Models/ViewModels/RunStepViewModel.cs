/*
 * Wraps one RunStep of a run protocol for data binding, writing most edits straight into that step
 * and raising change notifications so the derived display strings refresh. Temperature setters
 * round to one decimal. They keep the gradient top (TargetTemp + GradTemp) and the ladder top
 * (TargetTemp + GradTemp + LadderSet) inside the MaxMinValueConsts limits, so the TargetTemp,
 * GradTemp and LadderSet setters call into each other and each re-raises GradRange and LadderTemp.
 * RampRate, StepTemp and IsInfinite read the step's Stage, so the step must belong to a stage
 * before they are used. In a Dissociation stage, StepTemp is shared by the stage's scanning steps.
 */
using System;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.Commons.Extension;


namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class RunStepViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for RunStep. TargetTemp's getter, the LadderTemp properties and IsInfinite
        /// read it directly, while the rest go through the RunStep property, which returns the same
        /// object.
        /// </summary>
        RunStep runStep;

        public RunStep RunStep
        {
            get { return runStep; }
            private set { runStep = value; }
        }
		
		/// <summary>
		/// Parent stage view model; the single-argument constructor leaves it null.
		/// </summary>
		RunStageViewModel runStageViewModel;

        public RunStageViewModel RunStageViewModel
        {
            get { return runStageViewModel; }
            set { runStageViewModel = value; }
        }


        /// <summary>
        /// Held only in this view model; unlike the other temperatures it is never written to the
        /// RunStep.
        /// </summary>
        double fromTemp = 0;
        /// <summary>
        /// Defaults to the time the view model is constructed.
        /// </summary>
        DateTime dueDate = DateTime.Now;
        /// <summary>
        /// Stays -1 until a caller assigns the displayed step number.
        /// </summary>
        int stepIndex = -1;


        /// <summary>
        /// Leaves RunStageViewModel null; use the two-argument constructor when the parent stage is
        /// needed.
        /// </summary>
        public RunStepViewModel(RunStep rs)
        {
            RunStep = rs;
        }
        public RunStepViewModel(RunStageViewModel runStageVM, RunStep rs)
        {
            this.RunStageViewModel = runStageVM;
            RunStep = rs;
        }

        #region 对界面数据进行校验

        /// <summary>
        /// 开始温度
        /// </summary>
        public double FromTemp
        {
            get { return fromTemp; }
            set
            {
                if (fromTemp == value) return;
                fromTemp = value;
                OnPropertyChanged("FromTemp");
            }
        }

        /// <summary>
        /// 目标温度
        /// </summary>
        public double TargetTemp
        {
            get { return runStep.TargetTemp; }
            set
            {
                // The unchanged check compares the raw value before rounding, so 60.04 against a
                // stored 60 carries on, stores 60 again and re-raises the notifications.
                if (RunStep.TargetTemp == value) return;
                RunStep.TargetTemp = Math.Round(value, 1);

                // Pulls GradTemp down so the gradient top stays at or under the maximum. For
                // example, if TargetTemp is 3 below the maximum and GradTemp is 5, GradTemp
                // becomes 3. The assignment goes through the GradTemp setter, which rounds the
                // value and raises notifications.
                if (GradTemp != null && GradTemp + RunStep.TargetTemp > MaxMinValueConsts.MaxTempValue)
                {
                    GradTemp = MaxMinValueConsts.MaxTempValue - RunStep.TargetTemp;
                }
                // The minimum check for the gradient and both ladder checks run only when a ladder
                // is set; with no ladder, a gradient whose top falls below the minimum is left as
                // it is.
                if (LadderSet != null)
                {
                    if (GradTemp != null && GradTemp + RunStep.TargetTemp < MaxMinValueConsts.MinTempValue)
                    {
                        GradTemp = MaxMinValueConsts.MinTempValue - RunStep.TargetTemp;
                    }
                    else if (GradTemp != null && GradTemp + RunStep.TargetTemp + LadderSet > MaxMinValueConsts.MaxTempValue)
                    {
                        LadderSet = MaxMinValueConsts.MaxTempValue - RunStep.TargetTemp - GradTemp;
                    }
                    else if (GradTemp != null && GradTemp + RunStep.TargetTemp + LadderSet < MaxMinValueConsts.MinTempValue)
                    {
                        LadderSet = MaxMinValueConsts.MinTempValue - RunStep.TargetTemp - GradTemp;
                    }
                }
                // A target at exactly the maximum or the minimum leaves no room for a gradient or
                // ladder, so both are cleared to null.
                if (RunStep.TargetTemp == MaxMinValueConsts.MaxTempValue || RunStep.TargetTemp == MaxMinValueConsts.MinTempValue)
                {
                    GradTemp = null;
                    LadderSet = null;
                }
                
                // GradRange and LadderTemp are computed strings, so they must be re-raised
                // whenever the target changes.
                OnPropertyChanged("TargetTemp");
                OnPropertyChanged("GradRange");
                OnPropertyChanged("LadderSet");
                OnPropertyChanged("LadderTemp");
            }
        }


        /// <summary>
        /// 保持
        /// </summary>
        public int HoldingSeconds
        {
            get { return RunStep.HoldingSeconds; }
            set
            {
                if (RunStep.HoldingSeconds == value) return;

                RunStep.HoldingSeconds = value;
                OnPropertyChanged("HoldingSeconds");
            }
        }

       

        public DateTime DueDate { get { return dueDate; } set { dueDate = value; OnPropertyChanged("DueDate"); } }

        /// <summary>
        /// 温变速率
        /// </summary>
        public double RampRate
        {
            get { return RunStep.RampRate; }
            set
            {
                // && binds tighter than ||. The setter returns when the value is unchanged, or
                // when the step is in a Dissociation stage and does not scan, so only scanning
                // steps accept a rate there.
                if (RunStep.RampRate == value || RunStep.Stage.StageType == RunStageType.Dissociation && !RunStep.IsScan) return;
                if (RunStep.Stage.StageType == RunStageType.Dissociation)
                {
                    // Out-of-range melt rates are replaced by the 0.2 upper bound rather than
                    // clamped to the nearer bound, so 0.01 becomes 0.2. Valid melt rates are
                    // stored without rounding.
                    if (value < 0.02 || value > 0.2)
                        value = 0.2;
                }
                else
                {
                    // Other stages accept 0.1 to 6 and round to one decimal: 7 or 0.05 become 6,
                    // and 2.34 becomes 2.3.
                    if (value < 0.1 || value > 6)
                        value = 6;
                    value = Math.Round(value, 1);
                }

                RunStep.RampRate = value;
                OnPropertyChanged("RampRate");
            }
        }

        /// <summary>
        /// 是否读板
        /// </summary>
        public bool IsScan
        {
            get { return RunStep.IsScan; }
            set
            {
                if (RunStep.IsScan == value) return;
                RunStep.IsScan = value;
                OnPropertyChanged("IsScan");
            }
        }

        /// <summary>
        /// 是否持续读板
        /// </summary>
        public bool IsContinueScan
        {
            get { return RunStep.IsContinueScan; }
            set
            {
                if (RunStep.IsContinueScan == value) return;
                RunStep.IsContinueScan = value;
                OnPropertyChanged("IsContinueScan");
            }
        }

        /// <summary>
        /// 扩增变温终止温度
        /// </summary>
        public double? ExtionTargetTemp
        {
            get { return RunStep.ExtionTargetTemp; }
            set
            {
                if (RunStep.ExtionTargetTemp == value) return;
                // Rounds to one decimal; null clears the value.
                if (value != null)
                    value = Math.Round((double)value, 1);

                RunStep.ExtionTargetTemp = value;
                OnPropertyChanged("ExtionTargetTemp");
            }
        }

        /// <summary>
        /// 扩增循环开始循环数
        /// </summary>
        public int? ExtionBeginCycle
        {
            get { return RunStep.ExtionBeginCycle; }
            set
            {
                if (RunStep.ExtionBeginCycle == value) return;
                RunStep.ExtionBeginCycle = value;
                OnPropertyChanged("ExtionBeginCycle");
            }
        }

        /// <summary>
        /// 温差
        /// </summary>
        public double? GradTemp
        {
            get { return RunStep.GradTemp; }
            set
            {
                if (RunStep.GradTemp == value) return;
                if (value != null)
                {
                    // Rounds to one decimal through the "#.#" format, so 2.36 gives "2.4". That
                    // format prints nothing for values that round to zero, such as 0 or 0.04, so
                    // the empty result is stored as 0.
                    string s = ((double)value).ToString("#.#");
                    if (s != string.Empty)
                        RunStep.GradTemp = Convert.ToDouble(s);
                    else
                        RunStep.GradTemp = 0;

                }
                else
                    RunStep.GradTemp = null;

                // LadderSet and the display strings depend on the gradient, so they are raised as
                // well.
                OnPropertyChanged("GradTemp");
                OnPropertyChanged("GradRange");
                OnPropertyChanged("LadderSet");
                OnPropertyChanged("LadderTemp");
            }
        }

        /// <summary>
        /// 台阶
        /// </summary>
        public double? LadderSet
        {
            get { return RunStep.LadderSet; }
            set
            {
                if (RunStep.LadderSet == value) return;
                // Lifted nullable arithmetic makes the sum null when the value or GradTemp is
                // null, and a comparison with null is false, so clamping happens only when both
                // are present. If TargetTemp + GradTemp is 2 below the maximum and 5 is requested,
                // 2 is stored.
                if (value + TargetTemp + GradTemp > MaxMinValueConsts.MaxTempValue && value + TargetTemp + GradTemp != null)
                {
                    // The clamped value is stored directly, without the "#.#" rounding used in the
                    // else branch.
                    RunStep.LadderSet = MaxMinValueConsts.MaxTempValue - TargetTemp - GradTemp;
                }
                else if (value + TargetTemp + GradTemp < MaxMinValueConsts.MinTempValue && value + TargetTemp + GradTemp != null)
                {
                    RunStep.LadderSet = MaxMinValueConsts.MinTempValue - TargetTemp - GradTemp;
                }
                else
                {
                    // Uses the same one-decimal rounding as GradTemp, with values that round to
                    // zero stored as 0.
                    if (value != null)
                    {
                        string s = ((double)value).ToString("#.#");
                        if (s != string.Empty)
                            RunStep.LadderSet = Convert.ToDouble(s);
                        else
                            RunStep.LadderSet = 0;
                    }
                    else
                        RunStep.LadderSet = null;
                }
                // Raises the same set of gradient-related names as the GradTemp setter.
                OnPropertyChanged("GradTemp");
                OnPropertyChanged("GradRange");
                OnPropertyChanged("LadderSet");
                OnPropertyChanged("LadderTemp");
            }
        }


        /// <summary>
        /// 步骤温度
        /// </summary>
        public double? StepTemp
        {
            get
            {
                // In a Dissociation stage every step of the stage shows the temperature of the
                // stage's first scanning step; with no scanning step, the getter falls back to
                // this step's own value.
                if (RunStep.Stage.StageType == RunStageType.Dissociation)
                {
                    foreach (RunStep rs in RunStep.Stage.Steps)
                    {
                        if (rs.IsScan)
                            return rs.StepTemp;

                    }
                }

                return RunStep.StepTemp;
            }
            set
            {
                // The unchanged check looks only at this step's own stored StepTemp.
                if (RunStep.StepTemp == value) return;

                if (value != null)
                    value = Math.Round((double)value, 1);
                 
                // Writes the value to every scanning step of the Dissociation stage, and to this
                // step only if it scans. A stage with no scanning step is left unchanged.
                if (RunStep.Stage.StageType == RunStageType.Dissociation)
                {
                    foreach (RunStep rs in RunStep.Stage.Steps)
                    {
                        if (rs.IsScan)
                        {
                            rs.StepTemp = value;
                        }

                    }
                }
                else
                {
                    RunStep.StepTemp = value;
                }

                OnPropertyChanged("StepTemp");
            }
        }


        /// <summary>
        /// 步骤温度-改变温度
        /// </summary>
        public double? TempChange
        {
            get { return RunStep.TempChange; }
            set
            {
                if (RunStep.TempChange == value) return;
                RunStep.TempChange = value;
                OnPropertyChanged("TempChange");
            }
        }


        /// <summary>
        /// 步骤温度-改变时间
        /// </summary>
        public double? TimeChange
        {
            get { return RunStep.TimeChange; }
            set
            {
                if (RunStep.TimeChange == value) return;
                RunStep.TimeChange = value;
                OnPropertyChanged("TimeChange");
            }
        }


        /// <summary>
        /// 热盖温度
        /// </summary>
        public double? TempCtlF
        {
            get { return RunStep.TempCtlF; }
            set
            {
                if (RunStep.TempCtlF == value) return;
                if (value != null)
                {
                    // Uses the same "#.#" one-decimal rounding as GradTemp, with values that round
                    // to zero stored as 0.
                    string s = ((double)value).ToString("#.#");
                    if (s != string.Empty)
                        RunStep.TempCtlF = Convert.ToDouble(s);
                    else
                        RunStep.TempCtlF = 0;
                }
                else
                    RunStep.TempCtlF = null;

                OnPropertyChanged("TempCtlF");
            }
        }

        public double? TempCtlR
        {
            get { return RunStep.TempCtlR; }
            set
            {
                if (RunStep.TempCtlR == value) return;
                if (value != null)
                {
                    // Rounded and zero-mapped in the same way as TempCtlF.
                    string s = ((double)value).ToString("#.#");
                    if (s != string.Empty)
                        RunStep.TempCtlR = Convert.ToDouble(s);
                    else
                        RunStep.TempCtlR = 0;
                }
                else
                    RunStep.TempCtlR = null;

                OnPropertyChanged("TempCtlR");
            }
        }

        /// <summary>
        /// 温度步骤-步进数量
        /// </summary>
        public byte tempNp
        {
            get { return RunStep.tempNp; }
            set
            {
                if (RunStep.tempNp == value) return;
                RunStep.tempNp = value;
                OnPropertyChanged("tempNp");
            }
        }

        /// <summary>
        /// 时间窗 步进 数量
        /// </summary>
        public byte timeNp
        {
            get { return RunStep.timeNp; }
            set
            {
                if (RunStep.timeNp == value) return;
                RunStep.timeNp = value;
                OnPropertyChanged("timeNp");
            }
        }



        #region 台阶梯度温度

        /// <summary>
        /// LadderTemp1 to LadderTemp5 read and write ladder positions 0 to 4 of the step.
        /// </summary>
        public double? LadderTemp1
        {
            get { return runStep.GetLadderTemp(0); }
            set
            {
                SetLadderTemp(0, value);
            }
        }
        public double? LadderTemp2
        {
            get { return runStep.GetLadderTemp(1); }
            set
            {
                SetLadderTemp(1, value);
            }
        }
        public double? LadderTemp3
        {
            get { return runStep.GetLadderTemp(2); }
            set
            {
                SetLadderTemp(2, value);
            }
        }
        public double? LadderTemp4
        {
            get { return runStep.GetLadderTemp(3); }
            set
            {
                SetLadderTemp(3, value);
            }
        }
        public double? LadderTemp5
        {
            get { return runStep.GetLadderTemp(4); }
            set
            {
                SetLadderTemp(4, value);
            }
        }

        /// <summary>
        /// Raises the changed ladder temperature and LadderTempAll only when RunStep.SetLadderTemp
        /// reports that it accepted the value.
        /// </summary>
        private void SetLadderTemp(int index, double? temp)
        {
            // The raised name is index + 1, so index 0 raises LadderTemp1.
            bool accepted = runStep.SetLadderTemp(index, temp);
            if (accepted)
            {
                OnPropertyChanged("LadderTemp" + (index + 1));
                OnPropertyChanged("LadderTempAll");
            }
        }
        #endregion

        #endregion

        #region 读数的最后一个步骤行
        /// <summary>
        /// 读数的最后一个步骤行
        /// </summary>
        public bool IsLastMeltSetp
        {
            get
            {
                // Both flags come from RunStep.IsDissociation and raise no change notifications,
                // so a binding sees a change only when it re-reads them.
                return RunStep.IsDissociation;
            }
        }

        public bool IsnotLastMeltSetp
        { 
            get
            {
                return !RunStep.IsDissociation;
            }
        }

        #endregion

        #region 显示型

        /// <summary>
        /// 界面显示_梯度值
        /// </summary>
        public string GradRange
        {
            get
            {
                // Empty when there is no gradient; otherwise "target-top", so a target of 60 with
                // GradTemp 5 gives "60-65".
                if (GradTemp == null)
                {
                    return "";
                }
                return string.Format("{0}-{1}", TargetTemp, TargetTemp + (double)GradTemp);
            }
        }

        public string LadderTempAll
        {
            get
            {
                // Joins only the first three ladder temperatures, each formatted "0.#". The second
                // and third get a leading comma, the parts are separated by spaces and the result
                // is trimmed, so 50, 55.5 and 60 give "50 ,55.5 ,60". A missing first value leaves
                // a leading comma, which is removed below: null, 55.5 and 60 give "55.5 ,60", and
                // all null gives "".
                string result = string.Format("{0} {1} {2}", LadderTemp1 == null ? null : ((double)LadderTemp1).ToString("0.#"), LadderTemp2 == null ? null : ("," + ((double)LadderTemp2).ToString("0.#")), LadderTemp3 == null ? null : ("," + ((double)LadderTemp3).ToString("0.#"))).Trim();
                if (result != null && result.Length > 1 && result.Substring(0, 1).Equals(","))
                    return result.Substring(1, result.Length - 1);
                else
                    return result;
            }
        }

        public string GradLadder
        {
            get
            {
                // Null parts format as empty, so GradTemp 5 with no ladder gives "5 ".
                return string.Format("{0} {1}", GradTemp, LadderSet);
            }
        }

        /// <summary>
        /// 梯度+台阶温度
        /// </summary>
        public string LadderTemp
        {
            get
            {
                // Lists the target, the gradient top and the ladder top, treating a missing
                // gradient or ladder as 0. Target 60, GradTemp 5 and LadderSet 2 give "60 65 67",
                // and GradTemp 5 alone gives "60 65 65". The first value uses default formatting
                // and the other two use "0.#".
                if (GradTemp == null && LadderSet == null)
                {
                    return "";
                }
                if (GradTemp != null && LadderSet == null)
                {
                    return string.Format("{0} {1} {2}", TargetTemp, (TargetTemp + (double)GradTemp).ToString("0.#"), (TargetTemp + (double)GradTemp + 0).ToString("0.#"));
                }
                if (GradTemp == null && LadderSet != null)
                {
                    return string.Format("{0} {1} {2}", TargetTemp, (TargetTemp + 0).ToString("0.#"), (TargetTemp + 0 + (double)LadderSet).ToString("0.#"));
                }
                return string.Format("{0} {1} {2}", TargetTemp, (TargetTemp + (double)GradTemp).ToString("0.#"), (TargetTemp + (double)GradTemp + (double)LadderSet).ToString("0.#"));
            }
        }
        #endregion

        /// <summary>
        /// 显示的步骤数
        /// </summary>
        public int StepIndex
        {
            get { return stepIndex; }
            set
            {
                if (this.stepIndex == value) return;

                this.stepIndex = value;

                OnPropertyChanged("StepIndex");
            }
        }
        
        public bool IsInfinite
        {
            // Reads the stage directly, so the step must belong to a stage.
            get { return runStep.Stage.StageType==RunStageType.Infinite; }
        }

        public bool IsSelected
        {
            get { return RunStep.IsSelected; }
            set
            {
                if (RunStep.IsSelected == value)
                {
                    return;
                }
                RunStep.IsSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
