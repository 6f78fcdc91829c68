/*
 * Attaches a string target to each NavigationViewItem, so navigation code can read which page an
 * item leads to.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Helpers;

public class NavHelper
{
    /// <summary>
    /// Returns null for items where the property was never set, because of the null default in the
    /// metadata.
    /// </summary>
    public static string GetNavigateTo(NavigationViewItem item)
    {
        return (string)item.GetValue(NavigateToProperty);
    }

    public static void SetNavigateTo(NavigationViewItem item, string value)
    {
        item.SetValue(NavigateToProperty, value);
    }

    // Using a DependencyProperty as the backing store for NavigateTo.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty NavigateToProperty =
        DependencyProperty.RegisterAttached("NavigateTo", typeof(string), typeof(NavHelper), new PropertyMetadata(null));
}
