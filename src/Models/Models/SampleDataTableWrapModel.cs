using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// DataTable 用しなければならないバーを包む
    /// </summary>
    public class SampleDataTableWrapModel
    {
        string key;
        ColumnDef col;
        /// <summary>
        /// サンプル
        /// </summary>
        public Sample Sample { get; private set; }

        public SampleDataTableWrapModel(Sample sp, string key)
        {
            Sample = sp;
            this.key = key;
        }

        /// <summary>
        /// The column's name is the key, so Value is read and written under that column.
        /// </summary>
        public SampleDataTableWrapModel(Sample sp, ColumnDef col)
        {
            Sample = sp;
            this.col = col;
            this.key = col.Name;
        }

        public string Value
        {
            // Reads and writes the sample's property bag under the key given at construction.
            get { return Sample.Properties.Get(key); }
            set { Sample.Properties.Set(key, value); }
        }
    }
}
