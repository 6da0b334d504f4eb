using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Models.ViewModels;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 　映像に印刷して情報
    /// </summary>
    public class GraphTooltipModel
    {
        /// <summary>
        ///氏名試料
        /// </summary>
        public string SampleName { get; set; }

        /// <summary>
        /// Sample name and sample id are shown by default; the caller must clear these flags to
        /// hide them.
        /// </summary>
        private bool _IsShowSampleName = true;

        /// <summary>
        /// 　試药の姓名を写しますかどうか
        /// </summary>
        public bool IsShowSampleName
        {
            get { return this._IsShowSampleName; }
            set { _IsShowSampleName = value; }
        }

        /// <summary>
        ///　試料の番号
        /// </summary>
        public string SampleId { get; set; }

        private bool _IsShowSampleId = true;

        /// <summary>
        /// 　試料の番号を写してどうか
        /// </summary>
        public bool IsShowSampleId
        {
            get { return this._IsShowSampleId; }
            set { _IsShowSampleId = value; }
        }

        /// <summary>
        ///　井の姓名
        /// </summary>
        public string WellName { get; set; }

        /// <summary>
        /// CT値
        /// </summary>
        public string CtValue { get; set; }

        /// <summary>
        /// 　濃度
        /// </summary>
        public string Concentration { get; set; }

        /// <summary>
        ///　染料
        /// </summary>
        public string DyeName { get; set; }

        /// <summary>
        ///　標的の姓名
        /// </summary>
        public string TargetName { get; set; }

        /// <summary>
        ///座標値
        /// </summary>
        public string XValue { get; set; }

        /// <summary>
        ///座標値
        /// </summary>
        public string YValue { get; set; }

        /// <summary>
        /// 座標値
        /// </summary>
        public string XYValue { get; set; }

        /// <summary>
        ///　ユーザー定義の文字
        /// </summary>
        public string CustomString { get; set; }

        /// <summary>
        ///　ユーザー定義の文字
        /// </summary>
        public string CustomString2 { get; set; }

        /// <summary>
        ///　ユーザー定義の文字
        /// </summary>
        public string CustomString3 { get; set; }

        /// <summary>
        ///　既知の濃度を写しますかどうか
        /// </summary>
        public bool IsShowKnownConcentration { get; set; }
    }
}
