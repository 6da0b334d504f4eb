using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Collections.Generic;
using System.Data;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Writes worksheets cell by cell. Top and left are 1-based; each call writes into the sheet
    /// added last.
    /// </summary>
    public class ExcelHelper
    {
        private readonly HSSFWorkbook _workbook = new HSSFWorkbook();
        private ISheet _sheet;

        /// <summary>
        /// A1-style column letters: 1 gives A.
        /// </summary>
        public static string IntToLetter(int column)
        {
            return CellReference.ConvertNumToColString(column - 1);
        }

        public void AddWorksheet(string name)
        {
            AddWorksheet(name, false);
        }

        /// <summary>
        /// Adds a sheet; with activate it becomes the sheet the workbook opens on.
        /// </summary>
        public void AddWorksheet(string name, bool activate)
        {
            _sheet = _workbook.CreateSheet(name);
            if (activate)
            {
                _workbook.SetActiveSheet(_workbook.GetSheetIndex(_sheet));
            }
        }

        /// <summary>
        /// Writes the table (header row first when withHeader). formats maps 1-based sheet columns
        /// to number formats; a numeric text in such a column is written as a number.
        /// </summary>
        public void DataTableToExcel(DataTable dt, int top, int left, bool withHeader, Dictionary<int, string> formats)
        {
            int row = top - 1;
            if (withHeader)
            {
                IRow headerRow = GetRow(row++);
                foreach (DataColumn column in dt.Columns)
                {
                    headerRow.CreateCell(left - 1 + column.Ordinal).SetCellValue(column.Caption);
                }
            }
            foreach (DataRow dataRow in dt.Rows)
            {
                IRow sheetRow = GetRow(row++);
                foreach (DataColumn column in dt.Columns)
                {
                    int sheetColumn = left + column.Ordinal;
                    ICell cell = sheetRow.CreateCell(sheetColumn - 1);
                    string text = dataRow[column].ToString();
                    double number;
                    string format;
                    if (formats != null && formats.TryGetValue(sheetColumn, out format) && double.TryParse(text, out number))
                    {
                        ICellStyle style = _workbook.CreateCellStyle();
                        style.DataFormat = _workbook.CreateDataFormat().GetFormat(format);
                        cell.CellStyle = style;
                        cell.SetCellValue(number);
                    }
                    else
                    {
                        cell.SetCellValue(text);
                    }
                }
            }
        }

        /// <summary>
        /// One row a pair: the key at left, the value right of it.
        /// </summary>
        public void DictionaryToExcel(Dictionary<string, string> dict, int top, int left)
        {
            int row = top - 1;
            foreach (KeyValuePair<string, string> pair in dict)
            {
                IRow sheetRow = GetRow(row++);
                sheetRow.CreateCell(left - 1).SetCellValue(pair.Key);
                sheetRow.CreateCell(left).SetCellValue(pair.Value);
            }
        }

        public void ArrayToExcel(string[,] data, int top, int left)
        {
            for (int i = 0; i < data.GetLength(0); i++)
            {
                IRow sheetRow = GetRow(top - 1 + i);
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    sheetRow.CreateCell(left - 1 + j).SetCellValue(data[i, j]);
                }
            }
        }

        /// <summary>
        /// Freezes the rows above and the columns left of an A1-style cell.
        /// </summary>
        public void FreezePanes(string cell)
        {
            CellReference reference = new CellReference(cell);
            _sheet.CreateFreezePane(reference.Col, reference.Row);
        }

        /// <summary>
        /// Fits every used column of the sheet to its content.
        /// </summary>
        public void AutoFit()
        {
            int columns = 0;
            for (int i = 0; i <= _sheet.LastRowNum; i++)
            {
                IRow row = _sheet.GetRow(i);
                if (row != null && row.LastCellNum > columns)
                {
                    columns = row.LastCellNum;
                }
            }
            for (int j = 0; j < columns; j++)
            {
                _sheet.AutoSizeColumn(j);
            }
        }

        private IRow GetRow(int index)
        {
            return _sheet.GetRow(index) ?? _sheet.CreateRow(index);
        }
    }
}
