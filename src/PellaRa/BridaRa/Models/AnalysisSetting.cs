/*
 * Groups the Ct, melt, relative quantification and SNP settings of an analysis, each starting as a
 * fresh default object.
 */
namespace PellaRa.BridaRa.Models
{
    public class AnalysisSetting
    {
        public CtAnalysisSetting CtSetting { get; set; } = new CtAnalysisSetting();

        public MeltAnalysisSetting MeltSetting { get; set; } = new MeltAnalysisSetting();

        public RqAnalysisSetting RqSetting { get; set; } = new RqAnalysisSetting();

        public SnpAnalysisSetting SnpSetting { get; set; } = new SnpAnalysisSetting();
    }
}
