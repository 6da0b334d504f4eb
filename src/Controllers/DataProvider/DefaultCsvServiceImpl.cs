/*
 * Turns an experiment's samples into a CSV file and reads a CSV file back into new sample view
 * models. Export walks the experiment's sample columns once to build both the header row and a
 * parallel list of column keys. It then fills one record per sample by looking up each key, with
 * special handling for the id and colour columns. Import reads every row, treats the first as
 * headers and the rest as records, then maps each field to a sample member by its header.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Util;
using PellaRa.BridaRa.View.Models.ViewModels;
using SellaVia.CsvHelper;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Media;

namespace PellaRa.BridaRa.View.Controllers.DataProvider
{
    /// <summary>
    /// CSV服务的默认实现。
    /// </summary>
    public class DefaultCsvServiceImpl : ICsvService
    {
        /// <summary>
        /// The whole file is built in memory first, then written in a single call; the writer is
        /// disposed right after.
        /// </summary>
        public void ExportSampleInfo(Experiment exp, string exportPath)
        {
            CsvFile exportCsvFile = createExportCsvFile(exp);
            using (CsvWriter csvWriter = new CsvWriter())
            {
                csvWriter.WriteCsv(exportCsvFile, exportPath, Encoding.Default);
            }
        }

        #region 创建导出CsvFile
        private CsvFile createExportCsvFile(Experiment exp)
        {
            CsvFile csvFile = new CsvFile();

            //供导出用的列标识
            List<string> colKeyList = new List<string>();

            //基于样例列的列顺序创建
            IEnumerable<ColumnDef> cols = exp.ColumnSetting.GetSampleColumns();
            // Headers and colKeyList grow in step, so position i of every record lines up with
            // header i.
            foreach (ColumnDef col in cols)
            {
                // 获取当前语言本地化版本列名
                string locName = col.GetLocalizedName(null);

                //生成CSV头行
                csvFile.Headers.Add(locName);

                //记录列标识
                colKeyList.Add(col.Name);
            }

            // With no samples the file still gets its header row, just no records.
            if (exp.Sample_Collection.Count > 0)
            {
                //生成CSV每行的数据
                foreach (Sample smp in exp.Sample_Collection)
                {
                    CsvRecord rec = new CsvRecord();

                    //按照供导出用的列标识多次调用样例Get方法
                    foreach (string colKey in colKeyList)
                    {
                        //SampleId
                        if (colKey == KnownColumns.SampleId)
                        {
                            rec.Fields.Add(smp.SampleId);
                        }
                        //Color
                        else if (colKey == KnownColumns.Color)
                        {
                            //用显示色更稳妥
                            string colorValue = ColorHelper.DrawingColor2MediaColor(smp.RenderSetting.BackColor).ToString();
                            rec.Fields.Add(colorValue);
                        }
                        else
                        {
                            // Every other key, the sample name column included, goes through the
                            // sample's generic getter.
                            rec.Fields.Add(smp.Get(colKey));
                        }
                    }

                    csvFile.Records.Add(rec);
                }
            }

            return csvFile;
        }
        #endregion

        #region 创建样例信息
        public List<SampleViewModel> ImpotSampleInfo(SampleCollection oldSamples, string filePath)
        {
            CsvFile fileData = new CsvFile();

            using (CsvReader csvReader = new CsvReader(filePath, Encoding.Default))
            {
                // 行数据项集
                List<List<string>> rows = new List<List<string>>();
                // Each call advances one record, and the loop ends when the reader reports no
                // more.
                while (csvReader.ReadNextRecord())
                {
                    rows.Add(csvReader.Fields);
                }

                if (rows.Count > 0)
                {
                    // The first row becomes the header row; an empty file leaves fileData as the
                    // new CsvFile created above.
                    fileData = CreateCsvFile(rows[0], rows.Skip(1).ToList());
                }
            }

            // The reverse of the export: each record becomes a new sample, its colour parsed from the
            // WPF colour string. The headers are taken as the column keys, which a column's localized
            // name is unless one was set.
            List<string> colKeyList = fileData.Headers;
            var viewModels = new List<SampleViewModel>();
            foreach (CsvRecord rec in fileData.Records)
            {
                Sample smp = new Sample();
                // Bounding by both counts means a short row leaves later columns unset, and fields
                // beyond the last header are dropped.
                for (int i = 0; i < colKeyList.Count && i < rec.FieldCount; i++)
                {
                    // For a colour such as "#FF102030", the '#' is trimmed and FF102030 is parsed
                    // as one hex int whose bytes give alpha FF, red 10, green 20, blue 30;
                    // int.Parse throws FormatException on a field that is not hex.
                    if (colKeyList[i] == KnownColumns.SampleId)
                        smp.SampleId = rec.Fields[i];
                    else if (colKeyList[i] == KnownColumns.Color)
                        smp.RenderSetting.BackColor = System.Drawing.Color.FromArgb(int.Parse(rec.Fields[i].TrimStart('#'), NumberStyles.HexNumber));
                    else if (colKeyList[i] == KnownColumns.SampleName)
                        smp.SampleName = rec.Fields[i];
                    else
                        smp.Properties.Set(colKeyList[i], rec.Fields[i]);
                }
                // Each sample is wrapped in its view model as soon as all its fields are applied.
                viewModels.Add(new SampleViewModel(smp));
            }
            return viewModels;
        }
        /// <summary>
        /// 使用导入数据，创建新的CSV文件
        /// </summary>
        /// <param name="headers">CSV文件头数据集</param>
        /// <param name="fields">CSV文件行数据集</param>
        /// <returns>新创建的CSV文件</returns>
        private CsvFile CreateCsvFile(List<string> headers, List<List<string>> fields)
        {
            CsvFile csvFile = new CsvFile();
            //从CSV文件中获取CSV文件头
            headers.ForEach(header => csvFile.Headers.Add(header));
            // Field order within each row is kept, so position i still matches header i.
            foreach (List<string> fieldRow in fields)
            {
                CsvRecord record = new CsvRecord();
                //从CSV文件中获取将要导入的所有数据
                fieldRow.ForEach(field => record.Fields.Add(field));
                csvFile.Records.Add(record);
            }
            return csvFile;
        }
        #endregion

    }
}
