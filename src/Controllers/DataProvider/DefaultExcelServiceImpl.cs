/*
 * Turns an experiment's setup, raw fluorescence readings and analysis results into Excel output.
 * Every sheet is built as a DataTable whose column names come from I18nHelper messages. One public
 * entry point exports a single run stage: it uses the stage types to decide whether melt items,
 * quantification items or both apply, and NPOIHelper writes each item as its own workbook in a
 * folder named after the stage number. The other entry point appends one table per chosen item to
 * the shared DataTable list and renders them all into one workbook named after the experiment.
 * Both entry points store the experiment, well order and empty-well flag in fields that every
 * table builder reads, so the builders only work after one of them has run. The overloads taking
 * an ExcelHelper write the same tables straight into worksheets with column number formats.
 */
using PellaRa.BridaRa.Commons.Log;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;
using PellaRa.BridaRa.View.Commons.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;

namespace PellaRa.BridaRa.View.Controllers.DataProvider
{
    
    /// <summary>
    /// Implements IExcelService. An instance keeps the experiment and export options of the last
    /// entry-point call in its fields, so each export run reads and overwrites that shared state.
    /// </summary>
    public class DefaultExcelServiceImpl : IExcelService
    {
        private static PellaRa.BridaRa.Commons.Log.ILogger logger = PellaRa.BridaRa.Commons.Log.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Excel number formats for value columns. The trailing underscore-space reserves the width
        /// of one space after the number. The keys of the format dictionaries built below are
        /// 1-based column numbers in the sheet.
        /// </summary>
        private const string IntegerFormatString = "0_ ";
        private const string OneDecimalFormatString = "0.0_ ";
        private const string TwoDecimalFormatString = "0.00_ ";
        /// <summary>
        /// Used for concentration columns, so a value such as 12500 shows as 1.25E+04.
        /// </summary>
        private const string ScientificNotationFormatString = "0.00E+00";

        /// <summary>
        /// Experiment being exported. The entry points set it, and every table builder reads it
        /// without checking it for null.
        /// </summary>
        private PellaRa.BridaRa.Models.Experiment _exper;

        /// <summary>
        /// When true, GetIntensity reads RawIntensities from each raw reading instead of
        /// Intensities. It is fixed at construction.
        /// </summary>
        private readonly bool _exportNoSmoothData = false;
        /// <summary>
        /// Default keeps the plate's own well order; any other value makes GetArrangedWells sort
        /// wells column by column through CComparer.
        /// </summary>
        private ExperExportWellArrangeMethod _wellArrangeMethod = ExperExportWellArrangeMethod.Default;
        /// <summary>
        /// When true, GetArrangedWells drops wells that have no tasks, so no blank rows appear for
        /// them in the arranged tables.
        /// </summary>
        private bool _isNotExportEmptyWell = false;
        /// <summary>
        /// Maps a 0-based channel index to its column name; channel 1 becomes key 0 with the name
        /// F1. Only the multi-item entry point fills it, and the raw-data and melt-detail builders
        /// read it to name and address their channel columns.
        /// </summary>
        private Dictionary<int, string> _samplingChannels = new Dictionary<int, string>();
        /// <summary>
        /// Tables collected by the multi-item export. Each parameterless Export method appends its
        /// table here, and the entry point renders the whole list at the end, so sheet order
        /// follows append order.
        /// </summary>
        private List<DataTable> DataTable;
        /// <summary>
        /// Stage folder that the per-stage export writes every workbook into; it stays null until
        /// that entry point runs.
        /// </summary>
        private string filePath = null;
        private int quanStageIdx = 0;
        /// <summary>
        /// Run-program stage index that the melt curve tables read the step temperature from. It
        /// starts at the exported stage and moves one stage ahead when a cycle stage is followed by
        /// a melt stage.
        /// </summary>
        private int meltStageIdx = 0;

        /// <summary>
        /// 初始化 <see cref="DefaultExcelServiceImpl"/> 类的新实例。
        /// </summary>
        /// <param name="exportNoSmoothData">安排导出原始曲线的值</param>
        public DefaultExcelServiceImpl(bool exportNoSmoothData)
        {
            // Only the smoothing flag is set here; every other field is set by the export entry
            // points.
            _exportNoSmoothData = exportNoSmoothData;
        }

        #region IExcelService 成员

        /// <summary>
        /// Exports one run stage. It sets the shared fields, works out which families of items fit
        /// the stage, creates the stage folder and writes each selected item as a separate workbook
        /// into it. The genotyping, end-point and gene-expression items are written whatever the
        /// stage type. Melt items need a melt part and quantification items need a cycle part.
        /// </summary>
        public void ExportCommonExperimentData(Experiment exp, ExperExportItems exportItems, ExperExportWellArrangeMethod wellArrangeMethod, bool isNotExportEmptyWell, int stage,string exportPath)
        {
            this._exper = exp;
            this._wellArrangeMethod = wellArrangeMethod;
            this._isNotExportEmptyWell = isNotExportEmptyWell;

            // Keeps only the items whose flags are set in exportItems and walks them in the
            // reverse of the order GetAllExportItems returns.
            var exportItemArr = ExperExportHelper.GetAllExportItems().Where(x => exportItems.HasFlag(x)).Reverse().ToArray();

            bool isExportQuanPart = false;
            bool isExportMeltPart = false;
            // Both indexes start at the exported stage; the branch below may move the melt index
            // one stage ahead.
            quanStageIdx = stage;
            meltStageIdx = stage;
            // The folder is named with the 1-based stage number, so stage index 0 writes into a
            // folder named 1 under exportPath.
            if (!File.Exists(Path.Combine(exportPath,(stage+1).ToString())))
            {
                Directory.CreateDirectory(Path.Combine(exportPath, (stage+1).ToString()));
            }
            filePath = Path.Combine(exportPath, (stage + 1).ToString());
            // Chooses the parts. The last stage exports melt data if it is a melt stage and
            // quantification data if it is a cycle stage. An earlier cycle stage exports
            // quantification data, plus melt data from the next stage when that stage is a melt
            // stage. An earlier melt stage exports melt data, and a hold stage exports neither
            // part. Checking the last-stage case first keeps stage + 1 in range.
            if (stage == _exper.Run_Program.Stages.Count - 1)
            {
                if (_exper.Run_Program.Stages[stage].StageType == RunStageType.Melt)
                {
                    isExportMeltPart = true;
                }
                else if(_exper.Run_Program.Stages[stage].StageType == RunStageType.Cycle)
                {
                    isExportQuanPart = true;
                }
            }
            else if (_exper.Run_Program.Stages[stage].StageType == RunStageType.Cycle &&_exper.Run_Program.Stages[stage+1].StageType == RunStageType.Melt)
            {
                isExportQuanPart = true;
                isExportMeltPart = true;
                // With stage 2 a cycle stage and stage 3 a melt stage, meltStageIdx becomes 3. The
                // melt curve tables then take their step temperature from the melt stage rather
                // than from the cycle stage being exported.
                meltStageIdx++;
            }
            else if (_exper.Run_Program.Stages[stage].StageType == RunStageType.Cycle && _exper.Run_Program.Stages[stage + 1].StageType != RunStageType.Melt)
            {
                isExportQuanPart = true;
            }
            else if (_exper.Run_Program.Stages[stage].StageType == RunStageType.Melt)
            {
                isExportMeltPart = true;
            }


            // Each item is matched against every group below. An item that belongs to none of
            // them, or to a part not chosen for this stage, writes nothing.
            foreach (ExperExportItems exportItem in exportItemArr)
            {
                logger.Debug("export " + exportItem);
                //先单个测试信息文件输出
                if (exportItem == ExperExportItems.AllelicDis)
                    ExportAllelicDisResults();
                else if (exportItem == ExperExportItems.EndPoint)
                    ExportEndPointResults();
                else if (exportItem == ExperExportItems.GeneExpression)
                    ExportGeneExpressionResults();

                //融解
                if (isExportMeltPart)
                {
                    // Melt items are written only when the stage checks above set
                    // isExportMeltPart.
                    if (exportItem == ExperExportItems.MeltAmpData)
                        ExportMeltAmpResults();
                    else if (exportItem == ExperExportItems.MeltDerData)
                        ExportMeltDerResults();
                    else if (exportItem == ExperExportItems.MeltPeakData)
                        ExportMeltPeakResults();
                    else if (exportItem == ExperExportItems.MeltPlate)
                        ExportMeltPlateResults();
                    else if (exportItem == ExperExportItems.MeltSummary)
                        ExportMeltSummaryResults();
                }

                //qcp
                if (isExportQuanPart)
                {
                    // Quantification items are written only when isExportQuanPart is set, which
                    // happens only for a cycle stage.
                    if (exportItem == ExperExportItems.QuanAmpData)
                        ExportQuanAmpResults();
                    else if (exportItem == ExperExportItems.QuanCtData)
                        ExportQuanCtResults();
                    else if (exportItem == ExperExportItems.QuanPlate)
                        ExportQuanPlateResults();
                    else if (exportItem == ExperExportItems.QuanSumary)
                        ExportQuanSummaryResults();
                }
            }
        }

        /// <summary>
        /// Exports the selected items into one workbook. Each chosen item adds a table to the
        /// shared list; the detector item also returns the experiment information lines, and the
        /// run-program item returns the per-stage tables with their header lines. NPOIHelper
        /// renders all of them together at the end.
        /// </summary>
        public void ExportCommonExperimentData(Experiment exp, ExperExportItems exportItems, ExperExportWellArrangeMethod wellArrangeMethod,bool isNotExportEmptyWell, string exportPath)
        {
            _exper = exp;
            _wellArrangeMethod = wellArrangeMethod;
            _isNotExportEmptyWell = isNotExportEmptyWell;
            // Builds the channel-name map from the experiment's sampling channels. Channel numbers
            // are 1-based, so channel 3 is stored under key 2 with the name F3. Dictionary.Add
            // throws on a key that is already present.
            foreach (var c in _exper.GetSamplingChannels())
            {
                _samplingChannels.Add(c - 1, "F" + c);
            }

            // The two Reverse calls cancel out. Items are therefore handled, and their tables
            // appended and rendered, in the order GetAllExportItems returns.
            var exportItemArr = ExperExportHelper.GetAllExportItems().Where(x => exportItems.HasFlag(x)).ToArray().Reverse().Reverse();
            // Starts a fresh table list for this workbook; the builders append to this field.
            DataTable = new List<System.Data.DataTable>();
            // Both maps stay empty unless the run-program or detector item is selected, in which
            // case the returned maps replace them.
            var outputName = new Dictionary<DataTable, List<string>>();
            var snpOutPuts = new Dictionary<string, string>();
            foreach (ExperExportItems exportItem in exportItemArr)
            {
                // The chain below dispatches on the item. Both melt result items are skipped when
                // the melt analysis has no assay results, which also keeps getMaxValidPeakCount
                // away from an empty sequence, where Enumerable.Max throws.
                logger.Debug("export " + exportItem);

                //整合成一个excel文件输出
                if (exportItem == ExperExportItems.Detector)
                    snpOutPuts = ExportDetector();
                else if (exportItem == ExperExportItems.Sample)
                    ExportSample();
                else if (exportItem == ExperExportItems.RunProgram)
                    outputName = ExportRunProgram();
                else if (exportItem == ExperExportItems.Plate)
                    ExportPlate();
                else if (exportItem == ExperExportItems.QuanRawData)
                    ExportQuanRawData();
                else if (exportItem == ExperExportItems.QuanAmpResultsData)
                    ExportQuanAmpResultsData();
                else if (exportItem == ExperExportItems.MeltRawData)
                    ExportMeltRawData();
                else if(exportItem==ExperExportItems.QuanResult)
                    ExportQuanResult();
                else if (exportItem == ExperExportItems.SnpResult)
                    ExportSnpResult();
                else if (exportItem == ExperExportItems.RelativeResult)

                    ExportRelativeResult();
                else if (exportItem == ExperExportItems.MeltResult)
                {
                    //根据能否获取融解结果判定能否导出数据
                    if (_exper.Analysis.Result.MeltResult.AssayResults.Count != 0)
                        ExportMeltResult();
                }
                else if (exportItem == ExperExportItems.MeltDetailResult)
                {
                    //根据能否获取融解结果判定能否导出数据
                    if (_exper.Analysis.Result.MeltResult.AssayResults.Count != 0)
                        ExportMeltDetailResult();
                }
                else if (exportItem == ExperExportItems.HRMRaw)
                {
                    ExportHRMRaw();
                }
                else if (exportItem == ExperExportItems.HRMAligned)
                {
                    ExportHRMAligned();
                }
                else if (exportItem == ExperExportItems.HRMDifference)
                {
                    ExportHRMDifference();
                }
            }
            // Creates the output folder when it is absent; Directory.CreateDirectory does nothing
            // when the directory already exists.
            if (!File.Exists(exportPath))
            {
                Directory.CreateDirectory(exportPath);
            }
            NPOIHelper excelh = new NPOIHelper();
            // The workbook is named from the experiment name passed through FileHelper.AsFileName
            // and written into exportPath.
            excelh.RenderToExcel(DataTable, snpOutPuts, outputName, Path.Combine(exportPath, FileHelper.AsFileName(_exper.Experiment_Property.Name)));
        }

        #region 融解结果

        /// <summary>
        /// Writes the melt result table into a new worksheet. The peak count is formatted as an
        /// integer and the peak temperature and derivative columns with two decimals. Panes are
        /// frozen at A2, so the header row stays in view while scrolling.
        /// </summary>
        private void ExportMeltResult(ExcelHelper eh)
        {
            logger.Debug("ExportMeltResult called.");

            int top = 1;
            int left = 1;

            DataTable dt = createMeltAnaysisResultTable();

            var formats = new Dictionary<int, string>();
            // The well with the most valid peaks decides how many temperature and derivative
            // column pairs exist. With two peaks at most, the pairs occupy columns 7 to 10 after
            // the six fixed columns.
            var maxValidPeakCount = getMaxValidPeakCount();
            int valueColumnCount = 1 + maxValidPeakCount * 2;
            // Column 6 is the peak count.
            formats.Add(6, IntegerFormatString);
            for (int i = 0; i < valueColumnCount; i++)
            {
                formats.Add(i + 7, TwoDecimalFormatString);
            }

            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.MeltResult), true);
            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        /// <summary>
        /// Appends the melt result table, named after the item's localized text, to the workbook
        /// list.
        /// </summary>
        private void ExportMeltResult()
        {
            DataTable dt = createMeltAnaysisResultTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.MeltResult);
            this.DataTable.Add(dt);
        }


        /// <summary>
        /// Builds one row per well and assay task with the well, target, task, dye, sample and peak
        /// count. These are followed by one Temperature N and Derivative N column pair per peak, up
        /// to the largest valid peak count of any melt result.
        /// </summary>
        private DataTable createMeltAnaysisResultTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Target"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Task"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Dye"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.SampleID"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.PeakCount"));

            // getMaxValidPeakCount is evaluated again on every loop test. Column names come from
            // getTempString and getDerString, so the row writer can address the cells by the same
            // names.
            for (int i = 0; i < getMaxValidPeakCount(); i++)
            {
                dt.Columns.Add(getTempString(i + 1));
                dt.Columns.Add(getDerString(i + 1));
            }

            // Wells come in the order, and with the filtering, chosen by the export options.
            var wells = GetArrangedWells();
            foreach (var item in wells)
            {
                createMeltResultRowsWithWell(dt, item);
            }
            return dt;
        }

        /// <summary>
        /// Column names are the localized label with the 1-based peak number appended; the second
        /// peak's temperature column is the Temperature label followed by 2.
        /// </summary>
        private string getTempString(int idx)
        {
            return I18nHelper.GetMessage("Export.Temperature") + idx;
        }

        private string getDerString(int idx)
        {
            return I18nHelper.GetMessage("Export.Derivative") + idx;
        }

        /// <summary>
        /// Finds the melt result for a target on a channel, matching both channel index and
        /// detector name. It returns null when the analysis has no such result.
        /// </summary>
        private MeltAssayResult getMeltAssayResult(string targetName, int channelIdx)
        {
            return (_exper.Analysis.Result.MeltResult.AssayResults.FirstOrDefault(r => r.ChannelIndex == channelIdx && r.DetectorName == targetName));
        }

        /// <summary>
        /// Adds the rows of one well to the melt result table. A well without tasks gets a single
        /// row holding only its name and sample ID; otherwise every assay task of every detector
        /// task gets its own row.
        /// </summary>
        private void createMeltResultRowsWithWell(DataTable dt, Well item)
        {
            DataRow newRow;
            if (item.Tasks.Count == 0)
            {
                newRow = dt.NewRow();

                if (!string.IsNullOrEmpty(item.SampleId))
                {
                    newRow[I18nHelper.GetMessage("Export.SampleID")] = item.SampleId;
                }

                newRow[I18nHelper.GetMessage("Export.Well")] = item.Name;
                dt.Rows.Add(newRow);
                return;
            }

            foreach (var detectorTask in item.Tasks)
            {
                foreach (var assayTask in detectorTask.AssayTasks)
                {
                    newRow = dt.NewRow();
                    newRow[I18nHelper.GetMessage("Export.Well")] = item.Name;
                    newRow[I18nHelper.GetMessage("Export.Target")] = assayTask.Detector.Name;
                    newRow[I18nHelper.GetMessage("Export.Dye")] = assayTask.Assay.DyeName;
                    newRow[I18nHelper.GetMessage("Export.Task")] = assayTask.TaskType.GetLocalizationString();

                    // Fills the peak count and peak columns from the melt result; these cells stay
                    // empty when no result matches.
                    createMeltResultDataRowWithTasks(item, assayTask.Assay, newRow);

                    if (!string.IsNullOrEmpty(item.SampleId))
                    {
                        newRow[I18nHelper.GetMessage("Export.SampleID")] = item.SampleId;
                    }
                    dt.Rows.Add(newRow);
                }
            }
        }


        /// <summary>
        /// 获取最大有效峰数量
        /// </summary>

        private int getMaxValidPeakCount()
        {
            // Largest valid peak count over every well result of every melt assay result.
            // Enumerable.Max throws on an empty sequence, which is why the multi-item entry point
            // checks AssayResults.Count first.
            return _exper.Analysis.Result.MeltResult.AssayResults.Max(ar => ar.WcResults.Max(wr => wr.ValidPeakCount));
        }

        /// <summary>
        /// Copies the well's melt peaks into the row. The result is looked up by the assay's target
        /// and channel, then by well and channel. An omitted well gets null in the peak count and
        /// in every peak cell it would fill. Peak values are written as text with up to two
        /// decimals, so 78.456 becomes 78.46.
        /// </summary>
        private void createMeltResultDataRowWithTasks(Well well, Assay assay, DataRow newRow)
        {
            var assayResult = getMeltAssayResult(assay.Detector.Name, assay.ChannelIndex);
            if (assayResult != null)
            {
                var wcResult = assayResult.WcResults.FirstOrDefault(w => w.ChannelIndex == assay.ChannelIndex && w.WellIndex == well.WellIndex);
                if (wcResult != null)
                {

                    if (!well.Omit)
                        newRow[I18nHelper.GetMessage("Export.PeakCount")] = wcResult.ValidPeakCount;
                    else
                        newRow[I18nHelper.GetMessage("Export.PeakCount")] = null;

                    // Only the first ValidPeakCount peaks are written; columns for higher peak
                    // numbers stay empty in this row.
                    for (int i = 0; i < wcResult.ValidPeakCount; i++)
                    {
                        var peak = wcResult.Peaks[i];

                        if (!well.Omit)
                        {
                            newRow[getTempString(i + 1)] = peak.Temp.ToString("0.##");
                            newRow[getDerString(i + 1)] = peak.Derivative.ToString("0.##");
                        }
                        else
                        {
                            newRow[getTempString(i + 1)] = null;
                            newRow[getDerString(i + 1)] = null;
                        }
                    }
                }
            }
        }
        #endregion

        #region 融解详细
        /// <summary>
        /// Writes the melt detail table with the sampling count as an integer and the temperature
        /// and channel columns with two decimals.
        /// </summary>
        private void ExportMeltDetailResult(ExcelHelper eh)
        {
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.MeltDetailResult));

            int top = 1;
            int left = 1;
            DataTable dt = CreateMeltDetailResult();

            var formats = new Dictionary<int, string>();
            formats.Add(2, IntegerFormatString);
            // Formats the last channel-count-plus-one columns. With 3 fixed columns and 4 channels
            // the table has 7 columns, and the loop formats columns 7 - 4 - 1 + 1 = 3 through 7:
            // the temperature and the four channels.
            for (int i = 0; i < _samplingChannels.Count + 1; i++)
                formats.Add(dt.Columns.Count - _samplingChannels.Count - 1 + left + i, TwoDecimalFormatString);

            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        private void ExportMeltDetailResult()
        {
            DataTable dt = CreateMeltDetailResult();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.MeltDetailResult);
            this.DataTable.Add(dt);
        }
        /// <summary>
        /// Builds one row per melt-stage reading and well. Each row holds the reading number, the
        /// temperature and, per used channel, the melt derivative at that reading's position on the
        /// derivative curve. Rows are grouped by reading and, within a reading, follow the arranged
        /// well order.
        /// </summary>
        private DataTable CreateMeltDetailResult()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.SamplingCount"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Temp"));
            foreach (var item in _samplingChannels)
                dt.Columns.Add(item.Value);

            // Readings are taken from the stage that the melt analysis setting names, not from the
            // per-stage indexes.
            short meltStageIndex = _exper.Analysis.Setting.MeltSetting.UsedStageIndex;
            var flrDataList = _exper.RawData.Where(x => x.StageIndex == meltStageIndex).ToList();
            // With no readings for that stage, or no melt well result below, the table comes back
            // with headers only.
            if (flrDataList == null || flrDataList.Count < 1)
                return dt;
            DataRow line = dt.NewRow();
            byte[] usedChannel = _exper.GetPlateUsedChannels();
            var wells = GetArrangedWells();
            int count = 0;
            // The first well result of any melt assay result fixes the derivative grid length that
            // is used for all wells.
            var firstWcResult = _exper.Analysis.Result.MeltResult.AssayResults.SelectMany(x => x.WcResults).FirstOrDefault();
            if (firstWcResult == null)
                return dt;
            // Derivative points per gap between readings. 41 readings and 401 derivative points
            // give (401 - 1) / (41 - 1) = 10, so reading k uses derivative index 10k. Integer
            // division drops any remainder, which the debug log below reports.
            int tempCount = (firstWcResult.Derivatives.Length - 1) / (flrDataList.Count - 1);
            if (logger.IsDebugEnabled)
            {
                if ((firstWcResult.Derivatives.Length - 1) % (flrDataList.Count - 1) != 0)
                    logger.Debug("Derivative count is wrong, actual={0}, accepted={1}", firstWcResult.Derivatives.Length, (flrDataList.Count - 1) * tempCount + 1);
            }
            // count is the 0-based reading number. It advances only after all wells of a reading,
            // so every well of that reading uses the same derivative index.
            foreach (var flrdata in flrDataList)
            {
                foreach (var well in wells)
                {
                    short wellIndex = well.WellIndex;
                    bool isTestFlr = false;
                    line = dt.NewRow();

                    // This pass only decides whether the well has a positive intensity on any used
                    // channel. Wells without one get no row, and the intensities written here are
                    // replaced by the pass below.
                    foreach (var channel in usedChannel)
                    {
                        int channelIndex = channel - 1;
                        if (GetIntensity(flrdata, channelIndex, wellIndex) > 0)
                        {
                            line[_samplingChannels[channelIndex]] = GetIntensity(flrdata, channelIndex, wellIndex).ToString("0.##");
                            isTestFlr = true;
                        }                       
                    }

                    //融解导数
                    if (!isTestFlr)
                        continue;

                    // Each used channel cell is first set to 0. When the well has an assay task on
                    // that channel with a melt result for this well, the cell becomes the
                    // derivative at count * tempCount, or null for an omitted well. An index past
                    // the end of the derivative array leaves the 0.
                    foreach(var channel in usedChannel)
                    {
                        int channelIndex = channel - 1;
                        line[_samplingChannels[channelIndex]] = 0;
                        var assayTask = well.FindAssayTasks(x => x.ChannelIndex == channelIndex).FirstOrDefault();
                        if (assayTask != null)
                        {
                            var assayResult = _exper.Analysis.Result.MeltResult.AssayResults.Find(assayTask.Detector.Name, channelIndex);
                            if (assayResult != null)
                            {
                                var wcResult = assayResult.WcResults.FirstOrDefault(x => x.WellIndex == well.WellIndex);
                                if (wcResult != null)
                                {
                                    if (count * tempCount < wcResult.Derivatives.Length)
                                    {
                                        if (!well.Omit)
                                            line[_samplingChannels[channelIndex]] = wcResult.Derivatives[count * tempCount].ToString("0.##");
                                        else
                                            line[_samplingChannels[channelIndex]] = null;
                                    }
                                }
                            }
                        }
                    }
                    // The fixed columns are set by position: well name, 1-based reading number and
                    // the reading's temperature.
                    line[0] = _exper.Plate.Wells[wellIndex].Name;
                    line[1] = count + 1;
                    line[2] = flrdata.Temp;
                    dt.Rows.Add(line);
                }
                count++;
            }
            return dt;
        }
        #endregion
      
        #region 检测信息
        /// <summary>
        /// Writes the experiment information lines at the top of a worksheet and the target table
        /// below them, starting on the row after the last information line.
        /// </summary>
        private void ExportDetector(ExcelHelper eh)
        {
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.Detector));
            int top = 1;
            int left = 1;
            var experInfo = new Dictionary<string, string>();
            experInfo.Add(I18nHelper.GetMessage("Export.ExperimentName"), _exper.Experiment_Property.Name);
            experInfo.Add(I18nHelper.GetMessage("Export.ExperimentType"), I18nHelper.GetEnumText(_exper.Experiment_Property.ExperimentType));
            experInfo.Add(I18nHelper.GetMessage("Export.Comment"), _exper.Experiment_Property.Comment);
            if (_exper.Experiment_Property.ExperimentType == ExperimentType.Relative)
            {
                experInfo.Add(I18nHelper.GetMessage("Export.ReferenceSample"), _exper.GetReferenceSampleId());
            }
            // The pair with an empty key and value adds a blank line between the information block
            // and the table; the dictionary can hold this key only once.
            experInfo.Add("", "");
            eh.DictionaryToExcel(experInfo, top, left);
            DataTable dt = createTargetDataTable();
            // The table starts at row experInfo.Count + top; four lines starting at row 1 put it
            // at row 5, right after the blank line.
            eh.DataTableToExcel(dt, experInfo.Count + top, left, true, null);
        }

        /// <summary>
        /// Appends the target table to the workbook list and returns the experiment information
        /// lines, which the entry point passes to NPOIHelper as snpOutPuts.
        /// </summary>
        private Dictionary<string, string> ExportDetector()
        {
            var experInfo = new Dictionary<string, string>();
            experInfo.Add(I18nHelper.GetMessage("Export.ExperimentName"), _exper.Experiment_Property.Name);
            experInfo.Add(I18nHelper.GetMessage("Export.ExperimentType"), I18nHelper.GetEnumText(_exper.Experiment_Property.ExperimentType));
            experInfo.Add(I18nHelper.GetMessage("Export.Comment"), _exper.Experiment_Property.Comment);
            if (_exper.Experiment_Property.ExperimentType == ExperimentType.Relative)
            {
                experInfo.Add(I18nHelper.GetMessage("Export.ReferenceSample"), _exper.GetReferenceSampleId());
            }
            experInfo.Add("", "");
            DataTable dt = createTargetDataTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.Detector);
            this.DataTable.Add(dt);
            return experInfo;
        }

        /// <summary>
        /// Builds one row per assay of every detector with target, dye and channel. An
        /// endogenous-control column is added for relative-quantification experiments only, plus
        /// one column for each assay property that AssayColumnHelper lists.
        /// </summary>
        private DataTable createTargetDataTable()
        {
            var headers = AssayColumnHelper.ColumnNames;
            var isRqExp = _exper.Experiment_Property.ExperimentType == ExperimentType.Relative;
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Target"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Dye"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Channel"));
            if (isRqExp)
                dt.Columns.Add(I18nHelper.GetMessage("Export.EndogenousControl"));
            for (int i = 0; i < headers.Length; i++)
            {
                dt.Columns.Add(AssayColumnHelper.GetHeader(headers[i]));
            }

            var newRow = dt.NewRow();
            foreach (var detector in _exper.Detector_Collection)
            {
                foreach (var assay in detector.Assays)
                {
                    newRow = dt.NewRow();

                    newRow[I18nHelper.GetMessage("Export.Target")] = detector.Name;
                    newRow[I18nHelper.GetMessage("Export.Dye")] = assay.DyeName;
                    newRow[I18nHelper.GetMessage("Export.Channel")] = assay.Dye.Channel;
                    if (isRqExp)
                    {
                        // The cell holds the localized Yes when the relative-quantification
                        // setting marks the target as an endogenous control, and an empty string
                        // otherwise.
                        newRow[I18nHelper.GetMessage("Export.EndogenousControl")] = _exper.Analysis.Setting.RqSetting.IsEndogenousControl(detector.Name) ? I18nHelper.GetMessage("Yes") : "";
                    }

                    for (int i = 0; i < headers.Length; i++)
                    {
                        // Each property value is read by the same key whose header names the
                        // column.
                        newRow[AssayColumnHelper.GetHeader(headers[i])] = assay.Properties.Get(headers[i]);
                    }

                    dt.Rows.Add(newRow);
                }
            }
            return dt;
        } 
        #endregion

        #region 样品信息
        /// <summary>
        /// Writes the sample table into its own worksheet and freezes the top row.
        /// </summary>
        private void ExportSample(ExcelHelper eh)
        {
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.Sample));
            int top = 1;
            int left = 1;
            DataTable dt = createSampleDataTable();
            eh.DataTableToExcel(dt, top, left, false, null);
            eh.FreezePanes("A2");
        }

        private void ExportSample()
        {
            DataTable dt = createSampleDataTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.Sample);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Builds the sample table with one column per configured sample column except Color.
        /// Column names are the internal column names, so the first data row repeats them as
        /// localized names to show readable headers.
        /// </summary>
        private DataTable createSampleDataTable()
        {
            var columns = _exper.ColumnSetting.GetSampleColumns();
            DataTable dt = new DataTable();

            DataRow newRow;

            foreach (var item in columns)
            {
                if (item.Name == KnownColumns.Color)
                    continue;
                dt.Columns.Add(item.Name);
            }
            // This row carries the localized header text, and every sample row follows it.
            newRow = dt.NewRow();
            foreach (var item in columns)
            {
                if (item.Name == KnownColumns.Color)
                    continue;
                newRow[item.Name] = item.GetLocalizedName();
            }
            dt.Rows.Add(newRow);
            foreach (var item in _exper.Sample_Collection)
            {
                newRow = dt.NewRow();
                // Sample ID and name are written directly; the other columns pass through the
                // column's own Format.
                newRow[KnownColumns.SampleId] = item.SampleId;
                // A sample name equal to the backspace string \b is left empty.
                if(item.SampleName != "\b")
                    newRow[KnownColumns.SampleName] = item.SampleName;
               
                foreach (var column in columns)
                {
                    // Skips Color, which has no column, and the two columns already set above.
                    if (column.Name == KnownColumns.Color || column.Name == KnownColumns.SampleId || column.Name == KnownColumns.SampleName)
                        continue;
                    newRow[column.Name] = column.Format(item.Properties.Get(column.Name));
                }
                dt.Rows.Add(newRow);
            }
            return dt;
        }
        #endregion

        #region 板信息
        /// <summary>
        /// Writes the plate table with the channel column as an integer and the standard
        /// concentration in scientific notation. The columns are Well, Target, Dye, Channel, Task,
        /// Std concentration and Sample ID, so keys 4 and 6 hit exactly those two.
        /// </summary>
        private void ExportPlate(ExcelHelper eh)
        {
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.Plate));
            int top = 1;
            int left = 1;
            DataTable dt = CreatePlate();
            var formats = new Dictionary<int, string>();
            formats.Add(4, IntegerFormatString);
            formats.Add(6, ScientificNotationFormatString);

            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        private void ExportPlate()
        {
            DataTable dt = CreatePlate();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.Plate);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Builds one row per assay task of each arranged well. Unlike the result tables, wells
        /// without tasks add no row.
        /// </summary>
        private DataTable CreatePlate()
        {
            List<string> header = new List<string>() { I18nHelper.GetMessage("Export.Well"), I18nHelper.GetMessage("Export.Target"), I18nHelper.GetMessage("Export.Dye"), I18nHelper.GetMessage("Export.Channel"), I18nHelper.GetMessage("Export.Task"), I18nHelper.GetMessage("Export.StdConcentration"), I18nHelper.GetMessage("Export.SampleID") };
            DataTable dt = new DataTable();
            foreach (var Field in header)
            {
                dt.Columns.Add(Field);
            }
            DataRow line = null;
            var wells = GetArrangedWells();
            foreach (var item in wells)
            {
                foreach (var detectorTask in item.Tasks)
                {
                    foreach (var assayTask in detectorTask.AssayTasks)
                    {
                        var assay = assayTask.Assay;
                        line = dt.NewRow();
                        line[I18nHelper.GetMessage("Export.Well")] = item.Name;
                        line[I18nHelper.GetMessage("Export.Target")] = detectorTask.DetectorName;
                        line[I18nHelper.GetMessage("Export.Dye")] = assay.DyeName;
                        line[I18nHelper.GetMessage("Export.Channel")] = assay.Dye.Channel;
                        line[I18nHelper.GetMessage("Export.Task")] = assayTask.TaskName;
                        line[I18nHelper.GetMessage("Export.StdConcentration")] = assayTask.KnownConcentration;
                        line[I18nHelper.GetMessage("Export.SampleID")] = item.SampleId;
                        dt.Rows.Add(line);
                    }
                }
            }
            return dt;
        } 
        #endregion

        #region 运行程序
        /// <summary>
        /// Writes every run stage into one worksheet, each block under the last. A block is a
        /// header line with the stage type (plus cycle count or step holding seconds), followed by
        /// the stage's step table. top grows by one for the header line, by the table's row count,
        /// and by two more before the next stage.
        /// </summary>
        private void ExportRunProgram(ExcelHelper eh)
        {
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.RunProgram));
            int top = 1;
            int left = 1;
            // The program stored in RunInfo is used when it is set; otherwise the configured run
            // program is used.
            var runProgram = _exper.Run_Program.Stages;
            if (_exper.RunInfo.Program != null)
            {
                runProgram = _exper.RunInfo.Program.Stages;
            }
            foreach (RunStage rs in runProgram)
            {
                switch (rs.StageType)
                {
                    case RunStageType.Cycle:
                        var dtc = createCycle(rs);
                        var header = new string[1, 4]{
                            {I18nHelper.GetMessage("Export.StageTypeLabel"),
                            rs.StageType.GetLocalizationString(),
                            I18nHelper.GetMessage("Export.CycleCountLabel"),
                            ""+rs.CycleCount}
                        };
                        eh.ArrayToExcel(header, top++, left);
                        eh.DataTableToExcel(dtc, top, left, true, null);
                        formatRage(eh, top, left, dtc.Columns.Count, dtc.Rows.Count + 1);
                        top += dtc.Rows.Count;
                        break;
                    case RunStageType.Hold:
                        var dth = createHold(rs);
                        var h_header = new string[1, 2]{
                            {I18nHelper.GetMessage("Export.StageTypeLabel"),
                            rs.StageType.GetLocalizationString()}
                        };
                        eh.ArrayToExcel(h_header, top++, left);
                        eh.DataTableToExcel(dth, top, left, true, null);
                        formatRage(eh, top, left, dth.Columns.Count, dth.Rows.Count + 1);
                        top += dth.Rows.Count;
                        break;
                    case RunStageType.Melt:
                        var dtm = createMelt(rs);
                        var meltHeader = new string[1, 4]{
                            {I18nHelper.GetMessage("Export.StageTypeLabel"),
                            rs.StageType.GetLocalizationString(),
                            I18nHelper.GetMessage("Export.StepHoldingSecondsLabel"),
                            ""+rs.StepHoldingSeconds}
                        };
                        eh.ArrayToExcel(meltHeader, top++, left);
                        eh.DataTableToExcel(dtm, top, left, true, null);
                        formatRage(eh, top, left, dtm.Columns.Count, dtm.Rows.Count + 1);
                        top += dtm.Rows.Count;
                        break;
                }
                top += 2;
            }
            eh.AutoFit();
        }

        /// <summary>
        /// Appends an empty, named table as the run-program sheet. It returns each stage's step
        /// table mapped to its header line, and the entry point passes that map to NPOIHelper with
        /// the table list. Hold stages get a two-item header; cycle and melt stages get four items.
        /// </summary>
        private Dictionary<DataTable, List<string>> ExportRunProgram()
        {
            Dictionary<DataTable, List<string>> outputName = new Dictionary<DataTable, List<string>>();
            DataTable dt = new DataTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.RunProgram);
            this.DataTable.Add(dt);
            var runProgram = _exper.Run_Program.Stages;
            if (_exper.RunInfo.Program != null)
            {
                runProgram = _exper.RunInfo.Program.Stages;
            }
            foreach (RunStage rs in runProgram)
            {
                switch (rs.StageType)
                {
                    case RunStageType.Cycle:
                        var dtc = createCycle(rs);
                        var header = new List<string>() {
                            I18nHelper.GetMessage("Export.StageTypeLabel"),
                            rs.StageType.GetLocalizationString(),
                            I18nHelper.GetMessage("Export.CycleCountLabel"),
                            "" + rs.CycleCount };
                        // The dictionary is keyed by the new table object, so stages with
                        // identical steps still get separate entries.
                        outputName.Add(dtc, header);
                        break;
                    case RunStageType.Hold:
                        var dth = createHold(rs);
                        var h_header = new List<string>() {
                            I18nHelper.GetMessage("Export.StageTypeLabel"),
                            rs.StageType.GetLocalizationString()
                        };
                        outputName.Add(dth, h_header);
                        break;
                    case RunStageType.Melt:
                        var dtm = createMelt(rs);
                        var meltHeader = new List<string>() {
                            I18nHelper.GetMessage("Export.StageTypeLabel"),
                            rs.StageType.GetLocalizationString(),
                            I18nHelper.GetMessage("Export.StepHoldingSecondsLabel"),
                            ""+rs.StepHoldingSeconds
                        };
                        outputName.Add(dtm, meltHeader);
                        break;
                }
            }
            return outputName;
        }

        private void formatRage(ExcelHelper eh, int top, int left, int width, int heigth)
        {
            string begin = ExcelHelper.IntToLetter(left) + top;
            string end = ExcelHelper.IntToLetter(left + width - 1) + (top + heigth - 1);
        }

        /// <summary>
        /// Picks the step-table builder by stage type. None, and any value without a case, throws
        /// ArgumentException.
        /// </summary>
        private DataTable createDataTableWithStage(RunStage rs)
        {
            switch (rs.StageType)
            {
                case RunStageType.None: throw new ArgumentException("RunStage cannot be None");
                case RunStageType.Cycle: return createCycle(rs);
                case RunStageType.Hold: return createHold(rs);
                case RunStageType.Melt: return createMelt(rs);
                default: throw new ArgumentException("RunStage cannot be None");
            }
        }

        /// <summary>
        /// One row per step with target temperature, holding time as mm:ss, ramp rate and the
        /// localized yes or no scan flag.
        /// </summary>
        private DataTable createHold(RunStage rs)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add(I18nHelper.GetMessage("Export.TargetTemp"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HoldingSeconds"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.RampRate"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.IsScan"));


            DataRow line = dt.NewRow();
            foreach (var step in rs.Steps)
            {
                line = dt.NewRow();
                line[I18nHelper.GetMessage("Export.TargetTemp")] = step.TargetTemp;
                line[I18nHelper.GetMessage("Export.HoldingSeconds")] = second2MinSec(step.HoldingSeconds);
                line[I18nHelper.GetMessage("Export.RampRate")] = step.RampRate;
                line[I18nHelper.GetMessage("Export.IsScan")] = getYesNoString(step.IsScan);

                dt.Rows.Add(line);
            }
            return dt;
        }

        /// <summary>
        /// Cycle step rows add the extension target temperature, step temperature and extension
        /// begin cycle to the hold columns.
        /// </summary>
        private DataTable createCycle(RunStage rs)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add(I18nHelper.GetMessage("Export.TargetTemp"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HoldingSeconds"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.RampRate"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.ExtionTargetTemp"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.StepTemp"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.ExtionBeginCycle"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.IsScan"));

            DataRow line = dt.NewRow();
            foreach (var step in rs.Steps)
            {
                line = dt.NewRow();
                line[I18nHelper.GetMessage("Export.TargetTemp")] = step.TargetTemp;
                line[I18nHelper.GetMessage("Export.HoldingSeconds")] = second2MinSec(step.HoldingSeconds);
                line[I18nHelper.GetMessage("Export.RampRate")] = step.RampRate;
                line[I18nHelper.GetMessage("Export.ExtionTargetTemp")] = step.ExtionTargetTemp;
                line[I18nHelper.GetMessage("Export.StepTemp")] = step.StepTemp;
                line[I18nHelper.GetMessage("Export.ExtionBeginCycle")] = step.ExtionBeginCycle;
                line[I18nHelper.GetMessage("Export.IsScan")] = getYesNoString(step.IsScan);
                dt.Rows.Add(line);
            }
            return dt;
        }

        /// <summary>
        /// Melt step rows carry the target temperature, the melt step temperature and the
        /// dissociation flag.
        /// </summary>
        private DataTable createMelt(RunStage rs)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add(I18nHelper.GetMessage("Export.TargetTemp"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.StepTempMelt"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.IsDissociation"));

            DataRow line = dt.NewRow();
            foreach (var step in rs.Steps)
            {
                line = dt.NewRow();
                line[I18nHelper.GetMessage("Export.TargetTemp")] = step.TargetTemp;
                line[I18nHelper.GetMessage("Export.StepTempMelt")] = step.StepTemp;
                line[I18nHelper.GetMessage("Export.IsDissociation")] = getYesNoString(step.IsDissociation);

                dt.Rows.Add(line);
            }
            return dt;
        }

        /// <summary>
        /// Formats a number of seconds from the TimeSpan's Minutes and Seconds parts, each padded
        /// to two digits; 90 becomes 01:30.
        /// </summary>
        private string second2MinSec(int seconds)
        {
            TimeSpan ts = TimeSpan.FromSeconds(seconds);
            return string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
        }

        private string getYesNoString(bool b)
        {
            if (b)
            {

                return I18nHelper.GetMessage("Export.Yes");
            }
            else
                return I18nHelper.GetMessage("Export.No");
        }
        #endregion

        #region QuanRaw
        /// <summary>
        /// Writes the raw quantification readings with stage and cycle as integers and the channel
        /// columns with two decimals.
        /// </summary>
        private void ExportQuanRawData(ExcelHelper eh)
        {
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.QuanRawData));
            int top = 1;
            int left = 1;
            DataTable dt = CreateQuanRawData();

            var formats = new Dictionary<int, string>();
            formats.Add(2, IntegerFormatString);
            formats.Add(3, IntegerFormatString);

            // With 3 fixed columns and 4 channels, the loop formats columns 7 - 4 + 1 = 4 through
            // 7, which are the channel columns.
            for (int i = 0; i < _samplingChannels.Count; i++)
                formats.Add(dt.Columns.Count - _samplingChannels.Count + left + i, TwoDecimalFormatString);

            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        private void ExportQuanRawData()
        {
            DataTable dt = CreateQuanRawData();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.QuanRawData);
            this.DataTable.Add(dt);
        }
        /// <summary>
        /// Builds one row per non-melt reading and well. A row is added only when the well has a
        /// positive intensity on a used channel or on the passive reference dye's channel.
        /// </summary>
        private DataTable CreateQuanRawData()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.RunStage"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.CycleCount"));
            foreach (var item in _samplingChannels)
                dt.Columns.Add(item.Value);

            var stages = _exper.RunInfo.Program.Stages;
            // Each reading's StageIndex indexes the stages of RunInfo.Program, so that program
            // must be set and must cover every stored stage. Hold and cycle readings are both
            // kept.
            var flrDataList = _exper.RawData.Where(x =>stages[x.StageIndex].StageType!=RunStageType.Melt).ToList();
            if (flrDataList == null || flrDataList.Count == 0)
                return dt;
            DataRow line = dt.NewRow();
            // Copies the used channels into a list so that the passive reference channel can be
            // appended.
            List<byte> usedChannel = new List<byte>(_exper.GetPlateUsedChannels());
            // First throws when no dye in the collection carries the passive reference name.
            if (!String.IsNullOrEmpty(_exper.Experiment_Property.PassiveReferenceDyeName))
                usedChannel.Add(_exper.Dye_Collection.First(x => x.Name == _exper.Experiment_Property.PassiveReferenceDyeName).Channel);
            var wells = GetArrangedWells();
            foreach (var flrdata in flrDataList)
            {
                foreach (var well in wells)
                {
                    short wellIndex = well.WellIndex;
                    bool isTestFlr = false;
                    line = dt.NewRow();
                    foreach (var channel in usedChannel)
                    {
                        int channelIndex = channel - 1;
                        if (GetIntensity(flrdata, channelIndex, wellIndex) > 0)
                        {
                            line[_samplingChannels[channelIndex]] = GetIntensity(flrdata, channelIndex, wellIndex).ToString("0.##");
                            isTestFlr = true;
                        }
                            
                    }
                    // A well with no positive intensity on any of these channels gets no row for
                    // this reading.
                    if (!isTestFlr)
                        continue;
                    line[0] = _exper.Plate.Wells[wellIndex].Name;
                    // Stage and cycle are shown 1-based: StageIndex 0 and CycleIndex 9 appear as 1
                    // and 10.
                    line[1] = flrdata.StageIndex + 1;
                    line[2] = flrdata.CycleIndex + 1;
                    dt.Rows.Add(line);
                }
            }
            return dt;
        }
        #endregion

        #region MeltRaw
        /// <summary>
        /// Writes the raw melt readings with the sampling count as an integer and the temperature
        /// and channel columns with two decimals.
        /// </summary>
        private void ExportMeltRawData(ExcelHelper eh)
        {
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.MeltRawData));
            int top = 1;
            int left = 1;
            DataTable dt = CreateMeltRawData();

            var formats = new Dictionary<int, string>();
            formats.Add(2, IntegerFormatString);

            for (int i = 0; i < _samplingChannels.Count + 1; i++)
                formats.Add(dt.Columns.Count - _samplingChannels.Count - 1 + left + i, TwoDecimalFormatString);

            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        private void ExportMeltRawData()
        {
            DataTable dt = CreateMeltRawData();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.MeltRawData);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Builds one row per melt-stage reading and well that has a positive intensity on a used
        /// channel, including the passive reference channel. Each row holds the 1-based reading
        /// number, the temperature and the intensities.
        /// </summary>
        private DataTable CreateMeltRawData()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.SamplingCount"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Temp"));

            foreach (var item in _samplingChannels)
                dt.Columns.Add(item.Value);
            short meltStageIndex = _exper.Analysis.Setting.MeltSetting.UsedStageIndex;
            var flrDataList = _exper.RawData.Where(x => x.StageIndex == meltStageIndex).ToList();
            if (flrDataList == null || flrDataList.Count == 0)
                return dt;
            DataRow line = dt.NewRow();
            List<byte> usedChannel = new List<byte>(_exper.GetPlateUsedChannels());
            if (!String.IsNullOrEmpty(_exper.Experiment_Property.PassiveReferenceDyeName))
                usedChannel.Add(_exper.Dye_Collection.First(x => x.Name == _exper.Experiment_Property.PassiveReferenceDyeName).Channel);
            var wells = GetArrangedWells();
            // count is raised before the wells are visited, so the first reading is number 1.
            int count = 0;
            foreach (var flrdata in flrDataList)
            {
                count++;
                foreach (var well in wells)
                {
                    short wellIndex = well.WellIndex;
                    bool isTestFlr = false;
                    line = dt.NewRow();
                    foreach (var channel in usedChannel)
                    {
                        int channelIndex = channel - 1;
                        if (GetIntensity(flrdata, channelIndex, wellIndex) > 0)
                        {
                            line[_samplingChannels[channelIndex]] = GetIntensity(flrdata, channelIndex, wellIndex).ToString("0.##");
                            isTestFlr = true;
                        }
                    }
                    if (!isTestFlr)
                        continue;
                    line[0] = _exper.Plate.Wells[wellIndex].Name;
                    line[1] = count;
                    line[2] = flrdata.Temp;
                    dt.Rows.Add(line);
                }
            }
            return dt;
        }
        #endregion

        #region 定量结果
        /// <summary>
        /// Writes the Ct result table. Columns 5 to 7 (Ct, Ct mean, Ct SD) get two decimals, and
        /// columns 8 to 10 (concentration, its mean and its SD) get scientific notation.
        /// </summary>
        private void ExportQuanResult(ExcelHelper eh)
        {
            logger.Debug("ExportQuanResult called.");

            int top = 1;
            int left = 1;

            DataTable dt = createCtAnaysisResultTable();

            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.QuanResult));

            var formats = new Dictionary<int, string>();

            for (int i = 0; i < 3; i++) 
            {
                formats.Add(i + 5, TwoDecimalFormatString);
                formats.Add(i + 8, ScientificNotationFormatString);
            }
            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        private void ExportQuanResult()
        {
            DataTable dt = createCtAnaysisResultTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.QuanResult);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Builds one row per well and assay task with Ct, replicate statistics and concentration.
        /// Wells without tasks get a row holding only their name and sample ID.
        /// </summary>
        private DataTable createCtAnaysisResultTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Target"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Task"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Dye"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Ct"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.CtMean"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.CtSD"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Concentration"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.ConcentrationMean"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.ConcentrationSD"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.SampleID"));

            var wells = GetArrangedWells();
            foreach (var item in wells)
            {
                createCtResultRowsWithWell(dt, item);
            }
            return dt;
        }

        /// <summary>
        /// Returns the plate wells in export order: the plate's own order for Default, otherwise
        /// sorted with CComparer. When empty wells are excluded, wells without tasks are dropped
        /// after sorting.
        /// </summary>
        private IEnumerable<Well> GetArrangedWells()
        {
            Well[] wells = null;
            if (_wellArrangeMethod == ExperExportWellArrangeMethod.Default)
            {
                wells = _exper.Plate.Wells.ToArray();
            }
            else
            {
                List<Well> sortedWells = _exper.Plate.Wells.ToList();
                // List.Sort works in place on the copied list, so the plate's own collection keeps
                // its order.
                sortedWells.Sort(new CComparer());
                wells = sortedWells.ToArray();
            }
            if (_isNotExportEmptyWell)
            {
                wells = wells.Where(x=>x.Tasks.Count > 0).ToArray();
            }
            return wells;
        }

        /// <summary>
        /// Orders wells column by column. The column is WellIndex modulo the plate's column count,
        /// and wells in the same column are ordered by WellIndex. On a 12-column plate WellIndex 13
        /// is in column 1 and WellIndex 2 in column 2, so 13 comes before 2; the order runs 0, 12,
        /// 24, then 1, 13, 25.
        /// </summary>
        public class CComparer : System.Collections.Generic.IComparer<Well>
        {
            #region IComparer<Well> 成员

            public int Compare(Well left, Well right)
            {
                int leftColumn = left.WellIndex % left.Plate.PlateType.ColumnCount;
                // Both columns use the left well's plate type, so the two wells are taken to be on
                // the same plate.
                int rightColumn = right.WellIndex % left.Plate.PlateType.ColumnCount;
                if (leftColumn > rightColumn)
                {
                    return 1;
                }
                else if (leftColumn == rightColumn)
                {
                    if (left.WellIndex > right.WellIndex)
                    {
                        return 1;
                    }
                    return -1;
                }
                else
                {
                    return -1;
                }
            }

            #endregion
        }

        /// <summary>
        /// Same row layout as the melt result rows, with the values filled from the Ct analysis.
        /// </summary>
        private void createCtResultRowsWithWell(DataTable dt, Well item)
        {
            DataRow newRow;
            if (item.Tasks.Count == 0)
            {
                newRow = dt.NewRow();

                if (!string.IsNullOrEmpty(item.SampleId))
                {
                    newRow[I18nHelper.GetMessage("Export.SampleID")] = item.SampleId;
                }

                newRow[I18nHelper.GetMessage("Export.Well")] = item.Name;
                dt.Rows.Add(newRow);
                return;
            }

            foreach (var detectorTask in item.Tasks)
            {
                foreach (var assayTask in detectorTask.AssayTasks)
                {
                    newRow = dt.NewRow();
                    newRow[I18nHelper.GetMessage("Export.Well")] = item.Name;
                    newRow[I18nHelper.GetMessage("Export.Target")] = assayTask.Detector.Name;
                    newRow[I18nHelper.GetMessage("Export.Dye")] = assayTask.Assay.DyeName;
                    newRow[I18nHelper.GetMessage("Export.Task")] = assayTask.TaskType.GetLocalizationString();

                    createCtResultDataRowWithTasks(item, assayTask.Assay, newRow);

                    if (!string.IsNullOrEmpty(item.SampleId))
                    {
                        newRow[I18nHelper.GetMessage("Export.SampleID")] = item.SampleId;
                    }
                    dt.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Fills the Ct columns of a row from the analysis result for the well and the assay's
        /// channel. Replicate statistics come from the result that GetCtScResult returns. Ct is
        /// written only when positive, concentration mean and SD only when the well's concentration
        /// is positive, and concentration text only when it is nonzero. An omitted well gets null
        /// instead of each value it would show.
        /// </summary>
        private void createCtResultDataRowWithTasks(Well well, Assay assay, DataRow newRow)
        {
            var analysisResult = _exper.Analysis.Result;
            if (analysisResult != null)//有结果
            {
                var wcResult = analysisResult.GetWcResult(well.WellIndex, assay.ChannelIndex);
                var wdsResultCount = analysisResult.WcResults.Where(w => w.Concentration > 0).Count();
                var scResult = _exper.GetCtScResult(wcResult);
                if (scResult != null)//Sc有结果
                {

                    if (!well.Omit)
                    {
                        // Means and SDs are rounded to two places and then formatted, so 24.456
                        // becomes 24.46.
                        newRow[I18nHelper.GetMessage("Export.CtMean")] = System.Math.Round(scResult.CtMean, 2).ToString("0.##");
                        newRow[I18nHelper.GetMessage("Export.CtSD")] = System.Math.Round(scResult.CtSD, 2).ToString("0.##");
                    }
                    else
                    {
                        newRow[I18nHelper.GetMessage("Export.CtMean")] = null;
                        newRow[I18nHelper.GetMessage("Export.CtSD")] = null;
                    }

                    if (wcResult.Concentration > 0)
                    {
                        if (!well.Omit)
                        {
                            newRow[I18nHelper.GetMessage("Export.ConcentrationSD")] = scResult.ConcentrationSD.ToString("0.##");
                            newRow[I18nHelper.GetMessage("Export.ConcentrationMean")] = scResult.ConcentrationMean.ToString("0.##");
                        }
                        else
                        {
                            newRow[I18nHelper.GetMessage("Export.ConcentrationSD")] = null;
                            newRow[I18nHelper.GetMessage("Export.ConcentrationMean")] = null;
                        }
                    }
                }

                if (wcResult.Ct > 0)
                {
                    if (!well.Omit)
                        newRow[I18nHelper.GetMessage("Export.Ct")] = System.Math.Round(wcResult.Ct, 2).ToString();
                    else
                        newRow[I18nHelper.GetMessage("Export.Ct")] = null;
                }

                // A zero concentration writes an empty string rather than leaving the cell unset.
                var concentration = "";
                if (wcResult.Concentration != 0)
                {
                    concentration = ConcentrationHelper.Format(wcResult.Concentration);
                }

                newRow[I18nHelper.GetMessage("Export.Concentration")] = concentration;
            }
        } 
        #endregion

        #region 分型
        /// <summary>
        /// Shorthand for the experiment's analysis. It is read on each use, so it follows the
        /// current _exper.
        /// </summary>
        private AnalysisInfo AnalysisInfo
        {
            get { return _exper.Analysis; }
        }

        /// <summary>
        /// Only the first detector setting of the SNP analysis decides whether the allele values
        /// are Ct or fluorescence, for the whole table. DetectorSettings must hold at least one
        /// entry.
        /// </summary>
        private bool isAnalyaisCt
        {
            get { return AnalysisInfo.Setting.SnpSetting.DetectorSettings[0].DataKind == SnpAnalysisDataKind.Ct; }
        }

        private bool isAnalyaisFluorescence
        {
            get { return AnalysisInfo.Setting.SnpSetting.DetectorSettings[0].DataKind == SnpAnalysisDataKind.Fluorescence; }
        }

        /// <summary>
        /// Writes the genotyping table. Columns 9 and 10, which come after the eight fixed columns,
        /// are the two allele value columns.
        /// </summary>
        private void ExportSnpResult(ExcelHelper eh)
        {
            logger.Debug("ExportSnpResult called.");

            int top = 1;
            int left = 1;

            DataTable dt = createSnpAnaysisResultTable();

            var formats = new Dictionary<int, string>();

            for (int i = 0; i < 2; i++)
            {
                formats.Add(i + 9, TwoDecimalFormatString);
            }
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.SnpResult));
            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        private void ExportSnpResult()
        {
            DataTable dt = createSnpAnaysisResultTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.SnpResult);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Builds the genotyping table. The two allele value columns are named for Ct or for
        /// fluorescence according to the analysis data kind, and neither pair is added for any
        /// other kind.
        /// </summary>
        private DataTable createSnpAnaysisResultTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Target"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Task"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Allele1-Dye"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Allele2-Dye"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.SampleID"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Genotype"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Manual"));
            if (isAnalyaisCt)
            {
                dt.Columns.Add(I18nHelper.GetMessage("Export.Allele1-Ct"));
                dt.Columns.Add(I18nHelper.GetMessage("Export.Allele2-Ct"));
            }
            else if (isAnalyaisFluorescence)
            {
                dt.Columns.Add(I18nHelper.GetMessage("Export.Allele1-Fluorescence"));
                dt.Columns.Add(I18nHelper.GetMessage("Export.Allele2-Fluorescence"));
            }
           

            var wells = GetArrangedWells();
            foreach (var item in wells)
            {
                createSNPResultRowsWithWell(dt, item);
            }
            return dt;
        }

        /// <summary>
        /// Finds a well's genotyping result by well index; returns null when the well has none.
        /// </summary>
        private SnpWdResult getSnpWdResult(int wellIndex)
        {
            return AnalysisInfo.Result.SnpResult.WdResults.FirstOrDefault(r => r.WellIndex == wellIndex);
        }
        /// <summary>
        /// Adds rows for one well. A well without tasks gets a row with its name and sample.
        /// Otherwise a detector task yields a row only when it has exactly two assay tasks, the
        /// first read as allele 1 and the second as allele 2; detector tasks with any other count
        /// add nothing.
        /// </summary>
        private void createSNPResultRowsWithWell(DataTable dt, Well item)
        {
            DataRow newRow;
            if (item.Tasks.Count == 0)
            {
                newRow = dt.NewRow();

                if (!string.IsNullOrEmpty(item.SampleId))
                {
                    newRow[I18nHelper.GetMessage("Export.SampleID")] = item.SampleId;
                }

                newRow[I18nHelper.GetMessage("Export.Well")] = item.Name;
                dt.Rows.Add(newRow);
                return;
            }

            foreach (var detectorTask in item.Tasks)
            {      
                if (detectorTask.AssayTasks.Count == 2)
                {
                    newRow = dt.NewRow();
                    newRow[I18nHelper.GetMessage("Export.Well")] = item.Name;
                    newRow[I18nHelper.GetMessage("Export.Target")] = detectorTask.AssayTasks[0].Detector.Name;
                    newRow[I18nHelper.GetMessage("Export.Allele1-Dye")] = detectorTask.AssayTasks[0].Assay.DyeName;
                    newRow[I18nHelper.GetMessage("Export.Allele2-Dye")] = detectorTask.AssayTasks[1].Assay.DyeName;
                    newRow[I18nHelper.GetMessage("Export.Task")] = detectorTask.AssayTasks[0].TaskType.GetLocalizationString();

                    // The genotyping result is looked up by well alone, so two-allele detector
                    // tasks in the same well share the same values.
                    createSnpResultDataRowWithTasks(item, newRow);

                    if (!string.IsNullOrEmpty(item.SampleId))
                    {
                        newRow[I18nHelper.GetMessage("Export.SampleID")] = item.SampleId;
                    }
                    dt.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Fills the manual flag, allele values and genotype from the well's genotyping result;
        /// with no result the row keeps only the well fields. Omitted wells get null allele values
        /// but still show the genotype and the manual flag.
        /// </summary>
        private void createSnpResultDataRowWithTasks(Well well, DataRow newRow)
        {
            var wdResult = getSnpWdResult(well.WellIndex);
            if (wdResult != null)//有结果
            {

                var manual = "";
                if (wdResult.IsManual)
                {
                    manual = I18nHelper.GetMessage("Export.Yes");
                }
                newRow[I18nHelper.GetMessage("Export.Manual")] = manual;
                if (isAnalyaisCt)
                {
                    if (!well.Omit)
                    {
                        // A Ct that formats as 0 with up to two decimals is written as a dash.
                        // Both 0 and 0.004 format as 0 and so become a dash, while 0.006 formats
                        // as 0.01 and is written.
                        if (wdResult.Data[0].ToString("0.##") == "0")
                            newRow[I18nHelper.GetMessage("Export.Allele1-Ct")] = "-";
                        else
                            newRow[I18nHelper.GetMessage("Export.Allele1-Ct")] = wdResult.Data[0].ToString("0.##");
                        if (wdResult.Data[1].ToString("0.##") == "0")
                            newRow[I18nHelper.GetMessage("Export.Allele2-Ct")] = "-";
                        else
                            newRow[I18nHelper.GetMessage("Export.Allele2-Ct")] = wdResult.Data[1].ToString("0.##");
                    }
                    else
                    {
                        newRow[I18nHelper.GetMessage("Export.Allele1-Ct")] = null;
                        newRow[I18nHelper.GetMessage("Export.Allele2-Ct")] = null;
                    }
                    
                }
                else
                {
                    // Fluorescence values are written as formatted numbers, with no dash for zero.
                    if (!well.Omit)
                    {
                        newRow[I18nHelper.GetMessage("Export.Allele1-Fluorescence")] = wdResult.Data[0].ToString("0.##");
                        newRow[I18nHelper.GetMessage("Export.Allele2-Fluorescence")] = wdResult.Data[1].ToString("0.##");
                    }
                    else
                    {
                        newRow[I18nHelper.GetMessage("Export.Allele1-Fluorescence")] = null;
                        newRow[I18nHelper.GetMessage("Export.Allele2-Fluorescence")] = null;
                    }
                }
                newRow[I18nHelper.GetMessage("Export.Genotype")] = wdResult.Genotype.GetLocalizationString();
            }
        }
        #endregion

        #region 相对定量分析结果
        /// <summary>
        /// Writes the relative quantification table with two-decimal formats on the value columns
        /// that follow Sample ID and Target.
        /// </summary>
        private void ExportRelativeResult(ExcelHelper eh)
        {
            int top = 1;
            int left = 1;

            DataTable dt = createRelativeAnaysisResultTable();

            var isDdCt = _exper.Analysis.Setting.RqSetting.Algorithm == RqAnalysisAlgorithm.DeltaDeltaCt;

            var formats = new Dictionary<int, string>();
            // Formats columns i + 3 for i from 0 to 6. For ΔΔCt every one of them is formatted.
            // Otherwise only columns 3 and 4 (Ct mean, Ct SD) and 7 to 9 (average, max, min) are
            // formatted; 5 and 6 are skipped because ConcentrationHelper already formats the
            // normalized quantities as text.
            for (int i = 0; i < 7; i++)
            {
                if ((isDdCt) || (!isDdCt && i < 2) || i > 3)
                {
                    formats.Add(i + 3, TwoDecimalFormatString); 
                }
                
            }
            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.RelativeResult));
            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        private void ExportRelativeResult()
        {
            DataTable dt = createRelativeAnaysisResultTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.RelativeResult);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Builds one row per sample-and-target result of the relative analysis. For the ΔΔCt
        /// algorithm the four middle columns hold the ΔCt statistics and ΔΔCt. Otherwise they hold
        /// Ct SD and the normalized quantity mean and SD. Average, max and min follow.
        /// </summary>
        private DataTable createRelativeAnaysisResultTable()
        {
            var isDdCt = _exper.Analysis.Setting.RqSetting.Algorithm == RqAnalysisAlgorithm.DeltaDeltaCt;

            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.SampleID"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Target"));

            if (isDdCt)
            {
                dt.Columns.Add(I18nHelper.GetMessage("Export.CtMean"));
                dt.Columns.Add(I18nHelper.GetMessage("Export.DeltaCtMean"));
                dt.Columns.Add(I18nHelper.GetMessage("Export.DeltaCtSD"));
                dt.Columns.Add(I18nHelper.GetMessage("Export.DeltaDeltaCt"));
            }
            else
            {
                dt.Columns.Add(I18nHelper.GetMessage("Export.CtMean"));
                dt.Columns.Add(I18nHelper.GetMessage("Export.CtSD"));
                dt.Columns.Add(I18nHelper.GetMessage("Export.NormalizedQuantityMean"));
                dt.Columns.Add(I18nHelper.GetMessage("Export.NormalizedQuantityStdDev"));
            }

            dt.Columns.Add(I18nHelper.GetMessage("Export.Avg"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Max"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.Min"));

            var rqResult = _exper.Analysis.Result.RqResult;
            DataRow line;

            foreach (var sdResult in rqResult.SdResults)
            {
                line = dt.NewRow();
                // First throws when no detector carries the result's target name. The lookup below
                // throws when the sample has no replicate result for that target's first assay.
                var assays = _exper.Detector_Collection.First(d => d.Name == sdResult.DetectorName).Assays;
                // The Ct statistics come from the sample's replicate result on the target's first
                // assay, whatever its task type.
                var scResult = _exper.Analysis.Result.ScResults.First(s => s.SampleId == sdResult.SampleId && s.Assay == assays[0]);

                line[I18nHelper.GetMessage("Export.SampleID")] = sdResult.SampleId;
                line[I18nHelper.GetMessage("Export.Target")] = sdResult.DetectorName;

                if (isDdCt)
                {
                    line[I18nHelper.GetMessage("Export.CtMean")] = scResult.CtMean.ToString("0.##");
                    line[I18nHelper.GetMessage("Export.DeltaCtMean")] = sdResult.DeltaCtMean.ToString("0.##");
                    line[I18nHelper.GetMessage("Export.DeltaCtSD")] = sdResult.DeltaCtSD.ToString("0.##");
                    line[I18nHelper.GetMessage("Export.DeltaDeltaCt")] = sdResult.DeltaDeltaCt.ToString("0.##");
                }
                else
                {
                    line[I18nHelper.GetMessage("Export.CtMean")] = scResult.CtMean.ToString("0.##");
                    line[I18nHelper.GetMessage("Export.CtSD")] = scResult.CtSD.ToString("0.##");
                    line[I18nHelper.GetMessage("Export.NormalizedQuantityMean")] = ConcentrationHelper.Format(sdResult.NormalizedQuantityMean);
                    line[I18nHelper.GetMessage("Export.NormalizedQuantityStdDev")] = ConcentrationHelper.Format(sdResult.NormalizedQuantityStdDev);
                }

                line[I18nHelper.GetMessage("Export.Avg")] = sdResult.Avg.ToString("0.##");
                line[I18nHelper.GetMessage("Export.Max")] = sdResult.Max.ToString("0.##");
                line[I18nHelper.GetMessage("Export.Min")] = sdResult.Min.ToString("0.##");

                dt.Rows.Add(line);
            }
            return dt;
        } 
        #endregion

        #region HRM原始
        /// <summary>
        /// Writes the HRM raw table into a worksheet with no column formats.
        /// </summary>
        private void ExportHRMRaw(ExcelHelper eh)
        {
            logger.Debug("ExportHRMRaw called.");

            int top = 1;
            int left = 1;

            DataTable dt = createHRMRawAnaysisResultTable();

            var formats = new Dictionary<int, string>();

            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.HRMRaw));
            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }

        private void ExportHRMRaw()
        {
            DataTable dt = createHRMRawAnaysisResultTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.HRMRaw);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Builds one row per HRM temperature point for every well and used channel that has an
        /// assay task and an HRM well result. Each row holds the HRM temperature, the melt
        /// intensity at the same index and the melt derivative at the matching grid position.
        /// </summary>
        private DataTable createHRMRawAnaysisResultTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HRM.Temperature"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HRM.Fluorescence"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HRM.Derivative"));

            var wells = GetArrangedWells();
            var usedChannels = _exper.GetPlateUsedChannels();
            DataRow newRow;
            foreach (var well in wells)
            {
                foreach (var channel in usedChannels)
                {
                    int channelIndex = channel - 1;
                    var assayTask = well.FindAssayTasks(x => x.ChannelIndex == channelIndex).FirstOrDefault();
                    var hrmAssayTask= well.FindAssayTasks(x => x.ChannelIndex == channelIndex).FirstOrDefault();
                    if (assayTask != null)
                    {
                        // Both results are found by the assay task's target name and channel;
                        // whether an HRM result exists decides whether the well gets rows.
                        var meltAssayResult = _exper.Analysis.Result.MeltResult.AssayResults.Find(hrmAssayTask.Detector.Name, channelIndex);
                        var hrmAssayResult = _exper.Analysis.Result.HRMResult.AssayResults.Find(hrmAssayTask.Detector.Name, channelIndex);
                        if (hrmAssayResult != null)
                        {
                            var meltWcResult = meltAssayResult.WcResults.FirstOrDefault(x => x.WellIndex == well.WellIndex);
                            var hrmWcResult = hrmAssayResult.HRMWcResults.FirstOrDefault(x => x.WellIndex == well.WellIndex);
                            if (hrmWcResult != null)
                            {
                                // Rows run for every HRM temperature point, and the melt
                                // intensities at the same index must be at least as long; the
                                // derivative at the reading's temperature is at the index scaled
                                // by the grid ratio (derivative points per gap between readings).
                                for (int i = 0; i < hrmWcResult.TempData.Count(); i++)
                                {
                                    newRow = dt.NewRow();
                                    newRow[I18nHelper.GetMessage("Export.Well")] = well.Name;
                                    if (!well.Omit)
                                    {
                                        newRow[I18nHelper.GetMessage("Export.HRM.Temperature")] = hrmWcResult.TempData[i].ToString("0.##");
                                        newRow[I18nHelper.GetMessage("Export.HRM.Fluorescence")] = meltWcResult.Intensities[i].ToString("0.##");
                                        // With 401 derivative points and 41 intensities, point 3
                                        // reads derivative 3 * 400 / 40 = 30. The multiplication
                                        // comes before the integer division, so rounding does not
                                        // build up along the curve.
                                        newRow[I18nHelper.GetMessage("Export.HRM.Derivative")] = meltWcResult.Derivatives[i * (meltWcResult.Derivatives.Length - 1) / (meltWcResult.Intensities.Length - 1)].ToString("0.##");
                                    }
                                    else
                                    {
                                        newRow[I18nHelper.GetMessage("Export.HRM.Temperature")] = null;
                                        newRow[I18nHelper.GetMessage("Export.HRM.Fluorescence")] = null;
                                        newRow[I18nHelper.GetMessage("Export.HRM.Derivative")] = null;
                                    }
                                    dt.Rows.Add(newRow);
                                }
                            }
                        }
                    }
                }
            }
            return dt;
        }
        #endregion

        #region HRM对齐
        private void ExportHRMAligned(ExcelHelper eh)
        {
            logger.Debug("ExportHRMAligned called.");

            int top = 1;
            int left = 1;

            DataTable dt = createHRMAliAnaysisResultTable();

            var formats = new Dictionary<int, string>();

            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.HRMAligned));
            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }
        private void ExportHRMAligned()
        {
            DataTable dt = createHRMAliAnaysisResultTable();
            dt.TableName= I18nHelper.GetEnumText(ExperExportItems.HRMAligned);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Builds one row per HRM temperature point with the aligned fluorescence, for every well
        /// and used channel that has an assay task and an HRM assay result.
        /// </summary>
        private DataTable createHRMAliAnaysisResultTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HRM.Temperature"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HRM.AlignedFlu"));

            var wells = GetArrangedWells();
            var usedChannels = _exper.GetPlateUsedChannels();
            DataRow newRow;
            foreach (var well in wells)
            {
                foreach (var channel in usedChannels)
                {
                    int channelIndex = channel - 1;
                    var assayTask = well.FindAssayTasks(x => x.ChannelIndex == channelIndex).FirstOrDefault();
                    if (assayTask != null)
                    {
                        var hrmAssayResult = _exper.Analysis.Result.HRMResult.AssayResults.Find(assayTask.Detector.Name, channelIndex);
                        if (hrmAssayResult != null)
                        {
                            // The HRM well result is matched by well index within the assay result
                            // for this target and channel.
                            var hrmWcResult = hrmAssayResult.HRMWcResults.FirstOrDefault(x => x.WellIndex == well.WellIndex);
                            // A channel with a result but no entry for this well makes
                            // hrmWcResult null.
                            for (int i = 0; i < hrmWcResult.TempData.Count(); i++)
                            {
                                newRow = dt.NewRow();
                                newRow[I18nHelper.GetMessage("Export.Well")] = well.Name;
                                if (!well.Omit)
                                {
                                    newRow[I18nHelper.GetMessage("Export.HRM.Temperature")] = hrmWcResult.TempData[i].ToString("0.##");
                                    newRow[I18nHelper.GetMessage("Export.HRM.AlignedFlu")] = hrmWcResult.AlignedData[i].ToString("0.##");
                                }
                                else
                                {
                                    newRow[I18nHelper.GetMessage("Export.HRM.Temperature")] = null;
                                    newRow[I18nHelper.GetMessage("Export.HRM.AlignedFlu")] = null;
                                }
                                dt.Rows.Add(newRow);
                            }
                        }
                    }
                }
            }
            return dt;
        } 
        #endregion

        #region HRM差异
        private void ExportHRMDifference(ExcelHelper eh)
        {
            logger.Debug("ExportHRMDifference called.");

            int top = 1;
            int left = 1;

            DataTable dt = createHRMDifAnaysisResultTable();

            var formats = new Dictionary<int, string>();

            eh.AddWorksheet(I18nHelper.GetEnumText(ExperExportItems.HRMDifference));
            eh.DataTableToExcel(dt, top, left, true, formats);
            eh.FreezePanes("A2");
        }
        private void ExportHRMDifference()
        {
            DataTable dt = createHRMDifAnaysisResultTable();
            dt.TableName = I18nHelper.GetEnumText(ExperExportItems.HRMDifference);
            this.DataTable.Add(dt);
        }

        /// <summary>
        /// Same row layout as the aligned table, holding the difference curve value at each HRM
        /// temperature point.
        /// </summary>
        private DataTable createHRMDifAnaysisResultTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(I18nHelper.GetMessage("Export.Well"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HRM.Temperature"));
            dt.Columns.Add(I18nHelper.GetMessage("Export.HRM.Difference"));

            var wells = GetArrangedWells();
            var usedChannels = _exper.GetPlateUsedChannels();
            DataRow newRow;
            foreach (var well in wells)
            {
                foreach (var channel in usedChannels)
                {
                    int channelIndex = channel - 1;
                    var assayTask = well.FindAssayTasks(x => x.ChannelIndex == channelIndex).FirstOrDefault();
                    if (assayTask != null)
                    {
                        var hrmAssayResult = _exper.Analysis.Result.HRMResult.AssayResults.Find(assayTask.Detector.Name, channelIndex);
                        if (hrmAssayResult != null)
                        {
                            var hrmWcResult = hrmAssayResult.HRMWcResults.FirstOrDefault(x => x.WellIndex == well.WellIndex);
                            for (int i = 0; i < hrmWcResult.TempData.Count(); i++)
                            {
                                newRow = dt.NewRow();
                                newRow[I18nHelper.GetMessage("Export.Well")] = well.Name;
                                if (!well.Omit)
                                {
                                    newRow[I18nHelper.GetMessage("Export.HRM.Temperature")] = hrmWcResult.TempData[i].ToString("0.##");
                                    newRow[I18nHelper.GetMessage("Export.HRM.Difference")] = hrmWcResult.DifferenceData[i].ToString("0.##");
                                }
                                else
                                {
                                    newRow[I18nHelper.GetMessage("Export.HRM.Temperature")] = null;
                                    newRow[I18nHelper.GetMessage("Export.HRM.Difference")] = null;
                                }
                                dt.Rows.Add(newRow);
                            }
                        }
                    }
                }
            }
            return dt;
        } 
        #endregion
        #endregion

            #region 分型结果输出
        /// <summary>
        /// Writes the genotyping summary as its own workbook in the stage folder. The output name
        /// is the experiment name, a dash and the item's localized text.
        /// </summary>
        private void ExportAllelicDisResults()
        {

            DataTable dataTable =  createAllelicDisResultsTable();
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.AllelicDis);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(dataTable, outPut,filePath);
        }

        /// <summary>
        /// Builds one row per detector task of each arranged well with the well, sample, both
        /// allele Ct values, genotype call and whether the call was manual or automatic. A leading
        /// column with an empty name comes before these and is not filled here.
        /// </summary>
        private DataTable createAllelicDisResultsTable()
        {
            var header = new List<string>() { I18nHelper.GetMessage("Export.Well"), I18nHelper.GetMessage("Export.Sample"), I18nHelper.GetMessage("Export.Ct1"), I18nHelper.GetMessage("Export.Ct2"), I18nHelper.GetMessage("Export.Call"), I18nHelper.GetMessage("Export.Type") };
            DataTable dt = new DataTable();
            dt.Columns.Add(string.Empty);
            foreach (var Field in header)
            {
                dt.Columns.Add(Field);
            }
            DataRow line;
            var wells = GetArrangedWells();
            foreach (var item in wells)
            {
                foreach (var detectorTask in item.Tasks)
                {
                    line = dt.NewRow();
                    line[I18nHelper.GetMessage("Export.Well")] = item.Name;
                    if (!string.IsNullOrEmpty(item.SampleId))
                    {
                        line[I18nHelper.GetMessage("Export.Sample")] = item.SampleId;
                    }
                    // The result is per well, so every detector task of a well repeats the same Ct
                    // values and call.
                    var wdResult = getSnpWdResult(item.WellIndex);
                    if (wdResult != null)
                    {
                        if (!item.Omit)
                        {
                            // A value that formats as 0 is shown as a dash, as in the genotyping
                            // table.
                            if (wdResult.Data[0].ToString("0.##") == "0")
                                line[I18nHelper.GetMessage("Export.Ct1")] = "-";
                            else
                                line[I18nHelper.GetMessage("Export.Ct1")] = wdResult.Data[0].ToString("0.##");
                            if (wdResult.Data[1].ToString("0.##") == "0")
                                line[I18nHelper.GetMessage("Export.Ct2")] = "-";
                            else
                                line[I18nHelper.GetMessage("Export.Ct2")] = wdResult.Data[1].ToString("0.##");
                        }
                        else
                        {
                            line[I18nHelper.GetMessage("Export.Ct1")] = null;
                            line[I18nHelper.GetMessage("Export.Ct2")] = null;
                        }
                    }
                    if (wdResult != null)
                    {
                        line[I18nHelper.GetMessage("Export.Call")] = wdResult.Genotype.GetLocalizationString();
                        line[I18nHelper.GetMessage("Export.Type")] = I18nHelper.GetMessage(wdResult.IsManual ? "Export.ManualCall" : "Export.AutoCall");
                    }
                    dt.Rows.Add(line);
                }
            }
            return dt;
        }
        #endregion

        #region 终点检测结果输出
        /// <summary>
        /// Writes the end-point table as its own workbook in the stage folder.
        /// </summary>
        private void ExportEndPointResults()
        {

            DataTable dataTable = createEndPointResultsTable();
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.EndPoint);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(dataTable, outPut,filePath);

        }

        /// <summary>
        /// Builds one row per assay task with the dye, task name and sample. Each row also holds
        /// the last fluorescence value of that channel's curve and the well's genotype call.
        /// </summary>
        private DataTable createEndPointResultsTable()
        {
            var header = new List<string>() { I18nHelper.GetMessage("Export.Well"), I18nHelper.GetMessage("Export.Fluor"), I18nHelper.GetMessage("Export.Content"), I18nHelper.GetMessage("Export.Sample"), I18nHelper.GetMessage("Export.EndRFU"), I18nHelper.GetMessage("Export.Call") };
            DataTable dt = new DataTable();
            dt.Columns.Add(string.Empty);
            foreach (var Field in header)
            {
                dt.Columns.Add(Field);
            }
            DataRow line = null;
            var wells = GetArrangedWells();
            foreach (var item in wells)
            {
                var wdResult = getSnpWdResult(item.WellIndex);
                foreach (var detectorTask in item.Tasks)
                {
                    foreach (var assayTask in detectorTask.AssayTasks)
                    {
                        var assay = assayTask.Assay;
                        line = dt.NewRow();
                        line[I18nHelper.GetMessage("Export.Well")] = item.Name;
                        line[I18nHelper.GetMessage("Export.Fluor")] = assay.DyeName;
                        line[I18nHelper.GetMessage("Export.Content")] = assayTask.TaskName;
                        line[I18nHelper.GetMessage("Export.Sample")] = item.SampleId;
                        // The well's fluorescence on the assay's dye at the last reading.
                        var curve = _exper.Analysis.CtData.GetIntensities(assay.ChannelIndex, item.WellIndex);
                        // A null curve leaves the end value empty.
                        if (curve != null)
                            line[I18nHelper.GetMessage("Export.EndRFU")] = curve.Last().ToString("0.##");
                        if (wdResult != null)
                            line[I18nHelper.GetMessage("Export.Call")] = wdResult.Genotype.GetLocalizationString();
                        dt.Rows.Add(line);
                    }
                }
            }
            return dt;
        }
        #endregion

        #region 基因表达结果输出
        /// <summary>
        /// Writes the gene expression table as its own workbook in the stage folder.
        /// </summary>
        private void ExportGeneExpressionResults()
        {
            DataTable dataTable = createGeneExpressionResultsTable();
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.GeneExpression);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(dataTable, outPut,filePath);
        }

        /// <summary>
        /// Builds the gene expression table from the relative result. Each target and sample gets
        /// the expression, its SEMs, the mean Ct and the Ct SEM, and the control column marks the
        /// reference sample.
        /// </summary>
        private DataTable createGeneExpressionResultsTable()
        {
            var header = new List<string>() { I18nHelper.GetMessage("Export.Target"), I18nHelper.GetMessage("Export.Sample"), I18nHelper.GetMessage("Export.Ctrl"), I18nHelper.GetMessage("Export.Expression"),
                I18nHelper.GetMessage("Export.ExpressionSEM"), I18nHelper.GetMessage("Export.CorrectedExpressionSEM"), I18nHelper.GetMessage("Export.MeanCt"), I18nHelper.GetMessage("Export.CtSEM") };
            DataTable dt = new DataTable();
            dt.Columns.Add(string.Empty);
            foreach (var Field in header)
            {
                dt.Columns.Add(Field);
            }
            // One row per target and sample of the relative result; each SEM is the matching SD over
            // the square root of the number of the sample's replicate wells with a Ct.
            foreach (var sdResult in _exper.Analysis.Result.RqResult.SdResults)
            {
                // Statistics come from the target's first assay, as in the relative quantification
                // table.
                var assay = _exper.Detector_Collection.First(d => d.Name == sdResult.DetectorName).Assays[0];
                var scResult = _exper.Analysis.Result.ScResults.First(s => s.SampleId == sdResult.SampleId && s.Assay == assay);
                // n counts the non-omitted wells of this sample that have a task on the same assay
                // and task type and a positive Ct on that channel. Four such wells give sqrt 4 =
                // 2, so an SD of 0.6 becomes an SEM of 0.3.
                var sqrtN = Math.Sqrt(_exper.Plate.Wells.Count(w => !w.Omit && w.SampleId == sdResult.SampleId && w.FindAssayTasks(t => t.Assay == assay && t.TaskType == scResult.TaskType).Any()
                    && _exper.Analysis.Result.GetWcResult(w.WellIndex, assay.ChannelIndex).Ct > 0));
                var line = dt.NewRow();
                line[I18nHelper.GetMessage("Export.Target")] = sdResult.DetectorName;
                line[I18nHelper.GetMessage("Export.Sample")] = sdResult.SampleId;
                // The sample ID is compared against the experiment's reference sample ID.
                line[I18nHelper.GetMessage("Export.Ctrl")] = sdResult.SampleId == _exper.GetReferenceSampleId() ? I18nHelper.GetMessage("Yes") : "";
                line[I18nHelper.GetMessage("Export.Expression")] = sdResult.Avg.ToString("0.##");
                line[I18nHelper.GetMessage("Export.ExpressionSEM")] = (sdResult.NormalizedQuantityStdDev / sqrtN).ToString("0.##");
                line[I18nHelper.GetMessage("Export.CorrectedExpressionSEM")] = (sdResult.DeltaCtSD / sqrtN).ToString("0.##");
                line[I18nHelper.GetMessage("Export.MeanCt")] = scResult.CtMean.ToString("0.##");
                line[I18nHelper.GetMessage("Export.CtSEM")] = (scResult.CtSD / sqrtN).ToString("0.##");
                dt.Rows.Add(line);
            }
            return dt;
        }
        #endregion

        #region 融解扩增曲线输出
        //扩增曲线data，扩增曲线对应的检测名数组
        private void ExportMeltAmpResults()
        {
            // Builds one melt amplitude table per dye used in the arranged wells. All tables are
            // written, with the dye names passed alongside, as one workbook in the stage folder.
            var tables = new List<DataTable>();
            var dyeNames = GetDyeName();

            foreach (var dye in dyeNames)
            {
                var detectorNames = GetDetectorNames(dye);
                var table = createMeltAmpResultsTable(dye, detectorNames);
                tables.Add(table);
            }
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.MeltAmpData);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(tables, outPut, dyeNames,filePath);
        }

        /// <summary>
        /// Builds the table for one dye. It has a temperature column and one column per well whose
        /// detector tasks use that dye, filled with each such well's melt intensity at every grid
        /// point.
        /// </summary>
        private DataTable createMeltAmpResultsTable(string dyeName, List<string> detectorNames)
        {
            var dt = new DataTable();
            dt.TableName = dyeName;
            dt.Columns.Add(string.Empty);
            dt.Columns.Add(I18nHelper.GetMessage("Export.AmpTemperature"));

            // One column, named after the well, is added for each detector task of the well that
            // has an assay on the dye. This loop uses the plate's own order, not the arranged
            // order.
            foreach (var well in _exper.Plate.Wells)
            {
                if (well.Tasks.Count > 0)
                {
                    foreach (var task in well.Tasks)
                    {
                        if (task.Assays.Where(x => x.DyeName == dyeName).Count() > 0)
                            dt.Columns.Add(well.Name);
                    }
                }
            }

            // Finds the dye's channel. The break leaves only the assay loop, so when several
            // detectors use the dye the last one's channel wins; 0 remains when none does.
            int channelIndex = 0;
            foreach (var detectors in _exper.Detector_Collection)
            {
                for (int j = 0; j < detectors.Assays.Count; j++)
                {
                    if (detectors.Assays[j].DyeName == dyeName)
                    {
                        channelIndex = detectors.Assays[j].ChannelIndex;
                        break;
                    }
                }

            }
            // Keeps the melt results on that channel whose target is one of the dye's targets.
            var assayResultList = _exper.Analysis.Result.MeltResult.AssayResults.Where(x => x.ChannelIndex == channelIndex && detectorNames.Contains(x.DetectorName)).ToList();

            // Grid spacing is the StepTemp of the last step in the melt stage the stage logic
            // picked. It is 0 when that stage is not a melt stage, in which case every row shows
            // the start temperature.
            double stepTemp = 0;
            if (_exper.Run_Program.Stages[meltStageIdx].StageType == RunStageType.Melt)
            stepTemp = _exper.Run_Program.Stages[meltStageIdx].Steps.Last().StepTemp.Value;
            double interpolation_beginTemp = 0;

            // The row count comes from the first well result of the first matching assay result,
            // which must exist.
            for (int i = 0; i < assayResultList[0].WcResults[0].Intensities.Count(); i++)
            {
                var rows = dt.NewRow();
                foreach (var assayResult in assayResultList)
                {
                    for (int j = 0; j < assayResult.WcResults.Count; j++)
                    {
                        // The temperature is each well's start temperature plus i times the step;
                        // start 65 and step 0.5 give 66.5 at i = 3. The cell is rewritten for
                        // every well result, so the last one's start temperature is what remains.
                        rows[I18nHelper.GetMessage("Export.AmpTemperature")] = (assayResult.WcResults[j].StartTemp + interpolation_beginTemp).ToString("0.##");//注意这里我加上了插值的数值
                        // The well is found by index among the plate's wells, and its name is the
                        // column name.
                        var wellName = _exper.Plate.Wells.Where(x => x.WellIndex == assayResult.WcResults[j].WellIndex).FirstOrDefault().Name;
                        var well = _exper.Plate.Wells.Where(x => x.WellIndex == assayResult.WcResults[j].WellIndex).FirstOrDefault();
                        if (well != null)
                        {
                            if (!well.Omit)
                                rows[wellName] = assayResult.WcResults[j].Intensities[i];
                            else
                                rows[wellName] = null;
                        }
                        
                    }
                }
                // The offset grows by one step per row.
                interpolation_beginTemp += stepTemp;//插值段的开始温度 + 结束温度
                dt.Rows.Add(rows);
            }
            return dt;
        }
        #endregion

        #region 获取表格数据所用方法
        /// <summary>
        /// Distinct dye names of all assay tasks in the arranged wells, in first-seen order. Each
        /// one becomes a table and sheet name in the per-dye exports.
        /// </summary>
        private List<string> GetDyeName()
        {
            List<string> dyeNames = new List<string>();
            var wells = GetArrangedWells();
            foreach (var w in wells)
            {
                foreach (var t in w.Tasks)
                {
                    foreach (var a in t.AssayTasks)
                    {
                        dyeNames.Add(a.Assay.DyeName);
                    }
                }
            }
            dyeNames = dyeNames.Distinct().ToList();
            return dyeNames;
        }

        /// <summary>
        /// Distinct target names of the detector tasks in the arranged wells that have an assay
        /// task on the given dye.
        /// </summary>
        private List<string> GetDetectorNames(string dyeName)
        {
            List<string> detectorNames = new List<string>();
            var wells = GetArrangedWells();
            foreach (var w in wells)
            {
                foreach (var t in w.Tasks)
                {
                    foreach (var a in t.AssayTasks)
                    {
                        if (a.Assay.DyeName == dyeName)
                            detectorNames.Add(t.DetectorName);
                    }
                }
            }
            detectorNames = detectorNames.Distinct().ToList();
            return detectorNames;
        }
        #endregion
        //融解衍生
        private void ExportMeltDerResults()
        {
            // Builds one melt derivative table per dye and writes them as one workbook in the
            // stage folder.
            var tables = new List<DataTable>();
            var dyeNames = GetDyeName();

            foreach (var dye in dyeNames)
            {
                var detectorNames = GetDetectorNames(dye);
                var table = createMeltDerResultsTable(dye, detectorNames);
                tables.Add(table);
            }
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.MeltDerData);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(tables, outPut, dyeNames,filePath);
        }

        /// <summary>
        /// Same layout as the amplitude table, holding each well's melt derivative per grid point.
        /// The row count comes from the first well result's derivatives.
        /// </summary>
        private DataTable createMeltDerResultsTable(string dyeName, List<string> detectorNames)
        {
            var dt = new DataTable();
            dt.TableName = dyeName;
            dt.Columns.Add(string.Empty);
            dt.Columns.Add(I18nHelper.GetMessage("Export.AmpTemperature"));

            foreach (var well in _exper.Plate.Wells)
            {
                if (well.Tasks.Count > 0)
                {
                    foreach (var task in well.Tasks)
                    {
                        if (task.Assays.Where(x => x.DyeName == dyeName).Count() > 0)
                            dt.Columns.Add(well.Name);
                    }
                }
            }


            int channelIndex = 0;

            foreach (var detectors in _exper.Detector_Collection)
            {
                for (int j = 0; j < detectors.Assays.Count; j++)
                {
                    if (detectors.Assays[j].DyeName == dyeName)
                    {
                        channelIndex = detectors.Assays[j].ChannelIndex;
                        break;
                    }
                }

            }
            var assayResultList = _exper.Analysis.Result.MeltResult.AssayResults.Where(x => x.ChannelIndex == channelIndex && detectorNames.Contains(x.DetectorName)).ToList();

            double stepTemp = 0;
            if (_exper.Run_Program.Stages[meltStageIdx].StageType == RunStageType.Melt)
                stepTemp = _exper.Run_Program.Stages[meltStageIdx].Steps.Last().StepTemp.Value;

            // The derivative grid step is a tenth of the melt step, with a floor of 0.1. A step of
            // 2 degrees gives 0.2, a step of 0.5 gives 0.05 and is raised to 0.1, and a non-melt
            // stage's 0 also becomes 0.1.
            stepTemp /= 10;
            if (stepTemp < 0.1)
                stepTemp = 0.1;

            double interpolation_beginTemp = 0;

            for (int i = 0; i < assayResultList[0].WcResults[0].Derivatives.Count(); i++)
            {
                var rows = dt.NewRow();
                foreach (var assayResult in assayResultList)
                {
                    for (int j = 0; j < assayResult.WcResults.Count; j++)
                    {
                        rows[I18nHelper.GetMessage("Export.AmpTemperature")] = (assayResult.WcResults[j].StartTemp + interpolation_beginTemp).ToString("0.##");//注意这里我加上了插值的数值
                        var wellName = _exper.Plate.Wells.Where(x => x.WellIndex == assayResult.WcResults[j].WellIndex).FirstOrDefault().Name;
                        var well = _exper.Plate.Wells.Where(x => x.WellIndex == assayResult.WcResults[j].WellIndex).FirstOrDefault();
                        if (well != null)
                        {
                            if (!well.Omit)
                                rows[wellName] = assayResult.WcResults[j].Derivatives[i];
                            else
                                rows[wellName] = null;
                        }
                    }
                }
                interpolation_beginTemp += stepTemp;//插值段的开始温度 + 结束温度
                dt.Rows.Add(rows);
            }
            return dt;
        }


        #region 融解峰输出
        /// <summary>
        /// Writes the melt peak table as its own workbook in the stage folder.
        /// </summary>
        private void ExportMeltPeakResults()
        {
            DataTable dataTable = createMeltPeakResultsTable();
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.MeltPeakData);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(dataTable, outPut,filePath);
        }

        /// <summary>
        /// Builds one row per assay task of each arranged well with dye, task, target, sample and
        /// the peak columns. Begin and end temperatures are written as empty strings.
        /// </summary>
        private DataTable createMeltPeakResultsTable()
        {
            var header = new List<string>() { I18nHelper.GetMessage("Export.Well"), I18nHelper.GetMessage("Export.Fluor"), I18nHelper.GetMessage("Export.Content"), I18nHelper.GetMessage("Export.Target"), I18nHelper.GetMessage("Export.Sample"),
                I18nHelper.GetMessage("Export.MeltTemp"), I18nHelper.GetMessage("Export.PeakHeight"), I18nHelper.GetMessage("Export.BeginTemp"), I18nHelper.GetMessage("Export.EndTemp") };
            DataTable dt = new DataTable();
            dt.Columns.Add(string.Empty);
            foreach (var Field in header)
            {
                dt.Columns.Add(Field);
            }
            DataRow line = null;
            var wells = GetArrangedWells();
            foreach (var well in wells)
            {
                foreach (var target in well.Tasks)
                {
                    foreach (var task in target.AssayTasks)
                    {
                        var assay = task.Assay;
                        line = dt.NewRow();
                        line[I18nHelper.GetMessage("Export.Well")] = well.Name;
                        line[I18nHelper.GetMessage("Export.Fluor")] = assay.DyeName;
                        line[I18nHelper.GetMessage("Export.Content")] = task.TaskName;
                        line[I18nHelper.GetMessage("Export.Target")] = target.DetectorName;
                        line[I18nHelper.GetMessage("Export.Sample")] = well.SampleId;

                        // The melt result is matched by the task's channel and the target name,
                        // and the well result within it by well index.
                        var meltAssayResult = _exper.Analysis.Result.MeltResult.AssayResults.Where(x => x.ChannelIndex == task.ChannelIndex && x.DetectorName == target.DetectorName).FirstOrDefault();
                        var meltWcResult = meltAssayResult.WcResults.Where(x => x.WellIndex == well.WellIndex).FirstOrDefault();
                        // Every peak writes the same cells, so the row keeps the last valid peak's
                        // temperature and height; a well with no valid peak keeps those cells
                        // empty.
                        for (var i = 0; i < meltWcResult.ValidPeakCount; i++)
                        {
                            if (!well.Omit)
                            {
                                line[I18nHelper.GetMessage("Export.MeltTemp")] = meltWcResult.Peaks[i].Temp.ToString("0.##");
                                line[I18nHelper.GetMessage("Export.PeakHeight")] = meltWcResult.Peaks[i].Derivative;
                                line[I18nHelper.GetMessage("Export.BeginTemp")] = string.Empty;
                                line[I18nHelper.GetMessage("Export.EndTemp")] = string.Empty;
                            }
                            else
                            {
                                line[I18nHelper.GetMessage("Export.MeltTemp")] = null;
                                line[I18nHelper.GetMessage("Export.PeakHeight")] = null;
                                line[I18nHelper.GetMessage("Export.BeginTemp")] = null;
                                line[I18nHelper.GetMessage("Export.EndTemp")] = null;
                            }
                        }
                        dt.Rows.Add(line);
                    }
                }
            }
            return dt;
        }
        #endregion

        #region 融解板图输出
        /// <summary>
        /// Builds one plate-layout table per dye. NPOIHelper.RenderPlateToExcel then writes them,
        /// together with the experiment, as one workbook in the stage folder.
        /// </summary>
        private void ExportMeltPlateResults()
        {
            var tables = new List<DataTable>();
            var dyeNames = GetDyeName();//获取检测信息中探针名
            foreach (var dye in dyeNames)
            {
                var detectorNames = GetDetectorNames(dye);//获取染料对应的Target列表
                var table = createMeltPlateResultsTable(dye, detectorNames);
                tables.Add(table);
            }
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.MeltPlate);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderPlateToExcel(tables, outPut, dyeNames,filePath, this._exper);
        }

        /// <summary>
        /// Lays the plate out as a grid with two unnamed leading columns and one column per plate
        /// column. Each plate row takes four table rows: the task name, sample ID, first-peak
        /// height and second-peak height of each well that uses the dye.
        /// </summary>
        private DataTable createMeltPlateResultsTable(string dyeName, List<string> detectorNames)
        {
            var dt = new DataTable();
            dt.TableName = dyeName;
            // A second column with an empty name is allowed because DataTable gives unnamed
            // columns default names such as Column1 and Column2.
            dt.Columns.Add(string.Empty);
            dt.Columns.Add(string.Empty);

            for (int i = 1; i <= _exper.Plate.PlateType.ColumnCount; i++)
            {
                dt.Columns.Add(i.ToString());
            }
            // Each sub-row has its own running well index. Every visit adds the number of wells in
            // the window, so with full rows of 12 all four counters advance 0, 12, 24 and onward.
            int contentIndex = 0;
            int sampleIndex = 0;
            int peak1Index = 0;
            int peak2Index = 0;
            // i runs over RowCount * 4 table rows, and i % 4 picks the sub-row: 1 for task name, 2
            // for sample ID, 3 for first peak and 0 for second peak. An 8-row plate gives 32 table
            // rows.
            for (int i = 1; i <= _exper.Plate.PlateType.RowCount * 4; i++)
            {
                switch (i % 4)
                {
                    case 1:
                        var rows = dt.NewRow();
                        int columnNumber = 1;
                        // The window covers WellIndex from the counter up to one plate row
                        // further; for the second row of a 12-column plate that is 12 to 23. Cells
                        // are filled by the well's position in the list, counted from column 1.
                        var contentWells = (from x in _exper.Plate.Wells
                                           where x.WellIndex >= contentIndex && x.WellIndex < contentIndex + _exper.Plate.PlateType.ColumnCount
                                           select x).ToList();
                        foreach (var well in contentWells)
                        {
                            foreach (var task in well.Tasks)
                            {
                                var contentTask = task.AssayTasks.Where(x => x.Assay.DyeName == dyeName).FirstOrDefault();
                                if (contentTask != null)
                                {
                                    rows[columnNumber.ToString()] = contentTask.TaskName;
                                }
                            }
                            columnNumber++;
                            contentIndex++;
                        }
                        dt.Rows.Add(rows);
                        break;
                    case 2:
                        var rows1 = dt.NewRow();
                        int columnNumber1 = 1;
                        var sampleWells = (from x in _exper.Plate.Wells
                                          where x.WellIndex >= sampleIndex && x.WellIndex < sampleIndex + _exper.Plate.PlateType.ColumnCount
                                          select x).ToList();
                        foreach (var well in sampleWells)
                        {
                            foreach (var task in well.Tasks)
                            {
                                var sampleTask = task.AssayTasks.Where(x => x.Assay.DyeName == dyeName).FirstOrDefault();
                                if (sampleTask != null)
                                {
                                    rows1[columnNumber1.ToString()] = well.SampleId;
                                }
                            }
                            columnNumber1++;
                            sampleIndex++;
                        }
                        dt.Rows.Add(rows1);
                        break;
                    // The channel and the matching melt well results are looked up again for every
                    // plate row.
                    case 3://第一峰
                        var rows2 = dt.NewRow();
                        int columnNumber2 = 1;
                        int channelIndex = 0;
                        foreach (var detectors in _exper.Detector_Collection)
                        {
                            for (int j = 0; j < detectors.Assays.Count; j++)
                            {
                                if (detectors.Assays[j].DyeName == dyeName)
                                {
                                    channelIndex = detectors.Assays[j].ChannelIndex;
                                    break;
                                }
                            }

                        }
                        var assayResults2 = new MeltWcResultCollection();
                        var assayResultList2 = _exper.Analysis.Result.MeltResult.AssayResults.Where(x => x.ChannelIndex == channelIndex && detectorNames.Contains(x.DetectorName)).ToList();
                        foreach (var assayResult in assayResultList2)
                        {
                            assayResults2.Add(assayResult.WcResults);
                        }
                        var peak1Wells = _exper.Plate.Wells.Where(p => (p.WellIndex >= peak1Index) && (p.WellIndex < peak1Index + _exper.Plate.PlateType.ColumnCount)).ToList();
                        foreach (var well in peak1Wells)
                        {
                            // The first well result with this well index among the dye's targets
                            // is used.
                            var meltWcResult = assayResults2.Where(x => x.WellIndex == well.WellIndex).FirstOrDefault();
                            if (meltWcResult != null)
                            {
                                // Only wells with at least one valid peak get a value, and omitted
                                // wells get null.
                                if (meltWcResult.ValidPeakCount >= 1)
                                {
                                    if (!well.Omit)
                                        rows2[columnNumber2.ToString()] = meltWcResult.Peaks[0].Derivative;
                                    else
                                        rows2[columnNumber2.ToString()] = null;
                                }
                            }
                            columnNumber2++;
                            peak1Index++;
                        }
                        dt.Rows.Add(rows2);
                        break;
                    case 0://第二峰
                        var rows3 = dt.NewRow();
                        int columnNumber3 = 1;
                        int channelIndex1 = 0;
                        foreach (var detectors in _exper.Detector_Collection)
                        {
                            for (int j = 0; j < detectors.Assays.Count; j++)
                            {
                                if (detectors.Assays[j].DyeName == dyeName)
                                {
                                    channelIndex1 = detectors.Assays[j].ChannelIndex;
                                    break;
                                }
                            }

                        }
                        var assayResults3 = new MeltWcResultCollection();
                        var assayResultList3 = _exper.Analysis.Result.MeltResult.AssayResults.Where(x => x.ChannelIndex == channelIndex1 && detectorNames.Contains(x.DetectorName)).ToList();
                        foreach (var assayResult in assayResultList3)
                        {
                            assayResults3.Add(assayResult.WcResults);
                        }
                        var peak2Wells = _exper.Plate.Wells.Where(p => (p.WellIndex >= peak2Index) && (p.WellIndex < peak2Index + _exper.Plate.PlateType.ColumnCount)).ToList();
                        foreach (var well in peak2Wells)
                        {
                            var meltWcResult = assayResults3.Where(x => x.WellIndex == well.WellIndex).FirstOrDefault();
                            if (meltWcResult != null)
                            {
                                // The second peak is shown only when at least two peaks are valid.
                                if (meltWcResult.ValidPeakCount >= 2)
                                {
                                    if (!well.Omit)
                                        rows3[columnNumber3.ToString()] = meltWcResult.Peaks[1].Derivative;
                                    else
                                        rows3[columnNumber3.ToString()] = null;
                                }
                            }
                            columnNumber3++;
                            peak2Index++;
                        }
                        dt.Rows.Add(rows3);
                        break;
                }
            }
            return dt;
        }
        #endregion

        #region 融解概括输出
        /// <summary>
        /// Writes the melt summary table as its own workbook in the stage folder.
        /// </summary>
        private void ExportMeltSummaryResults()
        {
            DataTable dataTable = createMeltSummaryResultsTable();
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.MeltSummary);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(dataTable, outPut, filePath);
        }

        /// <summary>
        /// Builds one row per assay task with dye, task and sample, plus the melting temperature
        /// from the well's melt result.
        /// </summary>
        private DataTable createMeltSummaryResultsTable()
        {
            var header = new List<string>() { I18nHelper.GetMessage("Export.Well"), I18nHelper.GetMessage("Export.Fluor"), I18nHelper.GetMessage("Export.Content"), I18nHelper.GetMessage("Export.Sample"), I18nHelper.GetMessage("Export.MeltTemp") };
            DataTable dt = new DataTable();
            dt.Columns.Add(string.Empty);
            foreach (var Field in header)
            {
                dt.Columns.Add(Field);
            }
            DataRow line = null;
            var wells = GetArrangedWells();
            foreach (var well in wells)
            {
                foreach (var target in well.Tasks)
                {
                    foreach (var task in target.AssayTasks)
                    {
                        var assay = task.Assay;
                        line = dt.NewRow();
                        line[I18nHelper.GetMessage("Export.Well")] = well.Name;
                        line[I18nHelper.GetMessage("Export.Fluor")] = assay.DyeName;
                        line[I18nHelper.GetMessage("Export.Content")] = task.TaskName;
                        line[I18nHelper.GetMessage("Export.Sample")] = well.SampleId;

                        var meltAssayResult = _exper.Analysis.Result.MeltResult.AssayResults.Where(x => x.ChannelIndex == task.ChannelIndex && x.DetectorName == target.DetectorName).FirstOrDefault();
                        var meltWcResult = meltAssayResult.WcResults.Where(x => x.WellIndex == well.WellIndex).FirstOrDefault();
                        // The loop overwrites the same cell, so the row shows the last valid
                        // peak's temperature; no valid peak leaves it empty.
                        for (var i = 0; i < meltWcResult.ValidPeakCount; i++)
                        {
                            if (!well.Omit)
                                line[I18nHelper.GetMessage("Export.MeltTemp")] = meltWcResult.Peaks[i].Temp.ToString("0.##");
                            else
                                line[I18nHelper.GetMessage("Export.MeltTemp")] = null;
                        }
                        dt.Rows.Add(line);
                    }
                }
            }
            return dt;
        }
        #endregion

        #region 定量扩增曲线输出
        //扩增曲线data，扩增曲线对应的检测名数组
        private void ExportQuanAmpResults()
        {
            // Builds one amplification table per dye and writes them as one workbook in the stage
            // folder.
            var tables = new List<DataTable>();
            var dyeNames = GetDyeName();

            foreach (var dye in dyeNames)
            {
                var table = createQuanAmpResultsTable(dye);
                tables.Add(table);
            }
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.QuanAmpData);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(tables, outPut, dyeNames,filePath);

        }

        /// <summary>
        /// Builds the table for one dye with a cycle column and one column per well using the dye.
        /// The cells hold each well's fluorescence per cycle from the Ct data.
        /// </summary>
        private DataTable createQuanAmpResultsTable(string dyeName)
        {
            var dt = new DataTable();
            dt.TableName = dyeName;
            dt.Columns.Add(string.Empty);
            dt.Columns.Add(I18nHelper.GetMessage("Export.Cycle"));
            foreach (var well in _exper.Plate.Wells)
            {
                if (well.Tasks.Count > 0)
                {
                    foreach (var task in well.Tasks)
                    {
                        if (task.Assays.Where(x => x.DyeName == dyeName).Count() > 0)
                            dt.Columns.Add(well.Name);
                    }
                }
            }
            int channelIndex = 0;
            foreach (var detectors in _exper.Detector_Collection)
            {
                for (int j = 0; j < detectors.Assays.Count; j++)
                {
                    if (detectors.Assays[j].DyeName == dyeName)
                    {
                        channelIndex = detectors.Assays[j].ChannelIndex;
                        break;
                    }
                }

            }
            // A grid of per-cycle intensity series, indexed by channel and well.
            var singleFlr = getAnyData(_exper);
            // cycleMax is the longest series on the dye's channel over all wells; series of 40 and
            // 45 cycles give 45, and so rows 1 to 45.
            int cycleMax = 0;
            for (int i = 0; i < _exper.Plate.PlateType.WellCount; i++)
            {
                if(singleFlr[channelIndex, i]!=null)
                    if (cycleMax < singleFlr[channelIndex, i].Count)
                        cycleMax = singleFlr[channelIndex, i].Count;
            }
            for (int i = 1; i <= cycleMax; i++)
            {
                var rows = dt.NewRow();
                rows[I18nHelper.GetMessage("Export.Cycle")] = i.ToString();
                for (int j = 0; j < _exper.Plate.PlateType.WellCount; j++)
                {
                    // Only wells whose series is at least cycleMax long are written; a shorter
                    // series leaves its column empty on every row.
                    if (singleFlr[channelIndex, j] != null && singleFlr[channelIndex, j].Count >= cycleMax)
                    {
                        var flrdata = singleFlr[channelIndex, j][i - 1];

                        if (flrdata != null)
                        {
                            // A series belongs to this dye when the dye name stored in it matches.
                            // The value goes into the column named after its well, or null for an
                            // omitted well.
                            if (flrdata.DetectorName == dyeName)
                            {
                                var wellName = _exper.Plate.Wells.Where(x => x.WellIndex == flrdata.WellIndex).FirstOrDefault().Name;
                                if (!_exper.Plate.Wells[j].Omit)
                                    rows[wellName] = flrdata.Intensity;
                                else
                                    rows[wellName] = null;
                            }
                        }
                    }
                }
                dt.Rows.Add(rows);
            }
            return dt;
        }


        /// <summary>
        /// Builds, from the analysis Ct data, a grid of per-cycle intensity series indexed by
        /// channel (0 to 7) and well index. Cells stay null where the Ct data has no curve. The
        /// method returns null when the Ct data holds no intensities at all.
        /// </summary>
        private ObservableCollection<SingleFlrLine>[,] getAnyData(Experiment exp)
        {
            //构造参考的二维数组
            var data = _exper.Analysis.CtData.Intensities;
            if (data.Count == 0)
            {
                return null;
            }
            // Eight channel rows are always allocated, whatever channels the plate uses.
            int channelCount = 8;
            int wellCount = _exper.Plate.PlateType.WellCount;
            ObservableCollection<SingleFlrLine>[,] flrLines = new ObservableCollection<SingleFlrLine>[channelCount, wellCount];

            for (int i = 0; i < channelCount; i++)

            {
                for (int j = 0; j < wellCount; j++)

                {
                    var intensities = _exper.Analysis.CtData.GetIntensities(i, j);
                    if (intensities != null)
                    {
                        flrLines[i, j] = createSingleFlrLine(i, j, intensities);
                    }
                }
            }
            return flrLines;
        }

        /// <summary>
        /// Turns one curve into a series of points, each tagged with channel, well index, cycle and
        /// the dye name of the well's assay task on that channel.
        /// </summary>
        private ObservableCollection<SingleFlrLine> createSingleFlrLine(int channelIndex, int wellIndex, double[] data)
        {
            ObservableCollection<SingleFlrLine> flrLines = new ObservableCollection<SingleFlrLine>();

            var well = _exper.Plate.Wells.Where(x => x.WellIndex == wellIndex).FirstOrDefault();
            string detectorName = null;
            // The break leaves only the assay-task loop, so with several matching detector tasks
            // the last one's dye is kept. The name stays null when no task uses the channel.
            foreach (var task in well.Tasks)
            {
                foreach (var assayTask in task.AssayTasks)
                {
                    if (assayTask.ChannelIndex == channelIndex)
                    {
                        detectorName = assayTask.Assay.DyeName;
                        break;
                    }
                }
            }

            for (int cycle = 0; cycle < data.Length; cycle++)
            {
                var v = data[cycle];
                SingleFlrLine flrLine = new SingleFlrLine();
                flrLine.ChannelIndex = channelIndex;
                flrLine.Intensity = v;
                // The cycle is 0-based here and cast to byte, so indexes past 255 wrap.
                flrLine.CycleIndex = (byte)cycle;
                flrLine.DetectorName = detectorName;
                flrLine.WellIndex = well.WellIndex;
                flrLines.Add(flrLine);
            }
            return flrLines;
        }
        #endregion

        #region 定量Ct值结果输出
        /// <summary>
        /// Writes the Ct value table as its own workbook in the stage folder.
        /// </summary>
        private void ExportQuanCtResults()
        {
            DataTable dataTable = createtQuanCtResultsTable();
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.QuanCtData);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(dataTable, outPut, filePath);
        }

        /// <summary>
        /// Builds one row per assay task with dye, task, target, sample, the well's Ct and the
        /// replicate Ct mean and SD. Each of the three is rounded to two places and written only
        /// when positive.
        /// </summary>
        private DataTable createtQuanCtResultsTable()
        {
            var header = new List<string>() { I18nHelper.GetMessage("Export.Well"), I18nHelper.GetMessage("Export.Fluor"), I18nHelper.GetMessage("Export.Content"), I18nHelper.GetMessage("Export.Target"), I18nHelper.GetMessage("Export.Sample"),I18nHelper.GetMessage("Export.ThresholdCycleCt"), I18nHelper.GetMessage("Export.MeanCt"), I18nHelper.GetMessage("Export.DevCt") };
            DataTable dt = new DataTable();
            dt.Columns.Add(string.Empty);
            foreach (var Field in header)
            {
                dt.Columns.Add(Field);
            }
            DataRow line = null;
            var wells = GetArrangedWells();
            foreach (var well in wells)
            {
                foreach (var target in well.Tasks)
                {
                    foreach (var task in target.AssayTasks)
                    {
                        var assay = task.Assay;
                        line = dt.NewRow();
                        line[I18nHelper.GetMessage("Export.Well")] = well.Name;
                        line[I18nHelper.GetMessage("Export.Fluor")] = assay.DyeName;
                        line[I18nHelper.GetMessage("Export.Content")] = task.TaskName;
                        line[I18nHelper.GetMessage("Export.Target")] = target.DetectorName;
                        line[I18nHelper.GetMessage("Export.Sample")] = well.SampleId;
                        var analysisResult = _exper.Analysis.Result;
                        if (analysisResult != null) 
                        {
                            var wcResult = analysisResult.GetWcResult(well.WellIndex, assay.ChannelIndex);
                            var wdsResultCount = analysisResult.WcResults.Where(w => w.Concentration > 0).Count();
                            // Mean and SD come from the replicate result for this well result;
                            // without one, none of the three Ct cells is written.
                            var scResult = _exper.GetCtScResult(wcResult);

                            if(scResult != null)
                            {
                                if (!well.Omit)
                                {
                                    // The well's Ct, mean and SD are only written when they are
                                    // positive.
                                    if (wcResult.Ct > 0)
                                        line[I18nHelper.GetMessage("Export.ThresholdCycleCt")] = Math.Round(wcResult.Ct, 2);
                                    if(scResult.CtMean > 0)
                                        line[I18nHelper.GetMessage("Export.MeanCt")] = Math.Round(scResult.CtMean, 2);
                                    if(scResult.CtSD > 0)
                                        line[I18nHelper.GetMessage("Export.DevCt")] = Math.Round(scResult.CtSD, 2);
                                }
                                else
                                {
                                    // Omitted wells get null in the Ct cells instead of numbers.
                                    line[I18nHelper.GetMessage("Export.ThresholdCycleCt")] = null;
                                    if (scResult.CtMean > 0)
                                        line[I18nHelper.GetMessage("Export.MeanCt")] = null;
                                    if (scResult.CtSD > 0)
                                        line[I18nHelper.GetMessage("Export.DevCt")] = null;
                                }     
                            }
                        }
                        dt.Rows.Add(line);
                    }
                }
            }
            return dt;
        }
        #endregion

        #region 定量板图输出
        /// <summary>
        /// Builds one plate-layout table per dye for Ct values and writes them as one workbook
        /// through RenderPlateToExcel.
        /// </summary>
        private void ExportQuanPlateResults()
        {
            var tables = new List<DataTable>();
            var dyeNames = GetDyeName();//获取检测信息中探针名
            foreach (var dye in dyeNames)
            {
                var detectorNames = GetDetectorNames(dye);//获取染料对应的Target列表
                var table = createQuanPlateResultsTable(dye, detectorNames);
                tables.Add(table);
            }
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.QuanPlate);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderPlateToExcel(tables, outPut,dyeNames,filePath, _exper);
        }

        /// <summary>
        /// Same grid as the melt plate, but with three table rows per plate row: the task name, the
        /// sample ID and the well's Ct for the dye.
        /// </summary>
        private DataTable createQuanPlateResultsTable(string dyeName, List<string> detectorNames)
        {
            var dt = new DataTable();
            dt.TableName = dyeName;
            dt.Columns.Add(string.Empty);
            dt.Columns.Add(string.Empty);

            for (int i = 1; i <= _exper.Plate.PlateType.ColumnCount; i++)
            {
                dt.Columns.Add(i.ToString());
            }
            int contentIndex = 0;
            int sampleIndex = 0;
            int ctIndex = 0;
            // i % 3 picks the sub-row: 1 for task, 2 for sample and 0 for Ct. An 8-row plate gives
            // 24 table rows.
            for (int i = 1; i <= _exper.Plate.PlateType.RowCount * 3; i++)
            {
                switch (i % 3)
                {
                    case 1:
                        DataRow rows = dt.NewRow();
                        int columnNumber = 1;
                        var contentWells = (from x in _exper.Plate.Wells
                                           where x.WellIndex >= contentIndex && x.WellIndex < contentIndex + _exper.Plate.PlateType.ColumnCount
                                           select x).ToList();
                        foreach (var well in contentWells)
                        {
                            foreach (var task in well.Tasks)
                            {
                                var contentTask = task.AssayTasks.Where(x => x.Assay.DyeName == dyeName).FirstOrDefault();
                                if (contentTask != null)
                                {
                                    rows[columnNumber.ToString()] = contentTask.TaskName;
                                }
                            }

                            columnNumber++;
                            contentIndex++;
                        }
                        dt.Rows.Add(rows);
                        break;
                    case 2:
                        var rows1 = dt.NewRow();
                        int columnNumber1 = 1;
                        var sampleWells = (from x in _exper.Plate.Wells
                                          where x.WellIndex >= sampleIndex && x.WellIndex < sampleIndex + _exper.Plate.PlateType.ColumnCount
                                          select x).ToList();
                        foreach (var well in sampleWells)
                        {
                            foreach (var task in well.Tasks)
                            {
                                var sampleTask = task.AssayTasks.Where(x => x.Assay.DyeName == dyeName).FirstOrDefault();
                                if (sampleTask != null)
                                {
                                    rows1[columnNumber1.ToString()] = well.SampleId;
                                }
                            }
                            columnNumber1++;
                            sampleIndex++;
                        }
                        dt.Rows.Add(rows1);
                        break;
                    case 0:
                        var rows2 = dt.NewRow();
                        int columnNumber2 = 1;
                        int channelIndex = 0;
                        foreach (var detectors in _exper.Detector_Collection)
                        {
                            for (int j = 0; j < detectors.Assays.Count; j++)
                            {
                                if (detectors.Assays[j].DyeName == dyeName)
                                {
                                    channelIndex = detectors.Assays[j].ChannelIndex;
                                    break;
                                }
                            }

                        }
                        // Collects the Ct well results on the dye's channel whose replicate result
                        // belongs to one of the dye's targets.
                        var assayResults = new CtWcResultCollection();
                        var assayResultList = _exper.Analysis.Result.WcResults.Where(x => x.ChannelIndex == channelIndex).ToList();
                        foreach (var assayResult in assayResultList)
                        {
                            var scResult = _exper.GetCtScResult(assayResult);

                            if (scResult != null)
                            {
                                if (detectorNames.Contains(scResult.DetectorName))
                                {
                                    assayResults.Add(assayResult);
                                }
                            }
                        }
                        var ctWells = _exper.Plate.Wells.Where(p => (p.WellIndex >= ctIndex) && (p.WellIndex < ctIndex + _exper.Plate.PlateType.ColumnCount)).ToList();
                        foreach (var well in ctWells)
                        {
                            var wcResult = assayResults.Where(x => x.WellIndex == well.WellIndex).FirstOrDefault();
                            if (wcResult != null)
                            {
                                if (!well.Omit)
                                {
                                    // The Ct is rounded to two places and shown only when
                                    // positive; omitted wells get null.
                                    if (wcResult.Ct > 0)
                                        rows2[columnNumber2.ToString()] = Math.Round(wcResult.Ct, 2).ToString();
                                }
                                else
                                {
                                    if (wcResult.Ct > 0)
                                        rows2[columnNumber2.ToString()] = null;
                                }
                            }
                            columnNumber2++;
                            ctIndex++;
                        }
                        dt.Rows.Add(rows2);
                        break;
                }
            }
            return dt;
        }
        #endregion

        #region 定量概括输出
        /// <summary>
        /// Writes the quantification summary as its own workbook in the stage folder.
        /// </summary>
        private void ExportQuanSummaryResults()
        {
            DataTable dataTable = createQuanSummaryResultsTable();
            var outPut = _exper.Experiment_Property.Name + "-" + I18nHelper.GetEnumText(ExperExportItems.QuanSumary);
            NPOIHelper excelh = new NPOIHelper();

            excelh.RenderToExcel(dataTable, outPut,filePath);
        }

        /// <summary>
        /// Builds one row per assay task with dye, task and sample, plus the well's Ct rounded to
        /// two places when it is positive.
        /// </summary>
        private DataTable createQuanSummaryResultsTable()
        {
            var header = new List<string>() { I18nHelper.GetMessage("Export.Well"), I18nHelper.GetMessage("Export.Fluor"), I18nHelper.GetMessage("Export.Content"), I18nHelper.GetMessage("Export.Sample"), I18nHelper.GetMessage("Export.QuantCt") };
            DataTable dt = new DataTable();
            dt.Columns.Add(string.Empty);
            foreach (var Field in header)
            {
                dt.Columns.Add(Field);
            }
            DataRow line = null;
            var wells = GetArrangedWells();
            foreach (var well in wells)
            {
                foreach (var target in well.Tasks)
                {
                    foreach (var task in target.AssayTasks)
                    {
                        var assay = task.Assay;
                        line = dt.NewRow();
                        line[I18nHelper.GetMessage("Export.Well")] = well.Name;
                        line[I18nHelper.GetMessage("Export.Fluor")] = assay.DyeName;
                        line[I18nHelper.GetMessage("Export.Content")] = task.TaskName;
                        line[I18nHelper.GetMessage("Export.Sample")] = well.SampleId;
                        var analysisResult = _exper.Analysis.Result;
                        if (analysisResult != null)
                        {
                            var wcResult = analysisResult.GetWcResult(well.WellIndex, assay.ChannelIndex);
                            if (wcResult.Ct > 0)
                            {
                                if (!well.Omit)
                                    line[I18nHelper.GetMessage("Export.QuantCt")] = Math.Round(wcResult.Ct, 2).ToString();
                                else
                                    line[I18nHelper.GetMessage("Export.QuantCt")] = null;
                            }
                        }
                        dt.Rows.Add(line);
                    }
                }
            }
            return dt;
        }
        #endregion

        /// <summary>
        /// 取I18nHelper中对应词条内容。
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static string SR(string key)
        {
            // Builds the message key by prefixing Export., so SR("Well") reads the same entry as
            // the Export.Well lookups elsewhere.
            return I18nHelper.GetMessage("Export." + key);
        }
        /// <summary>
        /// 若启动了导出平滑曲线，则使用RawIntensities;否则使用Intensities
        /// </summary>
        /// <param name="flrData"></param>
        /// <param name="channelIndex"></param>
        /// <param name="wellIndex"></param>
        /// <returns></returns>
        private double GetIntensity(RawFlrData flrData,int channelIndex,int wellIndex)
        {
            // Reads one channel and well from a raw reading. Both arrays are indexed first by
            // 0-based channel, then by well index.
            if (_exportNoSmoothData)
            {
                return flrData.RawIntensities[channelIndex][wellIndex];
            }
            else
            {
                return flrData.Intensities[channelIndex][wellIndex];
            }
        }

        /// <summary>
        /// Adds one amplification table per dye to the workbook list. Unlike the per-stage
        /// amplification table, each well column is filled for as many cycles as its own series
        /// has.
        /// </summary>
        private void ExportQuanAmpResultsData()
        {
            var dyeNames = GetDyeName();
            foreach (var dyeName in dyeNames)
            {
                var dt = new DataTable();
                // The sheet name is the localized amplification label, a dash and the dye name.
                dt.TableName = I18nHelper.GetMessage("ExportToExcel.ExperExportItems.QuanAmpData") + "-" + dyeName;
                dt.Columns.Add(I18nHelper.GetMessage("Export.Cycle"));
                foreach (var well in _exper.Plate.Wells)
                {
                    if (well.Tasks.Count > 0)
                    {
                        foreach (var task in well.Tasks)
                        {
                            if (task.Assays.Where(x => x.DyeName == dyeName).Count() > 0)
                                dt.Columns.Add(well.Name);
                        }
                    }
                }
                int channelIndex = 0;
                foreach (var detectors in _exper.Detector_Collection)
                {
                    for (int j = 0; j < detectors.Assays.Count; j++)
                    {
                        if (detectors.Assays[j].DyeName == dyeName)
                        {
                            channelIndex = detectors.Assays[j].ChannelIndex;
                            break;
                        }
                    }

                }
                var singleFlr = getAnyData(_exper);
                int[] traces = _exper.Analysis.Setting.CtSetting.UsedStages;
                int cycleMax = 0;
                for (int i = 0; i < _exper.Plate.PlateType.WellCount; i++)
                {
                    if (singleFlr[channelIndex, i] != null)
                        if (cycleMax < singleFlr[channelIndex, i].Count )
                            cycleMax = singleFlr[channelIndex, i].Count;
                }
                for (int i = 1; i <= cycleMax; i++)
                {
                    var rows = dt.NewRow();
                    rows[I18nHelper.GetMessage("Export.Cycle")] = i.ToString();
                    for (int j = 0; j < _exper.Plate.PlateType.WellCount; j++)
                    {
                        // A series shorter than the row's cycle leaves the cell empty, while
                        // longer series fill every row up to their own length.
                        if (singleFlr[channelIndex, j] != null && singleFlr[channelIndex, j].Count > 0 && i <= singleFlr[channelIndex, j].Count)
                        {
                            var flrdata = singleFlr[channelIndex, j][i - 1];

                            if (flrdata != null)
                            {
                                if (flrdata.DetectorName == dyeName)
                                {
                                    var wellName = _exper.Plate.Wells.Where(x => x.WellIndex == flrdata.WellIndex).FirstOrDefault().Name;
                                    if (!_exper.Plate.Wells[j].Omit)
                                        rows[wellName] = flrdata.Intensity;
                                    else
                                        rows[wellName] = null;
                                }
                            }
                        }

                    }

                    dt.Rows.Add(rows);
                }
                // Appends to the shared list field, not to the local dt.
                DataTable.Add(dt);
            }

        }

        /// <summary>
        /// 单个通道的荧光数据
        /// </summary>
        [Serializable]
        public class SingleFlrLine
        {
            /// <summary>
            /// Fields keep their defaults; createSingleFlrLine sets them one by one.
            /// </summary>
            public SingleFlrLine()
            {
            }

            /// <summary>
            /// Copies one channel and well from a raw reading, always from Intensities whatever the
            /// smoothing option. CycleIndex is stored 1-based here, unlike in createSingleFlrLine.
            /// </summary>
            public SingleFlrLine(PellaRa.BridaRa.Models.RawFlrData rfd, int channelIndex, int wellIndex)
            {
                this.RawFlrData = rfd;
                this.ChannelIndex = channelIndex;
                this.WellIndex = wellIndex;
                this.Intensity = rfd.Intensities[channelIndex][wellIndex];
                this.StageIndex = rfd.StageIndex;
                this.CycleIndex = (byte)(rfd.CycleIndex + 1);
            }

            /// <summary>
            /// 获取原始记录对象
            /// </summary>
            /// <value>The raw FLR data.</value>
            public RawFlrData RawFlrData { get; private set; }

            /// <summary>
            /// 获取或设置通道索引号
            /// </summary>
            /// <value>The index of the channel.</value>
            public int ChannelIndex { get; set; }

            /// <summary>
            /// 获取或设置孔索引号
            /// </summary>
            /// <value>The index of the well.</value>
            public int WellIndex { get; set; }

            /// <summary>
            /// 获取或设置荧光值
            /// </summary>
            /// <value>The intensity.</value>
            public double Intensity { get; set; }

            /// <summary>
            /// 获取或设置属于哪个阶段组
            /// </summary>
            /// <value>The index of the stage.</value>
            public byte StageIndex { get; set; }

            /// <summary>
            /// 记录属于第几循环，显示时会+1
            /// </summary>
            /// <value>The index of the cycle.</value>
            public byte CycleIndex { get; set; }

            /// <summary>
            /// 显示对应的横轴位置
            /// </summary>
            /// <value>The index of the FLR hor.</value>
            public int FlrHorIndex { get; set; }

            /// <summary>
            /// Holds the dye name of the well's assay task on this channel, which the amplification
            /// tables compare with the dye being exported.
            /// </summary>
            public string DetectorName { get; set; } 

        }
    }
}
