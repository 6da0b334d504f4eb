/*
 * A selectable target entry that wraps one object: an Assay, a Detector, or a detector collection
 * for the all choice. The first constructor derives Text from the type of the wrapped value. The
 * Is properties test that type with as-casts on each read.
 */
using System.Collections.Generic;
using PellaRa.BridaRa.View.Models.ViewModels;


namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 染料すべて
    /// </summary>
    public class TargetSelectItem
    {
        #region 属性

        /// <summary>
        /// 設定値
        /// </summary>
        public object Value
        {
            get;
            private set;
        }

        /// <summary>
        /// 表示する値
        /// </summary>
        public string Text
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value"></param>
        public TargetSelectItem(object value)
        {
            Value = value;
            // Example: an assay with detector T1, dye FAM and an empty name shows T1-FAM; with
            // name X it shows T1-FAM(X). Any value that is neither an Assay nor a Detector,
            // including null and a detector collection, gets the localized Target.All text.
            if (IsAssay)
            {
                if (string.IsNullOrEmpty(Assay.Name))
                    Text = string.Format(
                        "{0}-{1}",
                        Assay.Detector.Name,
                        Assay.DyeName);
                else
                    Text = string.Format(
                        "{0}-{1}({2})",
                        Assay.Detector.Name,
                        Assay.DyeName,
                        Assay.Name);
            }
            else if (IsDetector)
                Text = Detector.Name;
            else
                Text = I18nHelper.GetMessage("Target.All");
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value"></param>
        /// <param name="flg"></param>
        public TargetSelectItem(string value, bool flg)
        {
            // Text and Value are the same string, so IsAll, IsDetector and IsAssay are all false
            // for this item.
            Text = value;
            Value = value;
        }
        /// <summary>
        /// 全体を指すかどうか
        /// </summary>
        public IEnumerable<PellaRa.BridaRa.Models.Detector> Detectors
        {
            get
            {
                // IsAll is true for any Value implementing IEnumerable of Detector, such as a list
                // of detectors.
                return Value as IEnumerable<PellaRa.BridaRa.Models.Detector>;
            }
        }

        /// <summary>
        /// 標的のアナトモアイベルトをつまんで
        /// </summary>
        public PellaRa.BridaRa.Models.Detector Detector
        {
            get
            {
                return Value as PellaRa.BridaRa.Models.Detector;
            }
        }

        /// <summary>
        /// 染料をつまんで
        /// </summary>
        public PellaRa.BridaRa.Models.Assay Assay
        {
            get
            {
                return Value as PellaRa.BridaRa.Models.Assay;
            }
        }

        /// <summary>
        /// 全体を指すかどうか
        /// </summary>
        public bool IsAll { get { return Detectors != null; } }

        /// <summary>
        /// 標的のアナトモアイベルトかどう
        /// </summary>
        public bool IsDetector { get { return Detector != null; } }

        /// <summary>
        /// 染料かどうか
        /// </summary>
        public bool IsAssay { get { return Assay != null; } }
    }
}
