/*
 * Document type for absolute quantification. It reports PcrDocumentType.Absolute, and its
 * constructor creates a page navigator bound to itself and stores the given experiment view model.
 */
using PellaRa.BridaRa.View.Models.Enums;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 绝对定量模式文档
    /// </summary>
    public class AbsoluteDocument : PcrDocument
    {
        public override PcrDocumentType DocumentType
        {
            get { return PcrDocumentType.Absolute; }
        }

        public AbsoluteDocument(ExperimentViewModel expViewModel)
        {
            PcrPageNavigator = new PcrPageNavigator(this);
            this.ExperimentViewModel = expViewModel;
        }
    }
}
