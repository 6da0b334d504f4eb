/*
 * Checks the Excel and CSV services against one small experiment whose numbers can be worked out
 * by hand. Most tests build it with NewExperiment, run UIServiceDataProvider.Analyze, export into
 * a random temporary folder and read the .xls back with NPOI to check single cells. The export
 * overload without a trailing count writes one workbook, "Run 1.xls", in the folder; the overload
 * called with 1 writes one file per item into a subfolder "2". NewExperiment must add the raw
 * readings before AddDetector and Ramp run, since both change those readings in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services.ExperimentEditHelpers;
using PellaRa.BridaRa.View.Controllers.DataProvider;
using PellaRa.BridaRa.View.ViewModels;
using SellaVia.CsvHelper;
using Xunit;

namespace PellaRa.BridaRa.View.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Number of amplification readings in stage 1; it is also set as that stage's cycle count,
        /// which the Run Method sheet is expected to show.
        /// </summary>
        private const int Cycles = 30;
        /// <summary>
        /// Melt readings are 0.5 degrees apart, so 41 of them run from 70 to 70 + 0.5 × 40 = 90
        /// degrees.
        /// </summary>
        private const int MeltReadings = 41;
        /// <summary>
        /// Every item but the genotyping one, which needs a SNP experiment's detector settings.
        /// </summary>
        private static readonly ExperExportItems All = ExperExportHelper.GetAllExportItems().Where(i => i != ExperExportItems.SnpResult).Aggregate((a, b) => a | b);

        [Fact]
        public void CombinedWorkbookOfAQuantificationExperiment()
        {
            var exp = NewExperiment(ExperimentType.Standard);
            // Analysis runs before export so the Ct, curve and melt results exist for the result
            // sheets.
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            // Without the trailing count the whole export lands in a single workbook named after
            // the experiment.
            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, All, ExperExportWellArrangeMethod.Default, false, folder);

            var book = Read(Path.Combine(folder, "Run 1.xls"));
            var target = book.GetSheet("Target");
            // Row 0 of the Target sheet carries the run name in its second column.
            Assert.Equal("Run 1", target.GetRow(0).GetCell(1).StringCellValue);
            Assert.Equal("GeneA", target.GetRow(5).GetCell(0).StringCellValue);
            // The hold stage's block (caption, header, one step, blank row), then the cycle stage's.
            Assert.Equal(Cycles, book.GetSheet("Run Method").GetRow(4).GetCell(3).NumericCellValue);
            Assert.Equal("Liver", book.GetSheet("Sample").GetRow(1).GetCell(1).StringCellValue);
            var result = book.GetSheet("Quantification Results");
            Assert.Equal("Ct", result.GetRow(0).GetCell(4).StringCellValue);
            // The sheet is expected to hold the Ct rounded to two places, so the analysis value is
            // rounded the same way before comparing.
            Assert.Equal(Math.Round(exp.Analysis.Result.GetWcResult(0, 0).Ct, 2), result.GetRow(1).GetCell(4).NumericCellValue);
            // Stage 2 has melt readings here, so the melt sheet exists; the test that removes them
            // expects the sheet to be absent.
            Assert.NotNull(book.GetSheet("Melt Results"));
        }

        [Fact]
        public void CombinedWorkbookOfARelativeExperimentHasTheRqSheet()
        {
            var exp = NewExperiment(ExperimentType.Relative);
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, All, ExperExportWellArrangeMethod.Default, false, folder);

            var book = Read(Path.Combine(folder, "Run 1.xls"));
            // S1 is the reference sample that NewExperiment sets for a relative experiment.
            Assert.Equal("S1", book.GetSheet("Target").GetRow(3).GetCell(1).StringCellValue);
            var rq = book.GetSheet("Relative Quantification");
            var s2 = exp.Analysis.Result.RqResult.SdResults.Single(r => r.SampleId == "S2");
            // Rows are scanned from 1 to skip the header; Single requires S2 on exactly one row,
            // so GeneB, the endogenous control, is expected to have no S2 row of its own.
            var row = Enumerable.Range(1, rq.LastRowNum).Select(rq.GetRow).Single(r => r.GetCell(0).StringCellValue == "S2");
            Assert.Equal("GeneA", row.GetCell(1).StringCellValue);
            // S2's one unknown well on GeneA crosses the threshold at 18.5.
            Assert.Equal(18.5, row.GetCell(2).NumericCellValue);
            // Only two decimal places are compared against the analysis's own average for S2.
            Assert.Equal(s2.Avg, row.GetCell(6).NumericCellValue, 2);
        }

        [Fact]
        public void CtDataFileHasEachWellsCt()
        {
            var exp = NewExperiment(ExperimentType.Standard);
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            // With the trailing count, each item gets its own file in the subfolder "2", named
            // "Run 1-" plus the item's title.
            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, ExperExportItems.QuanCtData, ExperExportWellArrangeMethod.Default, false, 1, folder);

            // Rows GeneA, GeneB per well; A4 and A5 (S1) on GeneA rise from cycles 16 and 16.5.
            var sheet = Read(Path.Combine(folder, "2", "Run 1-Ct Data.xls")).GetSheetAt(0);
            // A rise of 50 a cycle meets the threshold of 25 half a cycle after the ramp start, so
            // A4 (start 16) gives 16.5 and A5 (start 16.5) gives 17; after a header and two rows
            // per well, those sit on rows 7 and 9.
            Assert.Equal(16.5, sheet.GetRow(7).GetCell(6).NumericCellValue);
            Assert.Equal(17, sheet.GetRow(9).GetCell(6).NumericCellValue);
            // Column 7 holds the mean of A4 and A5, (16.5 + 17) / 2 = 16.75, on A4's row.
            Assert.Equal(16.75, sheet.GetRow(7).GetCell(7).NumericCellValue);
        }

        [Fact]
        public void EndPointFileHasTheLastFluorescenceOfEachWellAndDye()
        {
            var exp = NewExperiment(ExperimentType.Standard);
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, ExperExportItems.EndPoint, ExperExportWellArrangeMethod.Default, false, 1, folder);

            // A4 at cycle 30: 100 + 50 * (30 - 16) on FAM, 100 + 50 * (30 - 15) on VIC.
            var sheet = Read(Path.Combine(folder, "2", "Run 1-End Point.xls")).GetSheetAt(0);
            // After the header, A4's FAM and VIC rows are rows 7 and 8, in the same
            // two-rows-per-well order as the Ct file.
            Assert.Equal("FAM", sheet.GetRow(7).GetCell(2).StringCellValue);
            Assert.Equal(800, sheet.GetRow(7).GetCell(5).NumericCellValue);
            Assert.Equal(850, sheet.GetRow(8).GetCell(5).NumericCellValue);
        }

        [Fact]
        public void AllelicDiscriminationFileTellsManualFromAutomaticCalls()
        {
            var exp = NewExperiment(ExperimentType.SNPs);
            // One target with GeneA and GeneB as its two allele assays.
            foreach (var well in exp.Plate.Wells.Where(w => w.Tasks.Count == 2))
            {
                // GeneB's assay task joins GeneA's task so the well has one target with two allele
                // assays; the emptied second task is then removed.
                well.Tasks[0].AssayTasks.Add(well.Tasks[1].AssayTasks[0]);
                well.Tasks.RemoveAt(1);
            }
            UIServiceDataProvider.Analyze(exp);
            // Well 0 (A1) is marked manual after analysis so the export has a manual and an
            // automatic call to show; Single throws unless exactly one result exists for that
            // well.
            exp.Analysis.Result.SnpResult.WdResults.Single(r => r.WellIndex == 0).IsManual = true;
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, ExperExportItems.AllelicDis, ExperExportWellArrangeMethod.Default, false, 1, folder);

            var sheet = Read(Path.Combine(folder, "2", "Run 1-Allelic Discrimination.xls")).GetSheetAt(0);
            // Row 1 is A1, the manual call; row 2 is the next well, left as analysed.
            Assert.Equal("Manual", sheet.GetRow(1).GetCell(6).StringCellValue);
            Assert.Equal("Auto", sheet.GetRow(2).GetCell(6).StringCellValue);
        }

        [Fact]
        public void GeneExpressionFileHasARowPerTargetAndSample()
        {
            var exp = NewExperiment(ExperimentType.Relative);
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, ExperExportItems.GeneExpression, ExperExportWellArrangeMethod.Default, false, 1, folder);

            // GeneA Ct: S1 16.5 and 17, S2 18.5; GeneB 15.5 everywhere. S1's Ct SD is 0.5 / √2,
            // its SEM 0.25, and its expression SEM 1 × ln 2 × 0.25; S2's ΔΔCt is 3 - 1.25, its expression 2^-1.75.
            var sheet = Read(Path.Combine(folder, "2", "Run 1-Gene Expression.xls")).GetSheetAt(0);
            // Rows are keyed by the sample in column 2, starting after the header; ToDictionary
            // throws on a repeated sample, so only GeneA's rows are expected.
            var rows = Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow).ToDictionary(r => r.GetCell(2).StringCellValue);
            Assert.Equal("GeneA", rows["S1"].GetCell(1).StringCellValue);
            Assert.Equal("Yes", rows["S1"].GetCell(3).StringCellValue);
            // ln 2 × 0.25 ≈ 0.173, checked to two places.
            Assert.Equal(Math.Log(2) * 0.25, rows["S1"].GetCell(5).NumericCellValue, 2);
            // S1's two Cts, 16.5 and 17, give an SD of 0.354 and an SEM of 0.354 / √2 = 0.25.
            Assert.Equal(0.25, rows["S1"].GetCell(6).NumericCellValue);
            Assert.Equal(16.75, rows["S1"].GetCell(7).NumericCellValue);
            Assert.Equal(0.25, rows["S1"].GetCell(8).NumericCellValue);
            // 2^-1.75 ≈ 0.297, checked to two places.
            Assert.Equal(Math.Pow(2, -1.75), rows["S2"].GetCell(4).NumericCellValue, 2);
        }

        [Fact]
        public void PerStageFilesOfACyclingStageFollowedByAMeltStage()
        {
            var exp = NewExperiment(ExperimentType.Standard);
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, All, ExperExportWellArrangeMethod.Default, false, 1, folder);

            // Only file names are checked here; both a cycling-stage file and a melt-stage file
            // are expected.
            var files = Directory.GetFiles(Path.Combine(folder, "2")).Select(Path.GetFileName).ToList();
            Assert.Contains("Run 1-Ct Data.xls", files);
            Assert.Contains("Run 1-Melt Peak Data.xls", files);
            // The plate view has a sheet per dye.
            var plate = Read(Path.Combine(folder, "2", "Run 1-Quantification Plate View.xls")).GetSheet("FAM");
            Assert.Equal("A", plate.GetRow(1).GetCell(0).StringCellValue);
            // The first merged region is expected to span rows 1 to 3, starting at the row
            // labelled "A".
            Assert.Equal(1, plate.GetMergedRegion(0).FirstRow);
            Assert.Equal(3, plate.GetMergedRegion(0).LastRow);
            var amplification = Read(Path.Combine(folder, "2", "Run 1-Amplification Data.xls")).GetSheet("VIC");
            // NPOI column widths are in 1/256 of a character, so 1500 is about six characters.
            Assert.Equal(1500, amplification.GetColumnWidth(3));
        }

        [Fact]
        public void MeltDerivativeRowsAreLabelledWithTheirOwnTemperatures()
        {
            var exp = NewExperiment(ExperimentType.Standard);
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, ExperExportItems.MeltDerData, ExperExportWellArrangeMethod.Default, false, 1, folder);

            // Rows 0.1 degrees apart from 70 to 90; GeneA's -dF/dT peaks at its tm of 80 with 1000/4.
            var sheet = Read(Path.Combine(folder, "2", "Run 1-Melt Derivative Data.xls")).GetSheet("FAM");
            // The last row's temperature is the final melt reading, 90 degrees.
            Assert.Equal(90, sheet.GetRow(sheet.LastRowNum).GetCell(1).NumericCellValue);
            // Sorting by the -dF/dT column and taking the last row gives the peak.
            var peak = Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow).OrderBy(r => r.GetCell(2).NumericCellValue).Last();
            Assert.Equal(80, peak.GetCell(1).NumericCellValue);
            // The term 1000 / (1 + e^(T - tm)) is steepest at T = tm, where its slope is a quarter
            // of its height, so -dF/dT there is 250; checked to whole units.
            Assert.Equal(250, peak.GetCell(2).NumericCellValue, 0);
        }

        [Fact]
        public void HrmRawDerivativeIsReadAtTheReadingsTemperature()
        {
            var exp = NewExperiment(ExperimentType.HRM);
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, ExperExportItems.HRMRaw, ExperExportWellArrangeMethod.Default, false, folder);

            // GeneA's -dF/dT at its tm of 80 degrees is 1000/4.
            var sheet = Read(Path.Combine(folder, "Run 1.xls")).GetSheet("HRM Raw Data");
            // 80 degrees is itself a reading temperature (70 + 0.5 × 20), so an exact comparison
            // finds A1's row there.
            var row = Enumerable.Range(1, sheet.LastRowNum).Select(sheet.GetRow).First(r => r.GetCell(0).StringCellValue == "A1" && r.GetCell(1).NumericCellValue == 80);
            Assert.Equal(250, row.GetCell(3).NumericCellValue, 0);
        }

        [Fact]
        public void ARunProgramSheetThatComesLastIsWritten()
        {
            // No analysis runs here; the detector and run-program items need only the setup.
            var exp = NewExperiment(ExperimentType.Standard);
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, ExperExportItems.Detector | ExperExportItems.RunProgram, ExperExportWellArrangeMethod.Default, false, folder);

            var program = Read(Path.Combine(folder, "Run 1.xls")).GetSheet("Run Method");
            // With the hold stage on rows 0 to 3, as in the first test, row 4 opens the cycling
            // stage.
            Assert.Equal("Cycling", program.GetRow(4).GetCell(1).StringCellValue);
        }

        [Fact]
        public void WithoutMeltResultsTheWorkbookHasNoMeltSheet()
        {
            var exp = NewExperiment(ExperimentType.Standard);
            // Dropping stage 2's readings before analysis leaves no melt results.
            exp.RawData.RemoveAll(r => r.StageIndex == 2);
            UIServiceDataProvider.Analyze(exp);
            string folder = TempPath("");

            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, All, ExperExportWellArrangeMethod.Default, false, folder);

            var book = Read(Path.Combine(folder, "Run 1.xls"));
            Assert.NotNull(book.GetSheet("Quantification Results"));
            Assert.Null(book.GetSheet("Melt Results"));
        }

        [Fact]
        public void SampleImportReadsEachRecordBack()
        {
            string path = TempPath(".csv");
            var file = new CsvFile();
            file.Headers.AddRange(new[] { "SampleId", "SampleName", "Color" });
            var record = new CsvRecord();
            // The comma inside "liver, left" checks that a quoted field survives the round trip;
            // the colour is written as ARGB hex.
            record.Fields.AddRange(new[] { "S1", "liver, left", "#FF102030" });
            file.Records.Add(record);
            using (var writer = new CsvWriter())
            {
                writer.WriteCsv(file, path, System.Text.Encoding.Default);
            }

            var samples = new DefaultCsvServiceImpl().ImpotSampleInfo(new SampleCollection(), path);

            var sample = Assert.Single(samples).Sample;
            Assert.Equal("S1", sample.SampleId);
            Assert.Equal("liver, left", sample.SampleName);
            // Hex FF alpha, 10 red, 20 green and 30 blue, as written in the file.
            Assert.Equal(System.Drawing.Color.FromArgb(0xFF, 0x10, 0x20, 0x30), sample.RenderSetting.BackColor);
        }

        [Fact]
        public void LogExportWithNoEntriesWritesOnlyTheHeaders()
        {
            string path = TempPath(".xls");

            new DefaultLogExcelServiceImpl().ExportCommonLogData(new List<AppLogModel>(), path);

            var sheet = Read(path).GetSheetAt(0);
            // LastRowNum 0 means the header row is the only row.
            Assert.Equal(0, sheet.LastRowNum);
            Assert.Equal("End Time", sheet.GetRow(0).GetCell(5).StringCellValue);
        }

        [Fact]
        public void ExportToALockedFileLeavesItUntouched()
        {
            string path = TempPath(".xls");
            File.WriteAllText(path, "old");

            // FileShare.None holds the file exclusively while the export runs, so the export
            // cannot open it.
            using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                // The export is expected to return without throwing, as no Assert.Throws wraps it.
                new DefaultLogExcelServiceImpl().ExportCommonLogData(new List<AppLogModel>(), path);
            }

            // The old content must still be there once the lock is released.
            Assert.Equal("old", File.ReadAllText(path));
        }

        private static string TempPath(string ext)
        {
            // Nothing is created here; with an empty extension the path serves as an export
            // folder, which the export must create itself.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);
        }

        private static HSSFWorkbook Read(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                // HSSFWorkbook reads the whole stream while being constructed, so the stream can
                // be closed on return.
                return new HSSFWorkbook(stream);
            }
        }

        /// <summary>
        /// "Run 1" as the editor makes it on a 2x6 plate, then run: a hold, a 30-cycle stage read at
        /// 60 °C and a melt stage read from 70 to 90 °C. GeneA on FAM and GeneB on VIC in wells A1-A6,
        /// standards of GeneA in A1-A3, unknown samples S1 (A4, A5) and S2 (A6). For a relative
        /// experiment GeneB is the endogenous control and S1 the reference.
        /// </summary>
        private static Experiment NewExperiment(ExperimentType type)
        {
            // A 2x6 plate has 12 wells, the length of each channel array Flat makes.
            var exp = UIServiceDataProvider.GetNewExperiment(type, new PlateType(2, 6));
            exp.Experiment_Property.Name = "Run 1";
            exp.Sample_Collection.Add(new Sample { SampleId = "S1", SampleName = "Liver" });
            exp.Sample_Collection.Add(new Sample { SampleId = "S2", SampleName = "Heart" });
            // Stage 0 is the hold stage and stage 1 the cycling stage.
            exp.Run_Program.Stages[1].CycleCount = Cycles;
            exp.Run_Program.Stages.Add(ExperimentEditor.CreateRunStage(exp, RunStageType.Melt));
            // The melt stage's last step gets 0.5, the spacing of the melt readings added below.
            exp.Run_Program.Stages[2].Steps.Last().StepTemp = 0.5;
            // RunInfo is pointed at the edited program, melt stage included.
            exp.RunInfo.Program = exp.Run_Program;
            for (int c = 0; c < Cycles; c++)
                exp.RawData.Add(new RawFlrData { StageIndex = 1, CycleIndex = c, Intensities = new[] { Flat(), Flat() } });
            for (int r = 0; r < MeltReadings; r++)
                exp.RawData.Add(new RawFlrData { StageIndex = 2, CycleIndex = r, Temp = 70 + 0.5 * r, Intensities = new[] { Flat(), Flat() } });

            // These must follow the raw readings, since AddDetector writes the melt curves into
            // them and Ramp adds the amplification rises.
            var geneA = AddDetector(exp, "GeneA", 0, 80);
            var geneB = AddDetector(exp, "GeneB", 1, 85);
            // Non-zero known concentrations mark the standards in A1-A3; the zeros are unknowns.
            double[] known = { 1e4, 1e3, 1e2, 0, 0, 0 };
            // The standards are tenfold apart and start 3 cycles apart; A6 starting at 18 gives
            // S2's GeneA Ct of 18.5.
            double[] rampStart = { 14, 17, 20, 16, 16.5, 18 };
            for (int w = 0; w < 6; w++)
            {
                var well = exp.Plate.Wells[w];
                // A1-A3 get no sample, A4 and A5 get S1, A6 gets S2.
                well.SampleId = w < 3 ? null : w < 5 ? "S1" : "S2";
                var taskA = known[w] > 0 ? AssayTaskType.Standard : AssayTaskType.NoneUnknown;
                well.Tasks.Add(new DetectorTask { DetectorName = "GeneA", AssayTasks = { new AssayTask { Assay = geneA, TaskType = taskA, KnownConcentration = known[w] } } });
                well.Tasks.Add(new DetectorTask { DetectorName = "GeneB", AssayTasks = { new AssayTask { Assay = geneB, TaskType = AssayTaskType.NoneUnknown } } });
                Ramp(exp, w, 0, rampStart[w]);
                // GeneB starts rising at 15 in every well, so its Ct is 15.5 everywhere.
                Ramp(exp, w, 1, 15);
            }
            if (type == ExperimentType.Relative)
            {
                exp.Analysis.Setting.RqSetting.EndogenousControlDetectors = new[] { "GeneB" };
                exp.Analysis.Setting.RqSetting.ReferenceSampleId = "S1";
            }
            return exp;
        }

        private static double[] Flat()
        {
            // 100 in every one of the 12 wells is the flat baseline.
            return Enumerable.Repeat(100.0, 12).ToArray();
        }

        private static Assay AddDetector(Experiment exp, string name, int dye, double tm)
        {
            var detector = new Detector { Name = name };
            detector.Assays.Add(new Assay { Name = name, Dye = exp.Dye_Collection[dye] });
            exp.Detector_Collection.Add(detector);
            // Each detector's Ct setting uses its dye's index as the channel and a threshold of
            // 25, which the expected Cts assume.
            exp.Analysis.Setting.CtSetting.AssaySettings.Add(new CtAssayAnalysisSetting
            {
                DetectorName = name, ChannelIndex = (byte)dye, Threshold = 25, AutomaticBaseline = true
            });
            // Melt readings fall from 1100 to 100 around tm: one peak of the negative derivative.
            foreach (var reading in exp.RawData.Where(r => r.StageIndex == 2))
                for (int w = 0; w < 6; w++)
                    reading.Intensities[dye][w] = 100 + 1000 / (1 + Math.Exp(reading.Temp - tm));
            // The assay is returned so the well tasks can point at it.
            return detector.Assays[0];
        }

        /// <summary>
        /// Amplification readings rise by 50 a cycle after rampStart.
        /// </summary>
        private static void Ramp(Experiment exp, int well, int channel, double rampStart)
        {
            foreach (var reading in exp.RawData.Where(r => r.StageIndex == 1))
                reading.Intensities[channel][well] += Math.Max(0, 50 * (reading.CycleIndex + 1 - rampStart));
        }
    }
}
