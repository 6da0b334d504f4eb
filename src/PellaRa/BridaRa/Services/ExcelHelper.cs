using System;
using System.Collections.Generic;
using System.Data;

namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// Writes worksheets cell by cell.
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// A1-style column letters: 1 gives A.
        /// </summary>
        public static string IntToLetter(int column)
        {
            throw new NotImplementedException();
        }

        public void AddWorksheet(string name)
        {
            throw new NotImplementedException();
        }

        public void AddWorksheet(string name, bool flag)
        {
            throw new NotImplementedException();
        }

        public void DataTableToExcel(DataTable dt, int top, int left, bool withHeader, Dictionary<int, string> formats)
        {
            throw new NotImplementedException();
        }

        public void DictionaryToExcel(Dictionary<string, string> dict, int top, int left)
        {
            throw new NotImplementedException();
        }

        public void ArrayToExcel(string[,] data, int top, int left)
        {
            throw new NotImplementedException();
        }

        public void FreezePanes(string cell)
        {
            throw new NotImplementedException();
        }

        public void AutoFit()
        {
            throw new NotImplementedException();
        }
    }
}
