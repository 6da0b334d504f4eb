using System;
using System.Resources;

/// <summary>
/// Looks up localized text in the embedded I18nHelper string table for the current UI culture.
/// </summary>
public static class I18nHelper
{
    /// <summary>
    /// The table is embedded as "&lt;RootNamespace&gt;.I18nHelper.resources".
    /// </summary>
    private static readonly ResourceManager _resourceManager = new ResourceManager("PellaRa.BridaRa.View.I18nHelper", typeof(I18nHelper).Assembly);

    /// <summary>
    /// Localized text for a resource key, or the key itself when the table has no entry.
    /// </summary>
    public static string GetMessage(string key)
    {
        return _resourceManager.GetString(key) ?? key;
    }

    /// <summary>
    /// Localized text of an enum member, looked up as "&lt;EnumTypeName&gt;.&lt;MemberName&gt;".
    /// Falls back to value.ToString() when the table has no entry.
    /// </summary>
    public static string GetEnumText(Enum value)
    {
        string name = value.ToString();
        return _resourceManager.GetString(value.GetType().Name + "." + name) ?? name;
    }
}
