/*
 * Value converter that gives a count the error background brush when it is exactly 0, and a
 * transparent brush for any other count or for a value that is not an int.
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

public class WorkplaceAvailableCountBackgroundColorConverter : IValueConverter {
    public object Convert(object value, Type targetType, object parameter, string language) {

        if (value is int iValue) {

            if (iValue == 0) {
                return (SolidColorBrush)Application.Current.Resources["ErrorBackgroundColorBrush"];
            }            
        }

        // A new transparent brush is created on each call, for negative and positive counts alike.
        return new SolidColorBrush(Microsoft.UI.Colors.Transparent);
    }

    public object ConvertBack(object value, Type targetType, object parameter, string language) => 0;
}
