/*
 * A PcrDocument fixed to type HRM that carries the given ExperimentViewModel. The inherited
 * Experiment property and the ToString label are derived from that view model.
 */
using PellaRa.BridaRa.View.Models.Enums;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 　プレート上の実験の View Document
    /// </summary>
    public class HighResolutionDocument : PcrDocument
    {
        /// <summary>
        /// 文書型
        /// </summary>
        public override PcrDocumentType DocumentType
        {
            get
            {
                return PcrDocumentType.HRM;
            }
        }
        
       

        /// <summary>
        /// 　コンストラクタ
        /// 
        /// </summary>
        /// <param name="expViewModel"></param>
        public HighResolutionDocument(ExperimentViewModel expViewModel)
        {
            // The navigator reads page groups through MainPage, so MainPage must be set to an
            // IPcrMainPage before any lookup runs.
            PcrPageNavigator = new PcrPageNavigator(this);
            ExperimentViewModel = expViewModel;
        }

        
    }
}
