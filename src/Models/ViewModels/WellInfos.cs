/*
 * Flattens a plate into table rows: one WellInfoViewModel per target in each well, plus one
 * placeholder row without a target for each empty well unless empty wells are ignored. The
 * constructor subscribes to every well's Targets collection, and once EventActive is true,
 * additions and removals there are mirrored into the rows. A removed target drops its row, or
 * empties the well's last one; an added target fills a placeholder or is inserted among that
 * well's rows in channel order. OnTargetAddedOrDelete is raised just before a row is inserted or
 * removed, not when a placeholder is filled or emptied.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Windows.Controls;
using PellaRa.BridaRa.Models;
namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class WellInfos : ObservableCollection<WellInfoViewModel>
    {
        private List<WellViewModel> cachedWellViewModelList;
        private PlateViewModel plateViewModel;
        public event EventHandler<EventArgs> OnTargetAddedOrDelete;
        /// <summary>
        /// Built on first read from the plate's rows in row order, then reused; stays null while
        /// plateViewModel is null, and the constructor iterates it directly, so a plate is
        /// required.
        /// </summary>
        private List<WellViewModel> wellViewModelList
        {
            get
            {
                if (plateViewModel != null && cachedWellViewModelList == null)
                {
                    cachedWellViewModelList = new List<WellViewModel>();
                    foreach (RowWellViewModel rwvm in plateViewModel)
                    {
                        foreach (WellViewModel wvm in rwvm.RowWells)
                            cachedWellViewModelList.Add(wvm);
                    }
                }
                return cachedWellViewModelList;
            }
        }
        /// <summary>
        /// False by default, so target changes are ignored until a caller sets it true; rows built
        /// in the constructor do not depend on it.
        /// </summary>
        public bool EventActive = false;
        public WellInfos(PlateViewModel plateViewModel, bool ignorEmptyWell = false)
        {
            this.plateViewModel = plateViewModel;
            // Rows of one well are added back to back, and the insertion search in
            // Targets_CollectionChanged relies on that grouping.
            foreach (WellViewModel wvm in wellViewModelList)
            {
                if (wvm.Targets.Count > 0)
                {
                    foreach (TargetSelectViewModel tsvm in wvm.Targets)
                    {
                        Add(createWellTableViewModel(tsvm));
                    }
                }
                else if (!ignorEmptyWell)
                {
                    Add(createEmptyWellInfo(wvm));
                }

                wvm.Targets.CollectionChanged += Targets_CollectionChanged; //项目发生增删才触发
            }
        }

        private WellInfoViewModel createWellTableViewModel(TargetSelectViewModel target)
        {
            return new WellInfoViewModel(target);
        }

        private WellInfoViewModel createEmptyWellInfo(WellViewModel well)
        {
            return new WellInfoViewModel(well);
        }

        private void Targets_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!EventActive)
                return;
            var targetList = sender as ObservableCollection<TargetSelectViewModel>;
            // Only Remove and Add are handled; other actions, such as Reset, leave the rows as
            // they are.
            if (e.Action == NotifyCollectionChangedAction.Remove
                && e.OldItems.Count > 0)
            {
                foreach (TargetSelectViewModel item in e.OldItems)
                {
                    // A row matches the removed target by well, target name and dye name, not by
                    // instance.
                    var removeItems = this.Where(w => w.Well == item.Well
                       && w.Target != null && w.Target.TargetName == item.TargetName
                       && item.DyeName == w.Target.DyeName).ToList();
                    foreach (WellInfoViewModel wtvm in removeItems)
                    {
                        // Counted inside the loop, so each removal shrinks the count; once only
                        // one row of the well is left, that row keeps the well on the table with
                        // its Target set to null.
                        var rowsOfWell = this.Where(w => w.Well == item.Well).ToList();
                        if (rowsOfWell.Count > 1)
                        {
                            OnTargetAddedOrDelete?.Invoke(this, EventArgs.Empty);
                            Remove(wtvm);
                        }
                        else
                        {
                            wtvm.Target = null;
                        }
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (TargetSelectViewModel tsvm in e.NewItems)
                {
                    // A placeholder row of the same well is reused before any new row is inserted.
                    var item = this.FirstOrDefault(w => w.Well == tsvm.Well && w.Target == null);
                    if (item != null)
                    {
                        item.Target = tsvm;
                    }
                    else
                    {
                        //在哪一行插入
                        int idx = -1;
                        // Walks backwards through this well's rows, stepping past any with a
                        // higher channel, and inserts after the row it stops on, or before it when
                        // that row's channel is higher, so the rows stay in channel order.
                        for (int j = Count - 1; j >= 0; j--)
                        {
                            WellInfoViewModel wtvm = this[j];
                            if (wtvm.Well == tsvm.Well)
                            {
                                // At the first row the walk cannot look further back, so the new
                                // row goes before or after it by channel.
                                if (j == 0)
                                {
                                    idx = wtvm.Target.GetChannel() > tsvm.GetChannel() ? j : j + 1;
                                    break;
                                }
                                var wtvmPrev = this[j - 1];
                                // Keeps stepping back only while the current row has a higher
                                // channel and the previous row belongs to the same well. Example:
                                // a well's rows have channels 1, 2 and 4 and a channel 3 target is
                                // added; the row with 4 is passed, the row with 2 stops the walk,
                                // and the new row goes after it.
                                if (wtvm.Target.GetChannel() > tsvm.GetChannel() && wtvmPrev.Well == tsvm.Well)
                                {
                                    continue;
                                }
                                else
                                {
                                    idx = wtvm.Target.GetChannel() > tsvm.GetChannel() ? j : j + 1;
                                    break;
                                }
                            }
                        }
                        // Stays -1 when no row of this well exists, and then the target is not
                        // added to the table.
                        if (idx > -1)
                        {
                            OnTargetAddedOrDelete?.Invoke(this, EventArgs.Empty);
                            Insert(idx, createWellTableViewModel(tsvm));
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Numbers rows 1, 2, 3 and so on in list order, replacing WellNum's default of well index
        /// plus one.
        /// </summary>
        private void resetIndex()
        {
            int idx = 1;
            for (var i = 0; i < Count; i++)
            {
                var wtvm = this[i];
                wtvm.WellNum = idx++;
            }
        }
    }

    /// <summary>
    /// One table row: a well, an optional target (null for a placeholder) and result fields; every
    /// setter raises its change even when the value is the same.
    /// </summary>
    public class WellInfoViewModel : ViewModelBase
    {
        private TargetSelectViewModel _Target;
        private string _CtValue;
        private double? _CtMean;
        private double? _ConcentrationMean;
        private double? _CtSD;
        private double? _ConcentrationSD;
        private string _Quantity;
        private string _QuantityAnalysis;
        public string _Conclusion;
        private WellViewModel _well;
        public TargetSelectViewModel Target
        {
            get { return _Target; }
            set { _Target = value; OnPropertyChanged("Target"); }
        }
        public string CtValue
        {
            get { return _CtValue; }
            set { _CtValue = value; OnPropertyChanged("CtValue"); }
        }

        public double? CtMean
        {
            get { return _CtMean; }
            set
            {
                _CtMean = value;
                OnPropertyChanged("CtMean");
            }
        }

        public double? ConcentrationMean
        {
            get { return _ConcentrationMean; }
            set { _ConcentrationMean = value; OnPropertyChanged("ConcentrationMean"); }
        }

        public double? CtSD
        {
            get { return _CtSD; }
            set { _CtSD = value; OnPropertyChanged("CtSD"); }
        }

        public double? ConcentrationSD
        {
            get { return _ConcentrationSD; }
            set { _ConcentrationSD = value; OnPropertyChanged("ConcentrationSD"); }
        }

        public string Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; OnPropertyChanged("Quantity"); }
        }

        public string QuantityAnalysis
        {
            get { return _QuantityAnalysis; }
            set { _QuantityAnalysis = value; OnPropertyChanged("QuantityAnalysis"); }
        }

        public string Conclusion
        {
            get { return _Conclusion; }
            set { _Conclusion = value; OnPropertyChanged("Conclusion"); }
        }
        private ObservableCollection<string> _TemperatureList = new ObservableCollection<string>();
        public ObservableCollection<string> TemperatureList { get => _TemperatureList; set => _TemperatureList = value; }
        private ObservableCollection<string> _DerivativeList = new ObservableCollection<string>();
        public ObservableCollection<string> DerivativeList { get => _DerivativeList; set => _DerivativeList = value; }
        /// <summary>
        /// ValidPeakCount is read from TemperatureList and is not raised on its own, so call this
        /// after editing that list.
        /// </summary>
        public void FireValidPeakCountChanged()
        {
            OnPropertyChanged("ValidPeakCount");
        }

        public int ValidPeakCount => TemperatureList.Count;

        public WellViewModel Well
        {
            get { return _well; }
        }

        int _WellNum = -1;
        /// <summary>
        /// With no well given, the well is taken from the target, so the target-only constructor
        /// needs a target whose Well is set; when both are given, the passed well is used.
        /// </summary>
        public WellInfoViewModel(WellViewModel well, TargetSelectViewModel tsvm)
        {
            if (well == null)
            {
                _well = tsvm.Well;
            }
            else { _well = well; }
            _Target = tsvm;
        }
        public WellInfoViewModel(WellViewModel well) : this(well, null) { }
        public WellInfoViewModel(TargetSelectViewModel tsvm) : this(null, tsvm) { }
        public int WellNum
        {
            // -1 when there is no well; otherwise the value that was set, or WellIndex + 1 while
            // none was set (WellIndex 0 shows 1). Setting -1 returns to that default.
            get
            {
                if (Well == null)
                    return -1;
                else if (_WellNum == -1) return Well.WellIndex + 1;
                return _WellNum;
            }
            set { _WellNum = value; OnPropertyChanged("WellNum"); }
        }

        /// <summary>
        /// Also sets the row's Well.Sample to null, which through WellViewModel clears the model
        /// well's SampleId for every row sharing that well; Well must not be null.
        /// </summary>
        public void clear()
        {
            Target = null;
            Well.Sample = null;
            Quantity = null;
            CtMean = null;
            CtValue = null;
            CtSD = null;
            Conclusion = null;
            ConcentrationSD = null;
            ConcentrationMean = null;
            QuantityAnalysis = null;
        }
    }
}
