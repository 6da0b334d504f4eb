/*
 * Builds a row-by-row grid of well view models from an experiment's plate, so a view can bind rows
 * of wells. Init walks the plate's wells in order and starts a new row whenever a well index is a
 * multiple of ColumnCount. It adds that row to the collection once the last column is reached.
 * Each well is linked to the sample whose SampleId matches, if any. GetWellByIndex reverses the
 * same row-major arithmetic, and both counts come from the plate type.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.Models;
using System.Collections.ObjectModel;
using System.Linq;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class PlateViewModel : ObservableCollection<RowWellViewModel>
    {
        private Experiment _experiment;
        private ExperimentViewModel _experimentViewModel;

        public Experiment Experiment
        {
            get { return _experiment; }
        }

        public ExperimentViewModel ExperimentViewModel
        {
            get { return _experimentViewModel; }
        }

        public PlateViewModel(ExperimentViewModel evm)
        {
            _experiment = evm.Experiment;
            _experimentViewModel = evm;

            Init();
        }

        public PlateViewModel()
        {
            ;
        }

        /// <summary>
        /// 通过索引获取孔位
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        public WellViewModel GetWellByIndex(int idx)
        {
            // Row-major mapping: with 12 columns, index 26 gives row 2 and column 2. The index
            // must fall within the rows that Init built.
            var r = idx / ColumnCount;
            var c = idx % ColumnCount;

            return this[r].RowWells[c];
        }

        /// <summary>
        /// 列Column 数目
        /// </summary>
        public int ColumnCount
        {
            get { return Experiment.Plate.PlateType.ColumnCount; }
        }

        /// <summary>
        /// 行Row数目
        /// </summary>
        public int RowCount
        {
            get { return Experiment.Plate.PlateType.RowCount; }
        }

        private void Init()
        {
            RowWellViewModel rowView = null;
            foreach (var item in _experiment.Plate.Wells)
            {
                SampleViewModel sample = null;
                // A well with no SampleId gets a null sample. Otherwise it gets the first sample
                // with a matching id, or null when no sample matches.
                if (!string.IsNullOrEmpty(item.SampleId))
                    sample = ExperimentViewModel.SampleInfoViewModel.Samples.FirstOrDefault(s => s.SampleId == item.SampleId);

                // This relies on the wells arriving ordered by WellIndex from column 0, because
                // rowView is created only on a column-0 well.
                if (item.WellIndex % ColumnCount != 0)
                {
                    rowView.RowWells.Add(new WellViewModel(item, _experimentViewModel, sample));

                    // With 12 columns, index 11 gives 11 % 12 == 11 == ColumnCount - 1, so row 0
                    // is added here. A row without its last column is never added.
                    if (item.WellIndex % ColumnCount == ColumnCount - 1)
                        Add(rowView);
                }
                else
                {
                    rowView = new RowWellViewModel();
                    rowView.RowWells.Add(new WellViewModel(item, _experimentViewModel, sample));
                }
            }
        }
    }
}
