/*
 * Validates a bound cell by asking its data item, through IDataErrorInfo, for the error on the
 * bound property's path.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace PellaRa.BridaRa.View.Commons.Validations
{
    public class CommonCellDataInfoValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Expects a BindingExpression whose data item implements IDataErrorInfo; any other
            // input leaves a null that is dereferenced below.
            var bindingExpr = value as BindingExpression;
            var item = bindingExpr.DataItem as IDataErrorInfo;
            string propertyName = bindingExpr.ParentBinding.Path.Path;
            string error = item[propertyName];
            // A null or empty error string means the value is valid.
            if (!string.IsNullOrEmpty(error))
            {
                return new ValidationResult(false, error);
            }

            return ValidationResult.ValidResult;
        }
    }
}
