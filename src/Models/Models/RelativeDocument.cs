/*
 * A PcrDocument fixed to type Relative, whose label uses the Standard experiment type's localized
 * text. The constructor that takes an ExperimentViewModel creates the navigator and links the
 * experiment. The parameterless one sets neither, so PcrPageNavigator and Experiment stay null.
 */
using PellaRa.BridaRa.View.Models.Enums;
using PellaRa.BridaRa.View.Models.ViewModels;
using PellaRa.BridaRa.View.Models.Events;

using System.Windows.Controls;
using System.Linq.Expressions;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 　プレート上の実験の View Document
    /// </summary>
    public class RelativeDocument : PcrDocument
    {

        /// <summary>
        /// 文書型
        /// </summary>
        public override PcrDocumentType DocumentType
        {
            get
            {
                return PcrDocumentType.Relative;
            }
        }

        /// <summary>
        /// 　コンストラクタ
        /// 
        /// </summary>
        public RelativeDocument()
        {

        }

        /// <summary>
        /// 　コンストラクタ
        /// 
        /// </summary>
        /// <param name="expViewModel"></param>
        public RelativeDocument(ExperimentViewModel expViewModel)
        {
            // The navigator is created first so it exists before the view model is linked.
            PcrPageNavigator = new PcrPageNavigator(this);
            ExperimentViewModel = expViewModel;
        }
    }
}
