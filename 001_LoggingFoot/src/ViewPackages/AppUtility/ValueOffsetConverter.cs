using System;
using System.Globalization;
using System.Windows.Data;

namespace LoggingFoot.ViewPackages.AppUtility
{
    /// <summary>
    /// Adds the double ConverterParameter to a double value, e.g. a column width of 100 with a
    /// parameter of -12.0 gives 88. Converting back subtracts it again.
    /// </summary>
    internal class ValueOffsetConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture) + System.Convert.ToDouble(parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value, culture) - System.Convert.ToDouble(parameter, culture);
        }
    }
}
