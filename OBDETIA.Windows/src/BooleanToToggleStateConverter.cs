/*
 * Converts a nullable bool to a UI Automation ToggleState and back for WPF bindings. true becomes
 * On, false becomes Off, and null becomes Indeterminate.
 */
using System;
using System.Globalization;
using System.Windows.Automation;
using System.Windows.Data;

namespace OBDETIA.Windows
{
    class BooleanToToggleStateConverter : IValueConverter
    {
        public BooleanToToggleStateConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The nullable cast sends a null source to the default branch instead of throwing.
            switch ((bool?)value)
            {
                case true:
                    return ToggleState.On;
                case false:
                    return ToggleState.Off;
                default:
                    return ToggleState.Indeterminate;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing needs value to be a ToggleState. Indeterminate becomes null for the bound
            // source.
            switch ((ToggleState)value)
            {
                case ToggleState.On:
                    return true;
                case ToggleState.Off:
                    return false;
                default:
                    return null;
            }
        }
    }
}
