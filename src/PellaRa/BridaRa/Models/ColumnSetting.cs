using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// The sample columns of an experiment.
    /// </summary>
    public class ColumnSetting
    {
        public IEnumerable<ColumnDef> GetSampleColumns()
        {
            throw new NotImplementedException();
        }
    }
}
