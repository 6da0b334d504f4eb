/*
 * Exports application log entries to an Excel file. ExportCommonLogData starts a fresh table list,
 * and ExportLog fills it with one localized DataTable holding a row per AppLogModel.
 * NPOIHelper.RenderLogToExcel then writes that list to the given path. Column names and row cells
 * are both looked up through the same I18nHelper message keys, so each key must resolve to the
 * same text within a call.
 */
using System.Collections.Generic;
using PellaRa.BridaRa.View.Commons.Util;
using System.Data;
using PellaRa.BridaRa.View.ViewModels;

namespace PellaRa.BridaRa.View.Controllers.DataProvider
{
    public class DefaultLogExcelServiceImpl
    {
        /// <summary>
        /// Replaced on each export call, so tables from an earlier export never carry over.
        /// </summary>
        private List<DataTable> dataTables;

        /// <summary>
        /// to export common log data in appLoh
        /// </summary>
        /// <param name="logModels"></param>
        /// <param name="exportPath"></param>
        public void ExportCommonLogData(List<AppLogModel> logModels, string exportPath)
        {
            this.dataTables = new List<DataTable>();
            // Must run before rendering. An empty logModels list still yields a table with headers
            // and no rows, while a null list throws in the foreach.
            ExportLog(dataTables, logModels);
            new NPOIHelper().RenderLogToExcel(dataTables, exportPath);
        }

        private void ExportLog(List<DataTable> tables, List<AppLogModel> logModels)
        {
            DataTable dt = new DataTable();
            dt.TableName = I18nHelper.GetMessage("LogQueryWindow.QueryResult.TableName");
            // Columns added by name only are string-typed. If two message keys resolved to the
            // same text, Columns.Add would throw DuplicateNameException.
            dt.Columns.Add(I18nHelper.GetMessage("LogQueryWindow.QueryResult.LogTime"));
            dt.Columns.Add(I18nHelper.GetMessage("LogQueryWindow.QueryResult.UserName"));
            dt.Columns.Add(I18nHelper.GetMessage("LogQueryWindow.QueryResult.Result"));
            dt.Columns.Add(I18nHelper.GetMessage("LogQueryWindow.QueryResult.Operator"));
            dt.Columns.Add(I18nHelper.GetMessage("LogQueryWindow.QueryResult.StartTime"));
            dt.Columns.Add(I18nHelper.GetMessage("LogQueryWindow.QueryResult.EndTime"));
            foreach (AppLogModel item in logModels)
            {
                DataRow dr = dt.NewRow();
                // Cells are addressed by the localized column name, matching the names added
                // above.
                dr[I18nHelper.GetMessage("LogQueryWindow.QueryResult.LogTime")] = item.LogTime;
                dr[I18nHelper.GetMessage("LogQueryWindow.QueryResult.UserName")] = item.UserName;
                dr[I18nHelper.GetMessage("LogQueryWindow.QueryResult.Result")] = item.Result;
                dr[I18nHelper.GetMessage("LogQueryWindow.QueryResult.Operator")] = item.Operator;
                dr[I18nHelper.GetMessage("LogQueryWindow.QueryResult.StartTime")] = item.StartTime;
                dr[I18nHelper.GetMessage("LogQueryWindow.QueryResult.EndTime")] = item.EndTime;
                dt.Rows.Add(dr);
            }
            tables.Add(dt);
        }
    }
}
