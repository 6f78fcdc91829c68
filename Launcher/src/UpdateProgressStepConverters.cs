/*
 * Converters of the update page's progress step (0 before the update, 1 to 4 while the update
 * service reports its four steps, 5 once finished): the bar's value, and the colours of a step's
 * number and dot, finished from that step on (ProgressStepColorConverter).
 */
using Microsoft.UI.Xaml.Data;

namespace Launcher;

public class UpdateProgressStepValueConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
        => value is int step ? Math.Clamp(step * 25.0, 0, 100) : 0.0;

    public object ConvertBack(object value, Type targetType, object parameter, string language) => 0;
}

public class UpdateProgressStepForeColorConverter : IValueConverter
{
    public int Step { get; set; }

    public object Convert(object value, Type targetType, object parameter, string language)
        => ProgressStepColorConverter.GetProgressStepForeColor(value, Step);

    public object ConvertBack(object value, Type targetType, object parameter, string language) => 0;
}

public class UpdateProgressStepBackColorConverter : IValueConverter
{
    public int Step { get; set; }

    public object Convert(object value, Type targetType, object parameter, string language)
        => ProgressStepColorConverter.GetProgressStepBackColor(value, Step);

    public object ConvertBack(object value, Type targetType, object parameter, string language) => 0;
}
