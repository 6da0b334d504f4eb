/*
 * Checks two Excel export helpers: the log export, whose sheet is read back with NPOI, and
 * CComparer, which orders wells column by column.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.Controllers.DataProvider;
using PellaRa.BridaRa.View.ViewModels;
using Xunit;

namespace PellaRa.BridaRa.View.Tests
{
    public class DataProviderTests
    {
        [Fact]
        public void LogExportWritesLocalizedHeadersAndOneRowPerEntry()
        {
            var logs = new List<AppLogModel>
            {
                new AppLogModel(new OperatorLog { UserName = "alice", OperatorType = (int)OperatorType.Login, OperatorItem = "OK", StartTime = "10:00", EndTime = "10:01" }),
                new AppLogModel(new OperatorLog { UserName = "bob", OperatorType = (int)OperatorType.ExportData, OperatorItem = "Failed", StartTime = "11:00", EndTime = "11:02" })
            };
            // A random temp file name keeps test runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");

            new DefaultLogExcelServiceImpl().ExportCommonLogData(logs, path);

            using (var stream = File.OpenRead(path))
            {
                var sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                Assert.Equal("Operation Log", sheet.SheetName);
                Assert.Equal("User Name", sheet.GetRow(0).GetCell(1).StringCellValue);
                // LastRowNum is 0-based: the header is row 0, and the two logs fill rows 1 and 2.
                Assert.Equal(2, sheet.LastRowNum);
                Assert.Equal("bob", sheet.GetRow(2).GetCell(1).StringCellValue);
                // The stored OperatorType number comes out as its localized name.
                Assert.Equal("Export Data", sheet.GetRow(2).GetCell(3).StringCellValue);
            }
        }

        [Fact]
        public void ColumnComparerOrdersWellsColumnByColumn()
        {
            var plate = new Plate { PlateType = new PlateType(2, 3) };
            var wells = Enumerable.Range(0, 6).Select(i => new Well((short)i) { Plate = plate }).ToList();

            wells.Sort(new DefaultExcelServiceImpl.CComparer());

            // On a 2x3 plate, indices run across each row (A1 A2 A3 = 0 1 2, B1 B2 B3 = 3 4 5), so
            // column order is 0, 3, 1, 4, 2, 5 and index 3 is named B1.
            Assert.Equal(new short[] { 0, 3, 1, 4, 2, 5 }, wells.Select(w => w.WellIndex));
            Assert.Equal("B1", wells[1].Name);
        }
    }
}
