using PellaRa.BridaRa.Models;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 　染料の規定
    /// </summary>
    public class DyeModel
    {
        /// <summary>
        /// データ•モデル上の染料
        /// </summary>
        private Dye dye;

        /// <summary>
        /// 　データ•モデル取る
        /// </summary>
        public Dye Dye { get { return dye; } }

        /// <summary>
        /// 　コンストラクタ
        /// </summary>
        /// <param name="dye"></param>
        public DyeModel(Dye dye)
        {
            this.dye = dye;
        }

        /// <summary>
        /// 　染料のアナトモアイ·ベルト部 
        /// </summary>
        public string Name { get { return this.dye.Name; } }

        /// <summary>
        /// 　チャンネル
        /// </summary>
        public byte Channel { get { return this.dye.Channel; } }

        /// <summary>
        /// あるかどうか
        /// </summary>
        public bool IsCustom { get { return dye.IsCustom; } }

        /// <summary>
        /// 　表示の名前
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Example: a dye named FAM on channel 1 displays as FAM(1).
                return this.dye.Name + "(" + Channel.ToString() + ")";
            }
        }
    }
}
