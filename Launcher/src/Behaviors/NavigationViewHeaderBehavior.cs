/*
 * Attached to a NavigationView: DefaultHeader (in the navigation header, the selected item's
 * content) is shown as the view's header.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Behaviors;

public class NavigationViewHeaderBehavior
{
    public static object GetDefaultHeader(NavigationView navigationView)
    {
        return navigationView.GetValue(DefaultHeaderProperty);
    }

    public static void SetDefaultHeader(NavigationView navigationView, object value)
    {
        navigationView.SetValue(DefaultHeaderProperty, value);
    }

    public static readonly DependencyProperty DefaultHeaderProperty =
        DependencyProperty.RegisterAttached("DefaultHeader", typeof(object), typeof(NavigationViewHeaderBehavior),
            new PropertyMetadata(null, (d, e) => ((NavigationView)d).Header = e.NewValue));
}
