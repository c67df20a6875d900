/*
 * Binding converter that cuts a string longer than 100 characters to its first 100 plus "...";
 * strings of 100 or fewer pass through unchanged, and ConvertBack throws.
 */
using System;
using System.Windows.Data;

namespace AspxWebSite.Converter
{
    public class StringTruncate : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string s = (string)value;
            // For example, a 150-character summary comes back as 103 characters: the first 100
            // plus the three dots.
            if (s.Length > 100)
            {
                return s.Substring(0, 100) + "...";
            }
            return s;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
