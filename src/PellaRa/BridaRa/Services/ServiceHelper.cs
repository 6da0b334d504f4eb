/*
 * Hands out the analysis and template services as a new instance on every call, behind their
 * interfaces.
 */
namespace PellaRa.BridaRa.Services
{
    public static class ServiceHelper
    {
        public static IAnalysisService GetAnalysisService()
        {
            return new AnalysisService();
        }

        public static IExperimentTemplateService GetExperimentTemplateService()
        {
            return new ExperimentTemplateService();
        }
    }
}
