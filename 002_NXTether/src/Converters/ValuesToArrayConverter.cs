using System;
using System.Globalization;
using System.Windows.Data;

namespace NXTether.Converters
{
    /// <summary>
    /// Hands the values of a MultiBinding on as one object array, for commands whose parameter is
    /// an array of several bound values.
    /// </summary>
    public class ValuesToArrayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values?.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
