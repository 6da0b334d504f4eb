/*
 * Groups the well view models of one plate row and derives the row number from the first well's
 * index.
 */
using PellaRa.BridaRa.Models;
using System.Collections.ObjectModel;
using System.Linq;

namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public class RowWellViewModel
    {
        private ObservableCollection<WellViewModel> _rowWells = new ObservableCollection<WellViewModel>();

        public ObservableCollection<WellViewModel> RowWells
        {
            get { return _rowWells; }
        }

        /// <summary>
        /// 行号
        /// </summary>
        public int RowNumber
        {
            get
            {
                // With 8 wells in the row, index 16 gives row 2. With 4 wells the divisor is 4,
                // and any other count uses the plate type's column count. An empty row throws at
                // First().
                if (_rowWells.Count == 8)
                    return _rowWells.First().WellIndex / 8;
                else if (_rowWells.Count == 4)
                    return _rowWells.First().WellIndex / 4;
                else
                    //表示列数目: 12 or 6
                    return _rowWells.First().WellIndex / _rowWells.First().Well.Plate.PlateType.ColumnCount;
            }
        }
    }
}
