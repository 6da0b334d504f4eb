/*
 * A PcrDocument fixed to type SNP. It creates its page navigator and keeps the given
 * ExperimentViewModel, so Experiment and the SNP label in ToString come from it.
 */
using PellaRa.BridaRa.View.Models.Enums;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 　プレート上の実験の View Document
    /// </summary>
    public class SNPDocument : PcrDocument
    {
        /// <summary>
        /// 文書型
        /// </summary>
        public override PcrDocumentType DocumentType
        {
            get
            {
                return PcrDocumentType.SNP;
            }
        }

        /// <summary>
        /// 　コンストラクタ
        /// 
        /// </summary>
        /// <param name="expViewModel"></param>
        public SNPDocument(ExperimentViewModel expViewModel)
        {
            PcrPageNavigator = new PcrPageNavigator(this);
            ExperimentViewModel = expViewModel;
        }

    }
}
