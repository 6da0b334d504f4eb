/*
 * Exposes a StandardCurveResult's values read-only for display, together with the Assay it belongs
 * to. Each numeric property reads straight from the result on every access, so later changes to
 * that object show through. DetectorName comes from the assay's GetDisplayString, not from the
 * detector's own Name.
 */
using PellaRa.BridaRa.Models;
using PellaRa.BridaRa.View.Commons.Extension;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 標準曲線の結果の行き先
    /// </summary>
    public class StandardCurveResultModel
    {
        private StandardCurveResult standardCurveResult;
        private Detector detector;
        private Assay assay;

        public StandardCurveResultModel(StandardCurveResult res, Assay assay)
        {
            this.standardCurveResult = res;
            // Reading assay.Detector here means a null assay throws at construction.
            this.detector = assay.Detector;
            this.assay = assay;
        }

        /// <summary>
        /// 要塞
        /// </summary>
        public short NumberOfValidStandard
        {
            get
            {
                return standardCurveResult.NumberOfValidStandard;
            }
        }

        /// <summary>
        ///　スロープ
        /// </summary>
        public double Slop
        {
            get
            {
                return standardCurveResult.Slop;
            }
        }

        /// <summary>
        /// インターセプト
        /// </summary>
        public double Intercept
        {
            get
            {
                return standardCurveResult.Intercept;
            }
        }

        /// <summary>
        ///　誤差
        /// </summary>
        public double Error
        {
            get
            {
                return standardCurveResult.Error;
            }
        }

        /// <summary>
        /// 相関関係
        /// </summary>
        public double Correlation
        {
            get
            {
                return standardCurveResult.Correlation;
            }
        }

        /// <summary>
        ///　効率的
        /// </summary>
        public double Efficiency
        {
            get
            {
                return standardCurveResult.Efficiency;
            }
        }

        /// <summary>
        ///　標的の姓名
        /// </summary>
        public string DetectorName
        {
            get
            {
                // Comes from the assay and not from the standard-curve result, so it reflects the
                // assay passed to the constructor.
                return assay.GetDisplayString();
            }
        }
    }
}
