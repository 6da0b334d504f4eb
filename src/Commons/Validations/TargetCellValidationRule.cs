/*
 * Cell rule that fails only on an empty string, with a message saying the item name must not be
 * empty.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace PellaRa.BridaRa.View.Commons.Validations
{
	public class TargetCellValidationRule : ValidationRule
	{
		public object ItemSource { get; set; }

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			var result = ValidationResult.ValidResult;
			var data = value as string;
			// Null or non-string values become null here and pass, because only "" fails.
			if (data == "") 
			{
				return new ValidationResult(false, String.Format("项目名不能为空！"));
			}

			return result;
		}
	}
}
