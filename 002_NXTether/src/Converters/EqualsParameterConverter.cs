using System;
using System.Globalization;
using System.Windows.Data;

namespace NXTether.Converters
{
    /// <summary>
    /// Turns a value into true when its text equals the converter parameter, so a radio button can
    /// stand for one value of an enum or a bool. Checking the button writes the parameter back,
    /// converted to the bound type; unchecking writes nothing.
    /// </summary>
    public class EqualsParameterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && string.Equals(value.ToString(), parameter as string, StringComparison.OrdinalIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool) || !(bool)value || parameter == null)
                return Binding.DoNothing;

            if (targetType.IsEnum)
                return Enum.Parse(targetType, parameter.ToString(), true);

            return System.Convert.ChangeType(parameter, targetType, culture);
        }
    }
}
