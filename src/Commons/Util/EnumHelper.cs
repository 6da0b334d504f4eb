using System;

namespace PellaRa.BridaRa.View.Commons.Util
{
    /// <summary>
    /// Enum extensions for display text.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Localized text of an enum member, see I18nHelper.GetEnumText.
        /// </summary>
        public static string GetLocalizationString(this Enum value)
        {
            return I18nHelper.GetEnumText(value);
        }
    }
}
