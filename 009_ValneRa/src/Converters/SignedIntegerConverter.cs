/*
 * Shows numbers with an explicit plus sign on positive values and parses edited text back to a
 * double.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ValneRa.Converters
{
    public class SignedIntegerConverter : IValueConverter
    {
        // Converts from source (double) to target (string)
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            // The value is stringified and reparsed with the binding culture, so any numeric type
            // works: 3.5 shows "+3.5", while 0 and -2 show "0" and "-2".
            if (double.TryParse(System.Convert.ToString(value, culture), NumberStyles.Any, culture, out double number))
            {
                // Add "+" for positive numbers
                return number > 0 ? "+" + number.ToString(culture) : number.ToString(culture);
            }

            // Non-numeric values are shown unchanged.
            return value.ToString();
        }

        // Converts from target (string) back to source (double)
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string? str = value?.ToString()?.Trim();

            // Empty or whitespace text maps to 0.0 instead of being rejected.
            if (string.IsNullOrEmpty(str))
                return 0.0;

            // Only a sign and a decimal point are allowed, so group separators or exponents that
            // Convert accepts fail here.
            if (double.TryParse(str, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, culture, out double result))
                return result;

            // DoNothing leaves the source value untouched on unparseable text.
            return Binding.DoNothing;
        }
    }
}
