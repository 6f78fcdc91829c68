/*
 * Value converter that maps a workplace's availability to a background brush. It returns
 * transparent when the workplace is available or the value is unknown, the error brush when it is
 * not available, and the disabled brush when it is unavailable because of its booking status.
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

public class WorkplaceAvailableBackgroundColorConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, string language) {
        // Transparent is the fallback for null, for values that are not AvailabilityType, and for
        // any enum value not listed below.
        Brush backAvailableColor = new SolidColorBrush(Microsoft.UI.Colors.Transparent);

        if (value != null && value is AvailabilityType availabilityType) {

            switch (availabilityType) {

                case AvailabilityType.Available:
                    break;
                case AvailabilityType.NotAvailable:
                    backAvailableColor = (SolidColorBrush)Application.Current.Resources["ErrorBackgroundColorBrush"];
                    break;
                case AvailabilityType.NotAvailableDueToBookingStatus:
                    backAvailableColor = (SolidColorBrush)Application.Current.Resources["DisabledBackgroundColorBrush"];
                    break;
                default:
                    break;
            }
        }

        return backAvailableColor;
    }

    /// <summary>
    /// ConvertBack returns 0 whatever it receives, so no availability is recovered from a brush.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, string language) => 0;
}
