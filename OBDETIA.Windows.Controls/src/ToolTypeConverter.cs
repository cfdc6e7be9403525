using System;
using System.Globalization;
using System.Windows.Data;
using DrawToolsLib;

namespace OBDETIA.Windows.Controls
{
    /// <summary>
    /// True when the canvas tool is the one the parameter names; a button set to true selects that
    /// tool, one set to false leaves the tool as it is.
    /// </summary>
    public class ToolTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is ToolType && ((ToolType)value).ToString() == (string)parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && (bool)value)
                return Enum.Parse(typeof(ToolType), (string)parameter);
            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// The negated bool, both ways.
    /// </summary>
    public class NegateBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
}
