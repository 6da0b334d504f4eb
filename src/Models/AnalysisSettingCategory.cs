/*
 * Combinable flag bits for analysis settings; for example, Ct | Std gives 5.
 */
using System;

namespace PellaRa.BridaRa.View.Models
{
    [Flags]
    public enum AnalysisSettingCategory
    {
        None = 0,

        Ct = 1,
        Adv = 2,
        Std = 4,
        Relative = 16,
        Snp = 32,
        Melt = 64
    }
}
