/*
 * Arranges an experiment's plate wells into rows of eight WellViewModel items for display, linking
 * each well to its sample view model by sample id. Init walks Plate.Wells in order. It opens a new
 * row at each index that is a multiple of ColumnCount and appends that row to this collection when
 * the row's last column arrives. GetWellByIndex maps a flat well index back into that row and
 * column layout. The parameterless constructor leaves the collection empty and the experiment
 * null.
 */
using System.Collections.ObjectModel;
using System.Linq;

using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Events;
using PellaRa.BridaRa.View.Models.Models;


namespace PellaRa.BridaRa.View.Models.ViewModels
{
    /// <summary>
    /// 板子显示数据
    /// </summary>
    public class PadPlateViewModel : ObservableCollection<RowWellViewModel>
    {
        /// <summary>
        /// 实验对象
        /// </summary>
        private Experiment _experiment;
        public Experiment Experiment
        {
            get { return _experiment; }
        }

        private ExperimentViewModel _experimentViewModel;

        public ExperimentViewModel ExperimentViewModel
        {
            get { return _experimentViewModel; }
        }

        /// <summary>
        /// 默认构造
        /// </summary>
        public PadPlateViewModel(ExperimentViewModel evm)
        {
            // Both fields must be set before Init, which reads the plate from the experiment and
            // the samples from the view model.
            _experiment = evm.Experiment;
            _experimentViewModel = evm;

            Init();
        }

        /// <summary>
        /// 予留构造
        /// 设计时支持
        /// </summary>
        public PadPlateViewModel()
        {
        }

        /// <summary>
        /// 硬编码类
        /// 。！！。
        /// </summary>
        private void Init2()
        {
            RowWellViewModel rwvm = null;
            foreach (Well well in _experiment.Plate.Wells)
            {
                SampleViewModel sampleViewModel = null;
                if (!string.IsNullOrEmpty(well.SampleId))
                    sampleViewModel = ExperimentViewModel.SampleInfoViewModel.Samples.FirstOrDefault(s => s.SampleId == well.SampleId);


                if (well.WellIndex % 8 != 0)
                {
                    rwvm.RowWells.Add(new WellViewModel(well, _experimentViewModel, sampleViewModel));
                    if (well.WellIndex % 8 == 7)
                        this.Add(rwvm);
                }
                else
                {
                    rwvm = new RowWellViewModel();
                    rwvm.RowWells.Add(new WellViewModel(well, _experimentViewModel, sampleViewModel));
                }
            }
        }


        /// <summary>
        /// Example: idx 13 with 8 columns gives row 1, column 5. The row must already have been
        /// added by Init.
        /// </summary>
        public WellViewModel GetWellByIndex(int idx)
        {
            int rowIdx = idx / ColumnCount;
            int columnIdx = idx % ColumnCount;

            return this[rowIdx].RowWells[columnIdx];
        }

        public int ColumnCount
        {
            get { return 8; }
        }
        public int RowCount
        {
            get { return 6; }
        }

        private void Init()
        {
            RowWellViewModel rwvm = null;
            foreach (Well well in _experiment.Plate.Wells)
            {
                SampleViewModel sampleViewModel = null;
                // A well with no sample id, or whose id matches no sample, gets a null sample view
                // model.
                if (!string.IsNullOrEmpty(well.SampleId))
                    sampleViewModel = ExperimentViewModel.SampleInfoViewModel.Samples.FirstOrDefault(s => s.SampleId == well.SampleId);


                // Wells must arrive in index order, starting at a multiple of ColumnCount, because
                // this branch appends to the row opened earlier.
                if (well.WellIndex % ColumnCount != 0)
                {
                    rwvm.RowWells.Add(new WellViewModel(well, _experimentViewModel, sampleViewModel));
                    // A row joins the collection only when its well in column ColumnCount - 1 is
                    // added, for example at index 7, 15 or 23.
                    if (well.WellIndex % ColumnCount == ColumnCount-1)
                        this.Add(rwvm);
                }
                else
                {
                    rwvm = new RowWellViewModel();
                    rwvm.RowWells.Add(new WellViewModel(well, _experimentViewModel, sampleViewModel));
                }
            }
        }
    }
}
