/*
 * Value converter that maps workplace availability to a text brush. It uses the contrast text
 * brush only when the workplace is unavailable because of its booking status, and the normal text
 * brush in every other case.
 */
using ABI.Windows.UI;
using Launcher.Core.Models;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using System;
using Windows.UI;

namespace Launcher;

public class WorkplaceAvailableForegroundColorConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, string language) {
        // The normal brush is preloaded, so null, non-enum values and unlisted enum values keep
        // it. The Available and NotAvailable cases reassign that same brush.
        Brush foreAvailableColor = (SolidColorBrush)Application.Current.Resources["NormalTextColorBrush"];

        if (value != null && value is AvailabilityType availabilityType) { 
            switch (availabilityType) {
                case AvailabilityType.Available:
                    foreAvailableColor = (SolidColorBrush)Application.Current.Resources["NormalTextColorBrush"];
                    break;
                case AvailabilityType.NotAvailable:
                    foreAvailableColor = (SolidColorBrush)Application.Current.Resources["NormalTextColorBrush"];
                    break;
                case AvailabilityType.NotAvailableDueToBookingStatus:
                    // This is the only case that switches to the contrast brush.
                    foreAvailableColor = (SolidColorBrush)Application.Current.Resources["ContrastTextColorBrush"];
                    break;
                default:
                    break;
            }           
        }

        return foreAvailableColor;
    }

    /// <summary>
    /// ConvertBack ignores its input and returns 0.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, string language) => 0;
}
