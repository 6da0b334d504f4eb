/*
 * A PcrDocument of type GeneStudy that holds a GeneStudyInfoViewModel and never sets
 * ExperimentViewModel, so its inherited Experiment property stays null.
 */
using PellaRa.BridaRa.View.Models.Enums;
using PellaRa.BridaRa.View.Models.ViewModels;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 実験文書
    /// </summary>
    public class GeneStudyExperPcrDocument : PcrDocument
    {
        /// <summary>
        /// 文書型
        /// </summary>
        public override PcrDocumentType DocumentType
        {
            get
            {
                return PcrDocumentType.GeneStudy;
            }
        }

        public GeneStudyExperPcrDocument(GeneStudyInfoViewModel expViewModel)
        {
            // The navigator reaches page groups through MainPage, so MainPage must be set before
            // any navigation.
            PcrPageNavigator = new PcrPageNavigator(this);
            StudyViewModel = expViewModel;
        }


    }
}
