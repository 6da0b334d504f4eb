/*
 * Row-level rule that casts the value to a BindingGroup and reads its first item, yet always
 * returns a valid result unless those steps throw.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace PellaRa.BridaRa.View.Commons.Validations
{
    public class TargetRowValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var result = ValidationResult.ValidResult;
            BindingGroup bindingGroup = (BindingGroup)value;
            var item = bindingGroup.Items[0] as IDataErrorInfo;
            return result;
        }

    }
}
