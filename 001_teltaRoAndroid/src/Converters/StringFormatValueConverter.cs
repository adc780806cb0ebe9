/*
 * Binding converter that formats a DateTime with the format string given as the binding parameter,
 * and parses text back into a nullable date.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace teltaRo.Android.Converters
{
    public class StringFormatValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a DateTime gives null, so a bound string shows nothing.
            return (value as DateTime?)?.ToString((string)parameter, culture);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text that cannot be parsed becomes null instead of throwing.
            return DateTime.TryParse((string)value, culture, DateTimeStyles.None, out var date) ? date : (DateTime?)null;
        }
    }
}
