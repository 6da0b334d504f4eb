/*
 * Exposes one detector-and-assay target placed in a well. Names, dye, color, tube and visibility
 * are read from a shared DetectorDisplayViewModels, while check state, task type and concentration
 * are kept here. Changes raised by that shared object are re-raised under this class's property
 * names, so bindings to the derived properties refresh. Several instances can share one
 * DetectorDisplayViewModels, as Clone does, and all of them follow its edits.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Extension;
using System.Windows.Media;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class TargetSelectViewModel : ViewModelBase
    {
        private DetectorDisplayViewModels _DetectorViewModel;

        public DetectorDisplayViewModels DetectorViewModel
        {
            get { return _DetectorViewModel; }
            private set { _DetectorViewModel = value; }
        }


        private bool? _IsChecked = false;
        private double _quantity = 0;
        public TargetSelectViewModel(DetectorDisplayViewModels ddvm)
        {
            this.DetectorViewModel = ddvm;
            this.DetectorViewModel.PropertyChanged += DetectorViewModel_PropertyChanged;
        }

        /// <summary>
        /// Maps each changed source property to the properties of this class computed from it; the
        /// chain is else-if, so each source name triggers one branch. A change of Visible also
        /// re-raises DisPlayTargetName and DisplayTubeName, so bindings to them are read again.
        /// </summary>
        private void DetectorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == (nameof(this.DetectorViewModel.TargetName))
                || e.PropertyName == (nameof(this.DetectorViewModel.Name)))  //名称不同导致的显示也不同
            {
                OnPropertyChanged(nameof(TargetName));
                OnPropertyChanged(nameof(DisplayName));
                OnPropertyChanged(nameof(DisPlayTargetName));
            }
            else if (e.PropertyName == nameof(DetectorViewModel.DyeName)) //染料不同,名称也不同
            {
                OnPropertyChanged(nameof(TargetDyeName));
                OnPropertyChanged(nameof(DyeName));
            }
            else if (e.PropertyName == nameof(DetectorViewModel.Color))  //颜色修改
            {
                OnPropertyChanged(nameof(TargetColor));
            }
            else if (e.PropertyName == nameof(DetectorViewModel.TubeName)) //管名称不同
            {
                OnPropertyChanged(nameof(DisplayTubeName));
            }
            else if (e.PropertyName == nameof(DetectorViewModel.AssayName)) //化验项名称不同
            {
                OnPropertyChanged(nameof(TargetDyeName));
            }
            else if (e.PropertyName == nameof(DetectorViewModel.Visible))
            {
                OnPropertyChanged(nameof(Visible));
                OnPropertyChanged(nameof(DisPlayTargetName));
                OnPropertyChanged(nameof(DisplayTubeName));
            }
        }


        private WellViewModel _well;
        /// <summary>
        /// 所在孔
        /// </summary>
        public WellViewModel Well
        {
            get { return _well; }
            set { _well = value; }
        }

        /// <summary>
        /// 选中状态
        /// </summary>
        public bool? IsChecked
        {
            get { return _IsChecked; }
            // Raises only on a real change; null is a third state beside true and false.
            set
            {
                if (_IsChecked == value) return;
                _IsChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName
        {
            get
            {
                var assayName = AssayName;
                if (string.IsNullOrWhiteSpace(assayName))
                    assayName = DyeName;
                // Joins the target name and AssayDisplayName with " - ", e.g. target "T1" with a
                // blank assay name and dye "FAM" gives "T1 - FAM".
                return $"{TargetName} - {AssayDisplayName}";
            }
        }

        public string AssayDisplayName
        {
            // Falls back to the dye name when the assay name is null, empty or whitespace;
            // otherwise asks the assay itself for its name through GetAssayName.
            get
            {
                var assayName = AssayName;
                if (string.IsNullOrWhiteSpace(assayName))
                    return DyeName;

                return DetectorViewModel.Assay.GetAssayName();
            }
        }

        /// <summary>
        /// 靶标名称
        /// </summary>
        public string TargetName
        {
            get { return DetectorViewModel.TargetName; }
        }

        /// <summary>
        /// 优化显示的名称 当靶标显示和靶标名称不同时进行了优化
        /// </summary>
        public string DisPlayTargetName
        {
            get { return DetectorViewModel.DisplayTargetName; }
        }

        /// <summary>
        /// 优化显示的管名称
        /// </summary>
        public string DisplayTubeName
        {
            get { return DetectorViewModel.DisplayTubeName; }
        }

        /// <summary>
        /// 管名称
        /// </summary>
        public string TubeName
        {
            get { return DetectorViewModel.TubeName; }
        }

        /// <summary>
        /// 靶标(染料)名称
        /// </summary>
        public string TargetDyeName
        {
            // Joined with a hyphen even when either part is empty, e.g. assay "A" and dye "FAM"
            // give "A-FAM".
            get { return DetectorViewModel.AssayName + "-" + DetectorViewModel.DyeName; }
        }

        /// <summary>
        /// 等位基因靶标名称
        /// </summary>
        public string AlleleDspName
        {
            get { return DetectorViewModel.AlleleDspName; }
        }

        /// <summary>
        /// 染料名称
        /// </summary>
        public string DyeName
        {
            get { return DetectorViewModel.DyeName; }
        }

        /// <summary>
        /// 化验项名称
        /// </summary>
        public string AssayName
        {
            get { return DetectorViewModel.AssayName; }
        }

        /// <summary>
        /// 通道,FAM(C1)返回1，其他返回它的下一位数字
        /// </summary>
        public int Channel
        {
            // Adds one to ChannelIndex, so ChannelIndex 0 gives 1 and 3 gives 4.
            get
            {
                return DetectorViewModel.Assay.ChannelIndex + 1;
            }
        }

        /// <summary>
        /// Method form of Channel; WellInfos compares rows with it to keep each well's rows in
        /// channel order.
        /// </summary>
        public int GetChannel()
        {
            return Channel;
        }

        /// <summary>
        /// 靶标颜色
        /// </summary>
        public Color TargetColor
        {
            get { return DetectorViewModel.Color; }
        }

        /// <summary>
        /// 定量值--IU/ml
        /// </summary>
        public double Quantity
        {
            get { return _quantity; }
            set
            {
                // Only standard and positive-control tasks keep a known concentration; any other
                // task type stores 0. Set TaskType before Quantity, or a value set first is lost.
                var normalized = this.TaskType == AssayTaskType.Standard || this.TaskType == AssayTaskType.Pos ? ConcentrationHelper.NormalizeConcentration(value) : 0;
                // Compares after normalizing, so a value that normalizes to the stored one raises
                // nothing, and neither does any value while TaskType is neither Standard nor Pos
                // and the stored value is already 0.
                if (_quantity == normalized) return;
                this._quantity = normalized;
                OnPropertyChanged(nameof(Quantity));
            }
        }

        private AssayTaskType _TaskType;
        /// <summary>
        /// 试验类型--TaskType
        /// </summary>
        public AssayTaskType TaskType
        {
            get { return _TaskType; }
            // TaskName is raised as well because it is computed from TaskType; setting the same
            // type raises nothing. Changing TaskType does not re-normalize a Quantity already
            // stored.
            set
            {
                if (_TaskType == value) return;
                this._TaskType = value;
                OnPropertyChanged("TaskName");
                OnPropertyChanged("TaskType");
            }
        }

        public string TaskName
        {
            get { return DetectorHelper.GetTaskName(TaskType); }
        }


        /// <summary>
        /// Shares the same DetectorDisplayViewModels as the source. TaskType is set before Quantity
        /// in the initializer, so a standard or positive control keeps its concentration.
        /// </summary>
        public TargetSelectViewModel Clone(WellViewModel wvm)
        {
            // The new instance subscribes to the shared DetectorDisplayViewModels as well;
            // IsChecked is not copied and starts as false.
            return new TargetSelectViewModel(this.DetectorViewModel)
            {
                Well = wvm,
                TaskType = this.TaskType,
                Quantity = this.Quantity
            };
        }

        /// <summary>
        /// Null when the shared DetectorDisplayViewModels gives null; changes arrive through the
        /// handler above.
        /// </summary>
        public bool? Visible => this.DetectorViewModel.Visible;
    }
}
