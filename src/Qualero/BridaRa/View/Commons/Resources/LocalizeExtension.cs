/*
 * A WPF XAML markup extension that turns a resource key into a localized string, which
 * I18nHelper.GetMessage returns as the property value.
 */
using System;
using System.Windows.Markup;

namespace Qualero.BridaRa.View.Commons.Resources
{
    [MarkupExtensionReturnType(typeof(string))]
    public class LocalizeExtension : MarkupExtension
    {
        public LocalizeExtension()
        {
        }

        public LocalizeExtension(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            Key = key;
        }

        [ConstructorArgument("key")]
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The parameterless constructor leaves Key null unless XAML sets it, so a missing or
            // empty key fails here before any lookup.
            if (string.IsNullOrEmpty(Key))
            {
                throw new InvalidOperationException("Key cannot be empty.");
            }

            return I18nHelper.GetMessage(Key);
        }
    }
}
