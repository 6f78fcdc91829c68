/*
 * Chooses the background and foreground brushes for one numbered progress step by comparing the
 * current step value with that step's number, reading every brush from application resources.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;

namespace Launcher;

public static class ProgressStepColorConverter {
    public static object GetProgressStepBackColor(object value, int step) {

        // A step counts as finished once the current value reaches it: with value 3, steps 1 to 3
        // get the finished brush and step 4 the normal one. A value that is not an int always gets
        // the normal brush.
        if (value is int iValue) {
            if (iValue < step) {
                return (SolidColorBrush)Application.Current.Resources["ProgressStepBackgroundColor"];
            }
            return (SolidColorBrush)Application.Current.Resources["ProgressStepFinishedBackgroundColor"];
        }
        return (SolidColorBrush)Application.Current.Resources["ProgressStepBackgroundColor"];
    }

    public static object GetProgressStepForeColor(object value, int step) {

        // The foreground follows the same rule as the background, so text and fill switch together
        // at value >= step.
        if (value is int iValue) {
            if (iValue < step) {
                return (SolidColorBrush)Application.Current.Resources["ProgressStepForegroundColor"];
            }
            return (SolidColorBrush)Application.Current.Resources["ProgressStepFinishedForegroundColor"];
        }
        return (SolidColorBrush)Application.Current.Resources["ProgressStepForegroundColor"];
    }
}
