/*
 * Presents one model Well with its plate position, color, sample and targets. The constructor
 * turns each assay task stored in the well into a TargetSelectViewModel by finding the matching
 * detector display entry in the experiment. The Sample setter keeps the model well's SampleId in
 * step with the chosen sample and forwards the sample's own changes. Clone makes a new well view
 * model with a copied task list and cloned targets that still share their detector display
 * entries.
 */
using PellaRa.BridaRa.View.Models.Models;
using PellaRa.BridaRa.Models;
using System.Windows.Media;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.CommonUtil.Extension;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class WellViewModel : ViewModelBase
    {
        public Plate Plate { get; private set; }
        private Experiment _experiment;
        private ExperimentViewModel _experimentViewModel;

        public ExperimentViewModel ExperimentViewModel
        {
            get { return _experimentViewModel; }
        }

        private Well _well;

        public Well Well
        {
            get { return _well; }
            private set { _well = value; }
        }

        private bool _IsReadonly = true;

        public bool IsReadonly
        {
            get { return _IsReadonly; }
            set { _IsReadonly = value; }
        }

        private bool _IsEnable = true;
        public bool IsEnable
        {
            get { return _IsEnable; }
            set { _IsEnable = value; }
        }

        /// <summary>
        /// Column within the plate, e.g. WellIndex 13 on a 12-column plate gives column 1; throws
        /// when no Plate was set.
        /// </summary>
        public int ColCount
        {
            get
            {
                if (Plate == null)
                {
                    throw new ArgumentNullException("Plate");
                }
                return Well.WellIndex % Plate.PlateType.ColumnCount;
            }
        }

        private bool _IsOmit = false;
        public bool IsOmit
        {
            get { return _IsOmit; }
            set { _IsOmit = value; OnPropertyChanged("IsOmit"); }
        }

        private bool _IsInclude = false;  //用于定性判读原始读数未封顶的WELL
        public bool IsInclude
        {
            get { return _IsInclude; }
            set { _IsInclude = value; OnPropertyChanged("IsInclude"); }
        }

        /// <summary>
        /// Row within the plate, e.g. WellIndex 13 on a 12-column plate gives row 1.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (Plate == null)
                {
                    throw new ArgumentNullException("Plate");
                }
                return Well.WellIndex / Plate.PlateType.ColumnCount;
            }
        }

        /// <summary>
        /// 根据通道获取化验项
        /// </summary>
        /// <param name="c">通道</param>
        /// <returns></returns>
        public TargetSelectViewModel GetTargetWithChannel(int c)
        {
            // Returns the first target whose dye the experiment's dye collection maps to channel
            // c, or null when none does.
            foreach (var t in Targets)
            {
                if (_experiment.Dye_Collection.GetChannelByDye(t.DyeName) == c)
                {
                    return t;
                }
            }
            return null;
        }

        private ObservableCollection<TargetSelectViewModel> _Targets = new ObservableCollection<TargetSelectViewModel>();

        public WellViewModel(Well well, ExperimentViewModel exp, SampleViewModel spvm)
        {
            this.Well = well;
            if (well.Plate != null)
            {
                Plate = well.Plate;
            }

            this._experiment = exp.Experiment;
            this._experimentViewModel = exp;
            // Assigned through the Sample setter, so a null sample clears the model well's
            // SampleId and a given one overwrites it.
            this.Sample = spvm;

            //颜色
            if (well != null)
                WellColor = PellaRa.BridaRa.View.Commons.Util.ColorHelper.DrawingColor2MediaColor(ColorTables.GetWellColor(well.WellIndex));
            if (well != null)
            {
                foreach (var detectorTask in well.Tasks)
                {
                    foreach (var assay in detectorTask.AssayTasks)
                    {
                        // A detector entry matches on detector name and on assay equality through
                        // AreEqual; each assay task yields one target.
                        var detector = _experimentViewModel.BaseInfoViewModel.Detectors.FirstOrDefault(d => detectorTask.DetectorName == d.Detector.Name
                                && d.Assay.AreEqual(assay.Assay));
                        if (detector == null)
                        {
                            // Any task without a matching entry stops construction with this
                            // exception.
                            throw new ArgumentNullException($"找不到相应化验项!");
                        }
                        TargetSelectViewModel tsvm = new TargetSelectViewModel(detector);
                        tsvm.TaskType = assay.TaskType;
                        // TaskType is assigned first because the Quantity setter keeps a
                        // concentration only for standards and positive controls.
                        tsvm.Quantity = assay.KnownConcentration;
                        tsvm.Well = this;
                        Targets.Add(tsvm);
                    }
                }
            }
        }

        /// <summary>
        /// Re-raises sample changes under this class's names; a change of the sample's Color
        /// surfaces as SampleColor.
        /// </summary>
        private void Sample_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SampleId")
            {
                OnPropertyChanged("SampleId");
            }
            else if (e.PropertyName == "SampleName")
            {
                OnPropertyChanged("SampleName");
            }
            else if (e.PropertyName == "Color")
            {
                OnPropertyChanged("SampleColor");
            }
        }

        /// <summary>
        /// Set in the constructor from a color table by well index; the setter raises no
        /// notification.
        /// </summary>
        private Color _wellColor;
        public Color WellColor
        {
            get
            {
                return _wellColor;
            }

            set
            {
                _wellColor = value;
            }
        }

        public int WellIndex { get { return Well.WellIndex; } }

        private string _wellName;
        public string WellName
        {
            // Falls back to the model well's name while no name is set or the set name is empty.
            get { if (string.IsNullOrEmpty(_wellName)) return Well.Name; else return _wellName; }
            set
            {
                _wellName = value;
            }
        }

        private SampleViewModel _sample;
        public ObservableCollection<TargetSelectViewModel> Targets
        {
            get
            {
                return _Targets;
            }
        }

        public SampleViewModel Sample
        {
            get
            {
                return _sample;
            }

            // Unsubscribes from the previous sample before subscribing to the new one, so a
            // replaced sample no longer raises changes here.
            set
            {
                if (_sample != null)
                {
                    _sample.PropertyChanged -= Sample_PropertyChanged;
                }
                _sample = value;
                if (_sample != null)
                {
                    Sample.PropertyChanged += Sample_PropertyChanged;
                    this.Well.SampleId = this._sample.SampleId;
                }
                else
                {
                    this.Well.SampleId = null;
                }

                OnPropertyChanged("Sample");
                OnPropertyChanged("SampleId");
                OnPropertyChanged("SampleName");
            }
        }

        public string SampleName
        {
            get
            {
                if (Sample == null) return null;
                return Sample.SampleName;
            }
        }

        public Color SampleColor
        {
            get
            {
                if (Sample == null) return Colors.LightGray;
                return Sample.Color;
            }
        }

        /// <summary>
        /// LightGray for a disabled well, Transparent otherwise.
        /// </summary>
        public Color WellBackgroundColor
        {
            get
            {
                if (!this._IsEnable)
                {
                    return Colors.LightGray;
                }
                else
                    return Colors.Transparent;
            }
        }

        public string SampleId
        {
            get
            {
                if (Sample == null) return null;
                return Sample.SampleId;
            }
        }

        private Color _SelectWellBgColor;

        public Color SelectWellBgColor
        {
            get { return _SelectWellBgColor; }
            set { _SelectWellBgColor = value; OnPropertyChanged("SelectWellBgColor"); }
        }

        /// <summary>
        /// newIdx must lie within 0–255, since it is cast to byte before it becomes the new well's
        /// index. The constructor builds targets from the copied tasks, but these are then cleared
        /// and replaced by clones of this well's current targets, each pointing at the new well.
        /// The sample view model is shared, not copied.
        /// </summary>
        public WellViewModel Clone(int newIdx)
        {
            //深拷贝Well
            var newWell = cloneWell(Well, (byte)newIdx);

            WellViewModel result = new WellViewModel(newWell, _experimentViewModel, Sample);
            result.WellName = this.WellName;

            result.Plate = this.Plate;
            result.Targets.Clear();
            foreach (var t in Targets)
            {
                result.Targets.Add(t.Clone(result));
            }
            return result;
        }

        //深拷贝Tasks
        private Well cloneWell(Well oldWell, short newWellIndex)
        {
            Well well = new Well(newWellIndex) { SampleId = oldWell.SampleId };
            foreach (var t in oldWell.Tasks.DeepClone())
            {
                well.Tasks.Add(t);
            }
            return well;
        }

        /// <summary>
        /// 清除样品信息
        /// </summary>
        public void Clear()
        {
            Targets.Clear();
            Sample = null;
        }

        /// <summary>
        /// IsEnable raises nothing when set, so call this afterwards to have WellBackgroundColor
        /// read again.
        /// </summary>
        public void NoticeColor()
        {
            OnPropertyChanged("WellBackgroundColor");
        }
    }
}
