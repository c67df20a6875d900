/*
 * Value converter that performs no conversion: Convert and ConvertBack both throw
 * NotSupportedException, so a binding that applies it gets an exception in either direction.
 */
using System;
using System.Windows.Data;

namespace AspxWebSite
{
    public class DatetimeToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
