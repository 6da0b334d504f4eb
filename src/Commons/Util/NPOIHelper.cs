/*
 * Exports DataTables to .xls workbooks using NPOI's HSSF model. Each Render method builds a new
 * workbook and adds one sheet per table, dye or run-program block. It writes header captions and
 * data rows, and passes data values through CellStyleOutput, which stores numeric-looking strings
 * as numbers and everything else as text. The workbook is serialized into a MemoryStream and
 * copied to disk only when IsFileInUse reports the target as free. If the file is locked, the
 * method returns without writing or reporting anything.
 */
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System;
using NPOI.SS.Util;
using System.Text.RegularExpressions;
using System.Linq;
using NPOI.POIFS.FileSystem;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.Models;
namespace PellaRa.BridaRa.View.Commons.Util
{
    public class NPOIHelper
    {
        /// <summary> 
        /// 判断文件是否被打开
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>true 是被打开</returns>
        public static bool IsFileInUse(string fileName)
        {
            // Starts as true, so any failure to open an existing file, whether a lock or an access
            // error, counts as in use.
            bool inUse = true;

            if (File.Exists(fileName))
            {
                FileStream fileStream = null;

                // Opening with FileShare.None succeeds only if no other handle has the file open,
                // which is the whole test; the stream is closed straight away in finally.
                try
                {
                    //File文件已存在
                    fileStream = new FileStream(fileName, FileMode.Open, System.IO.FileAccess.Read,
                        System.IO.FileShare.None);

                    inUse = false;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message.ToString());
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
                return inUse; //inUse=false 指没有被打开            
            }
            else
            {
                // A missing file is reported as not in use, which lets the Render methods go on to
                // create it.
                return false;
            }
        }
        private void CellStyleOutput(ICell cell, string data)
        {
            // Accepts an optional minus sign, digits, and an optional dot with optional digits.
            // For example, "12", "-3.5" and "7." become numeric cells, while ".5", "1e3", "1,000"
            // and "" stay text.
            string pattern = @"^-?\d+\.?\d*$";

            if (Regex.IsMatch(data, pattern))
            {
                //是数字                 
                cell.SetCellValue(Convert.ToDouble(data));
            }
            else
            {
                ///不是数字                 
                cell.SetCellValue(data.ToString());
            }
        }
        /// <summary>
        /// Writes one sheet per entry of dyeNames, named after the dye, from the first table whose
        /// TableName equals that name. Each dye name must match a table, otherwise table is null
        /// when its columns are read. The result is saved as filePath combined with worksheet plus
        /// ".xls".
        /// </summary>
        public void RenderToExcel(List<DataTable> tables, string worksheet, List<string> dyeNames, string filePath)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            DataTable table = null;

            HSSFWorkbook workbook = new HSSFWorkbook();
            ICellStyle headerStyle = workbook.CreateCellStyle();
            ICellStyle headSeqStyl = workbook.CreateCellStyle();
            headerStyle.BorderBottom = BorderStyle.Thin;
            headerStyle.FillForegroundColor = HSSFColor.LightCornflowerBlue.Index;
            headerStyle.FillPattern = FillPattern.SolidForeground;

            headSeqStyl.BorderBottom = BorderStyle.Thin;
            headSeqStyl.BorderRight = BorderStyle.Thin;
            headSeqStyl.FillForegroundColor = HSSFColor.BlueGrey.Index;
            headSeqStyl.FillPattern = FillPattern.SolidForeground;

            foreach (string dyeName in dyeNames)
            {
                ISheet sheet = workbook.CreateSheet(dyeName);
                table = tables.Where(x => x.TableName == dyeName).FirstOrDefault();

                IRow headerRow = sheet.CreateRow(0);
                // NPOI widths are in 1/256 of a character. So 350 is a sequence column about 1.4
                // characters wide and 1500 is about 5.9 characters per data column. The loop runs
                // to Columns.Count inclusive, so the blank cell added after each row is sized too.
                sheet.SetColumnWidth(0, 350);
                for (int j = 1; j <= table.Columns.Count; j++)
                {
                    sheet.SetColumnWidth(j, 1500);
                }
                headerRow.RowStyle = headerStyle;
                foreach (DataColumn item in table.Columns)
                {
                    ICell cell = headerRow.CreateCell(item.Ordinal);
                    // Column 0 holds the row sequence, so its header stays blank with the
                    // blue-grey style; every other column shows its Caption.
                    if (item.Ordinal < 1)
                    {
                        cell.SetCellValue("");
                        cell.CellStyle = headSeqStyl;
                    }
                    else if (item.Ordinal >= 1)
                    {
                        cell.SetCellValue(item.Caption);
                        cell.CellStyle = headerStyle;
                    }
                }
                int RowCount = 1;
                foreach (DataRow row in table.Rows)
                {
                    IRow dataRow = sheet.CreateRow(RowCount);

                    foreach (DataColumn column in table.Columns)
                    {
                        ICell dataRowTest = dataRow.CreateCell(column.Ordinal);
                        if (column.Ordinal < 1)
                        {
                            // A new style object is created for the column-0 cell of every row; it
                            // repeats headerStyle's fill but uses a right border instead of a
                            // bottom one.
                            ICellStyle headerStyle1 = workbook.CreateCellStyle();
                            headerStyle1.FillForegroundColor = HSSFColor.LightCornflowerBlue.Index;
                            headerStyle1.FillPattern = FillPattern.SolidForeground;
                            headerStyle1.BorderRight = BorderStyle.Thin;
                            dataRowTest.CellStyle = headerStyle1;
                        }
                        CellStyleOutput(dataRowTest, row[column].ToString());
                    }
                    // Adds an empty cell just past the last table column on every data row.
                    dataRow.CreateCell(table.Columns.Count).SetCellValue("");
                    RowCount++;
                }
                // Rewinding to position 0 makes the next dye's pass serialize the workbook again
                // from the start of the same stream.
                workbook.Write(memoryStream);
                memoryStream.Flush();
                memoryStream.Position = 0;
            }

            // Path.Combine and then ".xls": filePath "C:\out" with worksheet "Run1" gives
            // "C:\out\Run1.xls".
            string file = Path.Combine(filePath, worksheet) + ".xls";
            // When the file is held open elsewhere, the export is dropped silently; the method is
            // void and throws nothing for it.
            if (!IsFileInUse(file))
            {
                using (FileStream fs = System.IO.File.Create(file))
                {
                    byte[] data = memoryStream.ToArray();
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    data = null;
                }
            }
        }

        /// <summary>
        /// Renders plate-layout sheets, one per dye, where each plate row spans several sheet rows.
        /// The layout is chosen by comparing worksheet with the experiment name, a hyphen, and the
        /// localized PlateView8 or PlateView12 text. PlateView8 uses four sheet rows per plate row
        /// (Content, Sample, Peak1, Peak2); PlateView12 uses three (Content, Sample, QuantCt).
        /// </summary>
        public void RenderPlateToExcel(List<DataTable> tables, string worksheet, List<string> dyeNames, string filePath, Experiment _exper)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            DataTable table = null;

            HSSFWorkbook workbook = new HSSFWorkbook();
            ICellStyle headerStyle = workbook.CreateCellStyle();
            ICellStyle headSeqStyl = workbook.CreateCellStyle();
            ICellStyle dataRowStyl = workbook.CreateCellStyle();
            ICellStyle itemStyl = workbook.CreateCellStyle();
            headerStyle.BorderBottom = BorderStyle.Thin;
            headerStyle.BorderRight = BorderStyle.Thin;
            headerStyle.FillForegroundColor = HSSFColor.LightCornflowerBlue.Index;
            headerStyle.FillPattern = FillPattern.SolidForeground;

            headSeqStyl.BorderBottom = BorderStyle.Thin;
            headSeqStyl.BorderRight = BorderStyle.Thin;
            headSeqStyl.FillForegroundColor = HSSFColor.BlueGrey.Index;
            headSeqStyl.FillPattern = FillPattern.SolidForeground;


            dataRowStyl.BorderRight = BorderStyle.Thin;
            IFont font = workbook.CreateFont();
            // Boldweight is set to the largest short value so text in the data and item styles is
            // bold.
            font.Boldweight = short.MaxValue;
            dataRowStyl.SetFont(font);

            // itemStyl adds a bottom border and is given to the last sheet row of each plate-row
            // group, drawing a line between groups.
            itemStyl.BorderRight = BorderStyle.Thin;
            itemStyl.BorderBottom = BorderStyle.Thin;
            IFont font1 = workbook.CreateFont();//加粗
            font1.Boldweight = short.MaxValue;
            itemStyl.SetFont(font1);

            foreach (string dyeName in dyeNames)
            {
                ISheet sheet = workbook.CreateSheet(dyeName);
                // One merged column-0 block per plate row. For an 8-row plate in PlateView8, rows
                // 1-4, 5-8 and so on up to 29-32 are merged; in PlateView12 the blocks are 1-3 up
                // to 22-24, matching the row letters written below.
                int row = _exper.Plate.PlateType.RowCount;
                int sheetRow = 1;
                if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView8))
                {
                    while (row > 0)
                    {
                        sheet.AddMergedRegion(new CellRangeAddress(sheetRow, sheetRow + 3, 0, 0));
                        sheetRow = sheetRow + 4;
                        row--;
                    }
                }
                else if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView12))
                {
                    while (row > 0)
                    {
                        sheet.AddMergedRegion(new CellRangeAddress(sheetRow, sheetRow + 2, 0, 0));
                        sheetRow = sheetRow + 3;
                        row--;
                    }
                }

                // Column 0 is set to about 3.9 characters (1000/256); the other columns keep the
                // default width.
                sheet.SetColumnWidth(0, 1000);
                table = tables.Where(x => x.TableName == dyeName).FirstOrDefault();

                IRow headerRow = sheet.CreateRow(0);
                headerRow.RowStyle = headerStyle;
                foreach (DataColumn item in table.Columns)
                {
                    ICell cell = headerRow.CreateCell(item.Ordinal);
                    // Columns 0 and 1 carry the row letter and item label, so both header cells
                    // stay blank.
                    if (item.Ordinal < 2)
                    {
                        cell.SetCellValue("");
                        cell.CellStyle = headSeqStyl;
                    }
                    else if (item.Ordinal >= 2)
                    {
                        cell.SetCellValue(item.Caption);
                        cell.CellStyle = headerStyle;
                    }
                }
                int RowCount = 1;
                foreach (DataRow tableRow in table.Rows)
                {
                    IRow dataRow = sheet.CreateRow(RowCount);
                    foreach (DataColumn column in table.Columns)
                    {
                        ICell dataRowTest = dataRow.CreateCell(column.Ordinal);

                        // In PlateView8, RowCount % 4 == 0 marks the fourth and last row of a
                        // group (4, 8, ...), which gets itemStyl; other rows get dataRowStyl.
                        // PlateView12 does the same with % 3. If the worksheet name matches
                        // neither layout, there are no merged regions and the data cells are
                        // created without values, because every CellStyleOutput call sits inside a
                        // layout branch.
                        if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView8) && RowCount % 4 == 0)
                        {
                            CellStyleOutput(dataRowTest, tableRow[column].ToString());
                            dataRowTest.CellStyle = itemStyl;
                        }
                        else if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView8))
                        {
                            CellStyleOutput(dataRowTest, tableRow[column].ToString());
                            dataRowTest.CellStyle = dataRowStyl;
                        }
                        else if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView12) && RowCount % 3 == 0)
                        {
                            CellStyleOutput(dataRowTest, tableRow[column].ToString());
                            dataRowTest.CellStyle = itemStyl;
                        }
                        else if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView12))
                        {
                            CellStyleOutput(dataRowTest, tableRow[column].ToString());
                            dataRowTest.CellStyle = dataRowStyl;
                        }
                        // Runs once per column, each time creating the blank cell at index
                        // Columns.Count that trails the row.
                        dataRow.CreateCell(table.Columns.Count).SetCellValue("");
                    }
                    // Recreating cell 0 after the column loop replaces whatever the table's first
                    // column wrote there. It holds the row letter on the first sheet row of each
                    // group and is blank elsewhere.
                    ICell cel = dataRow.CreateCell(0);
                    cel.CellStyle = headerStyle;
                    if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView8))
                    {
                        // Letters follow the group start rows 4k+1: 1, 5, 9 and so on up to 29.
                        // Only the first eight groups, A to H, get a letter.
                        switch (RowCount)
                        {
                            case 1:
                                cel.SetCellValue("A");
                                break;
                            case 5:
                                cel.SetCellValue("B");
                                break;
                            case 9:
                                cel.SetCellValue("C");
                                break;
                            case 13:
                                cel.SetCellValue("D");
                                break;
                            case 17:
                                cel.SetCellValue("E");
                                break;
                            case 21:
                                cel.SetCellValue("F");
                                break;
                            case 25:
                                cel.SetCellValue("G");
                                break;
                            case 29:
                                cel.SetCellValue("H");
                                break;
                        }

                    }
                    else if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView12))
                    {
                        // Group starts for three rows per plate row are 3k+1, from 1 (A) to 22
                        // (H).
                        switch (RowCount)
                        {
                            case 1:
                                cel.SetCellValue("A");
                                break;
                            case 4:
                                cel.SetCellValue("B");
                                break;
                            case 7:
                                cel.SetCellValue("C");
                                break;
                            case 10:
                                cel.SetCellValue("D");
                                break;
                            case 13:
                                cel.SetCellValue("E");
                                break;
                            case 16:
                                cel.SetCellValue("F");
                                break;
                            case 19:
                                cel.SetCellValue("G");
                                break;
                            case 22:
                                cel.SetCellValue("H");
                                break;
                        }
                    }

                    // Cell 1 is also recreated and gets its label from the row's position in its
                    // group. With four rows, 5 % 4 = 1 gives Content, 6 gives Sample, 7 gives
                    // Peak1, and 8 % 4 = 0 gives Peak2.
                    ICell cell = dataRow.CreateCell(1);
                    cell.CellStyle = headerStyle;
                    if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView8))
                    {
                        switch (RowCount % 4)
                        {
                            case 1:
                                cell.SetCellValue(I18nHelper.GetMessage("Export.Content"));
                                break;
                            case 2:
                                cell.SetCellValue(I18nHelper.GetMessage("Export.Sample"));
                                break;
                            case 3:
                                cell.SetCellValue(I18nHelper.GetMessage("Export.Peak1"));
                                break;
                            case 0:
                                cell.SetCellValue(I18nHelper.GetMessage("Export.Peak2"));
                                break;
                        }

                    }
                    else if (worksheet == _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.PlateView12))
                    {
                        switch (RowCount % 3)
                        {
                            case 1:
                                cell.SetCellValue(I18nHelper.GetMessage("Export.Content"));
                                break;
                            case 2:
                                cell.SetCellValue(I18nHelper.GetMessage("Export.Sample"));
                                break;
                            case 0:
                                cell.SetCellValue(I18nHelper.GetMessage("Export.QuantCt"));
                                break;
                        }
                    }

                    RowCount++;
                }
                workbook.Write(memoryStream);
                memoryStream.Flush();
                memoryStream.Position = 0;
            }

            // Uses the same file naming and in-use check as the dye-sheet export.
            string file = System.IO.Path.Combine(filePath, worksheet) + ".xls";
            if (!NPOIHelper.IsFileInUse(file))
            {
                using (FileStream fs = System.IO.File.Create(file))
                {
                    byte[] data = memoryStream.ToArray();
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    data = null;
                }
            }
        }


        /// <summary>
        /// table转换成excel表
        /// </summary>
        /// <param name="table">要导出的DataTable</param>
        /// <param name="worksheet">Excel工作表名称</param>
        /// <param name="filePath">保存Excel的完整路径</param>
        public void RenderToExcel(DataTable table, string worksheet, string filePath)
        {
            // Single-sheet version of the dye export: the sheet is named worksheet and uses the
            // same header, sequence-column and trailing-cell layout.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            // The using block disposes the caller's DataTable when the export ends, so the table
            // must not be used afterwards.
            using (table)
            {
                HSSFWorkbook workbook = new HSSFWorkbook();
                ISheet sheet = workbook.CreateSheet(worksheet);
                IRow headerRow = sheet.CreateRow(0);
                ICellStyle headerStyle = workbook.CreateCellStyle();//定义表头样式
                ICellStyle headSeqStyl = workbook.CreateCellStyle();//定义表头样式
                headerStyle.BorderBottom = BorderStyle.Thin;
                headerStyle.FillForegroundColor = HSSFColor.LightCornflowerBlue.Index;
                headerStyle.FillPattern = FillPattern.SolidForeground;

                headSeqStyl.BorderBottom = BorderStyle.Thin;
                headSeqStyl.BorderRight = BorderStyle.Thin;
                headSeqStyl.FillForegroundColor = HSSFColor.BlueGrey.Index;
                headSeqStyl.FillPattern = FillPattern.SolidForeground;

                // Only column 0 is narrowed here; data columns keep the default width, unlike in
                // the per-dye export.
                sheet.SetColumnWidth(0, 350);
                headerRow.RowStyle = headerStyle;
                //写入表头
                foreach (DataColumn item in table.Columns)
                {
                    ICell cell = headerRow.CreateCell(item.Ordinal);
                    if (item.Ordinal < 1)
                    {
                        cell.SetCellValue("");
                        cell.CellStyle = headSeqStyl;
                    }
                    else if (item.Ordinal >= 1)
                    {
                        cell.SetCellValue(item.Caption);
                        cell.CellStyle = headerStyle;
                    }
                }

                //写入数据
                int rowIndex = 1;
                foreach (DataRow row in table.Rows)
                {
                    IRow dataRow = sheet.CreateRow(rowIndex);

                    foreach (DataColumn column in table.Columns)
                    {
                        ICell dataRowTest = dataRow.CreateCell(column.Ordinal);

                        if (column.Ordinal < 1)
                        {
                            ICellStyle headerStyle1 = workbook.CreateCellStyle();
                            headerStyle1.BorderRight = BorderStyle.Thin;
                            headerStyle1.FillForegroundColor = HSSFColor.LightCornflowerBlue.Index;
                            headerStyle1.FillPattern = FillPattern.SolidForeground;
                            dataRowTest.CellStyle = headerStyle1;
                        }
                        CellStyleOutput(dataRowTest, row[column].ToString());
                    }
                    dataRow.CreateCell(table.Columns.Count).SetCellValue("");
                    rowIndex++;
                }

                workbook.Write(memoryStream);
                memoryStream.Flush();
                memoryStream.Position = 0;

                string file = Path.Combine(filePath, worksheet) + ".xls";
                if (!IsFileInUse(file))
                {
                    using (FileStream fs = System.IO.File.Create(file))
                    {
                        byte[] data = memoryStream.ToArray();
                        fs.Write(data, 0, data.Length);
                        fs.Flush();
                        data = null;
                    }
                }
            }
        }
        /// <summary>
        /// 导出DataTable到Excel
        /// 导出内容：导出方式（Scan/Melt/Result），
        /// </summary>
        /// <param name="tables">Excel中的表格</param>
        /// <param name="dicDetectors">各个导出方式下的染料对应的检测器</param>
        /// <param name="dicRunProgram">各个导出方式下的运行程序</param>
        /// <param name="exportPath">导出文件名</param>        
        public void RenderToExcel(List<DataTable> tables, Dictionary<string, string> dicDetectors, Dictionary<DataTable, List<string>> dicRunProgram, string exportPath)
        {
            // Builds one sheet per table in list order and lays it out by TableName. ScanN stacks
            // run-program blocks, Step puts detector pairs above the table, and MeltPT has no
            // caption row. Any other table gets a caption row plus data. The file is saved as
            // exportPath with ".xls" appended.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

            HSSFWorkbook workbook = new HSSFWorkbook();
            //写每一张表的数据
            foreach (DataTable table in tables)
            {
                ISheet sheet = workbook.CreateSheet(table.TableName);
                //添加检测器和染料名称
                if (table.TableName == I18nHelper.GetEnumText(ExperExportItems.ScanN))
                {
                    int rowIndex = 0;
                    // The ScanN table supplies only the sheet name; its content comes from
                    // dicRunProgram. Each entry becomes an info row, a caption row, then its data
                    // rows, followed by one empty row. A three-row table starting at rowIndex 0
                    // fills rows 0-4, and the next block starts at 6.
                    for (int i = 0; i < dicRunProgram.Count; i++)
                    {
                        KeyValuePair<DataTable, List<string>> kv = dicRunProgram.ElementAt(i);
                        IRow row = sheet.CreateRow(rowIndex);
                        IRow header = sheet.CreateRow(rowIndex + 1);
                        if (kv.Value.Count() == 2)
                        {
                            row.CreateCell(0).SetCellValue(kv.Value[0]);
                            row.CreateCell(1).SetCellValue(kv.Value[1]);
                        }
                        else if (kv.Value.Count() == 4)
                        {
                            row.CreateCell(0).SetCellValue(kv.Value[0]);
                            row.CreateCell(1).SetCellValue(kv.Value[1]);
                            row.CreateCell(2).SetCellValue(kv.Value[2]);
                            row.CreateCell(3).SetCellValue(Convert.ToDouble(kv.Value[3]));
                        }
                        //写入表头
                        foreach (DataColumn item in kv.Key.Columns)
                            header.CreateCell(item.Ordinal).SetCellValue(item.Caption);

                        int r = rowIndex + 2;
                        foreach (DataRow row1 in kv.Key.Rows)
                        {
                            IRow dataRow = sheet.CreateRow(r);
                            foreach (DataColumn column in kv.Key.Columns)
                            {
                                ICell dataRowTest = dataRow.CreateCell(column.Ordinal);
                                CellStyleOutput(dataRowTest, row1[column].ToString());
                            }
                            r++;
                        }
                        rowIndex = r + 1;
                    }
                }
                else
                {
                    IRow headerRow;

                    if (table.TableName == I18nHelper.GetEnumText(ExperExportItems.Step))
                    {
                        string[,] a = new string[dicDetectors.Count, 2];
                        // Step sheet: rows 0 to n-1 hold each detector key and value. With three
                        // detectors, the caption row is row 3 and data starts at row 4.
                        for (int i = 0; i < dicDetectors.Count; i++)
                        {
                            KeyValuePair<string, string> dicDetector = dicDetectors.ElementAt(i);
                            IRow dataRow = sheet.CreateRow(i);
                            dataRow.CreateCell(0).SetCellValue(dicDetector.Key);
                            dataRow.CreateCell(1).SetCellValue(dicDetector.Value);
                        }
                        headerRow = sheet.CreateRow(dicDetectors.Count);
                    }
                    else
                    {
                        headerRow = sheet.CreateRow(0);
                    }

                    // MeltPT gets no captions; its data starts at row 0 and recreates that row
                    // over the empty header row created above.
                    if (table.TableName != I18nHelper.GetEnumText(ExperExportItems.MeltPT))
                    {
                        //写入表头
                        foreach (DataColumn item in table.Columns)
                            headerRow.CreateCell(item.Ordinal).SetCellValue(item.Caption);
                    }

                    int rowInde;

                    if (table.TableName == I18nHelper.GetEnumText(ExperExportItems.Step))
                    {
                        rowInde = dicDetectors.Count + 1;
                    }
                    else if (table.TableName == I18nHelper.GetEnumText(ExperExportItems.MeltPT))
                    {
                        rowInde = 0;
                    }
                    else
                    {
                        rowInde = 1;
                    }
                    //写入数据
                    foreach (DataRow row in table.Rows)
                    {
                        IRow dataRow = sheet.CreateRow(rowInde);
                        foreach (DataColumn column in table.Columns)
                        {
                            ICell dataRowTest = dataRow.CreateCell(column.Ordinal);
                            CellStyleOutput(dataRowTest, row[column].ToString());
                        }
                        rowInde++;
                    }
                    workbook.Write(memoryStream);
                    memoryStream.Flush();
                    memoryStream.Position = 0;
                }
            }
            // The stage-block sheet is not written inside the loop, so the whole workbook is written
            // once more: a run-program sheet that comes last would otherwise be lost.
            workbook.Write(memoryStream);
            // Appends ".xls" to the given path, unlike RenderLogToExcel, which uses exportPath as
            // given.
            string file = exportPath + ".xls";
            if (!IsFileInUse(file))
            {
                using (FileStream fs = System.IO.File.Create(file))
                {
                    byte[] data = memoryStream.ToArray();
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    data = null;
                }
            }
        }
        /// <summary>
        /// Plain multi-sheet export with no styles: one sheet per table named by TableName,
        /// captions in row 0 and data from row 1. exportPath is used unchanged, so the caller
        /// supplies any extension.
        /// </summary>
        public void RenderLogToExcel(List<DataTable> tables, string exportPath)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

            HSSFWorkbook workbook = new HSSFWorkbook();
            //写每一张表的数据
            foreach (DataTable table in tables)
            {
                ISheet sheet = workbook.CreateSheet(table.TableName);
                //写入表头
                IRow headerRow = sheet.CreateRow(0);
                foreach (DataColumn item in table.Columns)
                    headerRow.CreateCell(item.Ordinal).SetCellValue(item.Caption);
                int rowIndex = 1;
                //写入数据
                foreach (DataRow row in table.Rows)
                {
                    IRow dataRow = sheet.CreateRow(rowIndex);
                    foreach (DataColumn column in table.Columns)
                    {
                        ICell dataRowTest = dataRow.CreateCell(column.Ordinal);
                        // Log values also go through CellStyleOutput, so numeric-looking text such
                        // as "0012" is stored as the number 12.
                        CellStyleOutput(dataRowTest, row[column].ToString());
                    }
                    rowIndex++;
                }
                workbook.Write(memoryStream);
                memoryStream.Flush();
                memoryStream.Position = 0;
            }
            string file = exportPath;
            if (!IsFileInUse(file))
            {
                using (FileStream fs = System.IO.File.Create(file))
                {
                    byte[] data = memoryStream.ToArray();
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    data = null;
                }
            }
        }
    }
}
