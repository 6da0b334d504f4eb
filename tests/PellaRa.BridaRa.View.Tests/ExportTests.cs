using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using PellaRa.BridaRa.View.Controllers.DataProvider;
using PellaRa.BridaRa.View.ViewModels;
using Xunit;

namespace PellaRa.BridaRa.View.Tests
{
    public class ExportTests
    {
        private static string TempPath(string ext)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);
        }

        [Fact]
        public void LogExportWithNoEntriesWritesOnlyTheHeaders()
        {
            string path = TempPath(".xls");

            new DefaultLogExcelServiceImpl().ExportCommonLogData(new List<AppLogModel>(), path);

            using (var stream = File.OpenRead(path))
            {
                var sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                Assert.Equal(0, sheet.LastRowNum);
                Assert.Equal("End Time", sheet.GetRow(0).GetCell(5).StringCellValue);
            }
        }

        [Fact]
        public void ExportToALockedFileLeavesItUntouched()
        {
            string path = TempPath(".xls");
            File.WriteAllText(path, "old");

            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                new DefaultLogExcelServiceImpl().ExportCommonLogData(new List<AppLogModel>(), path);
            }

            Assert.Equal("old", File.ReadAllText(path));
        }
    }
}
