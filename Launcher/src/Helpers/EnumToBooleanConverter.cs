/*
 * Turns an ElementTheme value into a bool for each choice named by the binding parameter, and
 * turns that choice back into a theme.
 */
using Microsoft.UI.Xaml.Data;

namespace Launcher.Helpers;

public class EnumToBooleanConverter : IValueConverter
{
    /// <summary>
    /// Example: value Dark with parameter "Dark" gives true, and with "Light" gives false; a
    /// parameter that is not a theme name makes Enum.Parse throw.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, string language)
    {
        if (parameter is not string enumString)
        {
            throw new System.ArgumentException("ExceptionEnumToBooleanConverterParameterMustBeAnEnumName");
        }

        if (!System.Enum.IsDefined(typeof(Microsoft.UI.Xaml.ElementTheme), value))
        {
            throw new System.ArgumentException("ExceptionEnumToBooleanConverterValueMustBeAnEnum");
        }

        var enumValue = System.Enum.Parse(typeof(Microsoft.UI.Xaml.ElementTheme), enumString);
        return enumValue.Equals(value);
    }

    /// <summary>
    /// Ignores the incoming value and returns the theme named by the parameter.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, string language)
    {
        if (parameter is not string enumString)
        {
            throw new System.ArgumentException("ExceptionEnumToBooleanConverterParameterMustBeAnEnumName");
        }

        return System.Enum.Parse(typeof(Microsoft.UI.Xaml.ElementTheme), enumString);
    }
}
