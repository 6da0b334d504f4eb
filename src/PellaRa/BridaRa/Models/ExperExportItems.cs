namespace PellaRa.BridaRa.Models
{
    /// <summary>
    /// What an export writes. The first group forms the combined workbook, the second the
    /// per-stage files; the last names only label sheets and plate views.
    /// </summary>
    [System.Flags]
    public enum ExperExportItems : long
    {
        Detector = 1L << 0,
        Sample = 1L << 1,
        RunProgram = 1L << 2,
        Plate = 1L << 3,
        QuanRawData = 1L << 4,
        QuanAmpResultsData = 1L << 5,
        MeltRawData = 1L << 6,
        QuanResult = 1L << 7,
        SnpResult = 1L << 8,
        RelativeResult = 1L << 9,
        MeltResult = 1L << 10,
        MeltDetailResult = 1L << 11,
        HRMRaw = 1L << 12,
        HRMAligned = 1L << 13,
        HRMDifference = 1L << 14,
        AllelicDis = 1L << 15,
        EndPoint = 1L << 16,
        GeneExpression = 1L << 17,
        MeltAmpData = 1L << 18,
        MeltDerData = 1L << 19,
        MeltPeakData = 1L << 20,
        MeltPlate = 1L << 21,
        MeltSummary = 1L << 22,
        QuanAmpData = 1L << 23,
        QuanCtData = 1L << 24,
        QuanPlate = 1L << 25,
        QuanSumary = 1L << 26,
        ScanN = 1L << 27,
        Step = 1L << 28,
        MeltPT = 1L << 29,
        PlateView8 = 1L << 30,
        PlateView12 = 1L << 31
    }
}
