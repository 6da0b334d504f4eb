/*
 * Contract for exporting experiment data to a spreadsheet file, chosen by export items, well
 * arrangement and an empty-well switch; one overload also takes an int stage.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.Services;

namespace PellaRa.BridaRa.View.Controllers.DataProvider
{
    public interface IExcelService
    {
        void ExportCommonExperimentData(Experiment exp, ExperExportItems exportItems, ExperExportWellArrangeMethod wellArrangeMethod, bool isNotExportEmptyWell, int stage, string exportPath);
        void ExportCommonExperimentData(Experiment exp, ExperExportItems exportItems, ExperExportWellArrangeMethod wellArrangeMethod, bool isNotExportEmptyWell, string exportPath);
    }
}
