using System;
using System.IO;
using System.Linq;
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Controllers.DataProvider;

/// <summary>
/// Opens an experiment file, analyses it and writes its exports into a folder:
/// Example.exe [experiment file] [output folder]
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        string experimentPath = args.Length > 0 ? args[0] : "example.pcr";
        string outputFolder = args.Length > 1 ? args[1] : "export";

        Experiment exp = UIServiceDataProvider.OpenExperiment(experimentPath);
        UIServiceDataProvider.Analyze(exp);

        // Every item but the genotyping one, which is for SNP experiments: the combined workbook
        // takes its own, each stage folder the per-stage ones.
        ExperExportItems all = ExperExportHelper.GetAllExportItems().Where(i => i != ExperExportItems.SnpResult).Aggregate((a, b) => a | b);
        new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, all, ExperExportWellArrangeMethod.Default, false, outputFolder);
        for (int stage = 0; stage < exp.Run_Program.Stages.Count; stage++)
        {
            new DefaultExcelServiceImpl(false).ExportCommonExperimentData(exp, all, ExperExportWellArrangeMethod.Default, false, stage, outputFolder);
        }

        // The sample CSV writes WPF colour strings, and WPF runs on Windows only.
        if (Type.GetType("Mono.Runtime") == null)
        {
            new DefaultCsvServiceImpl().ExportSampleInfo(exp, Path.Combine(outputFolder, "samples.csv"));
        }

        foreach (string file in Directory.GetFiles(outputFolder, "*", SearchOption.AllDirectories))
        {
            Console.WriteLine(file);
        }
    }
}
