/*
 * Range rule that parses the text as a double and accepts it only if it lies between Min and Max,
 * both inclusive.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace PellaRa.BridaRa.View.Commons.Validations
{
    public class TempRangeRule : ValidationRule
    {
        private double _min;
        private double _max;

        public TempRangeRule()
        {
        }

        public double Min
        {
            get { return _min; }
            set { _min = value; }
        }

        public double Max
        {
            get { return _max; }
            set { _max = value; }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Empty text stays 0 and is still range-checked; with Min 10 and Max 40, "" fails just
            // as "45" does.
            double dval = 0;
            try
            {
                if (((string)value).Length > 0)
                    dval = double.Parse((string)value);
            }
            catch (Exception e)
            {
                // Any exception raised in the try block, from parsing, a null value or a
                // non-string value, becomes the failure message.
                return new ValidationResult(false, e.Message);
            }

            if ((dval < Min) || (dval > Max))
            {
                return new ValidationResult(false,
                  "Please enter an Temperature in the range: " + Min + " - " + Max + ".");
            }
            else
            {
                return new ValidationResult(true, null);
            }
        }

    }
}
