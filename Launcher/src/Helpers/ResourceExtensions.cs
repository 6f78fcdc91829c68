/*
 * Lets any string act as a resource key: "Key".GetLocalized() returns its text from one
 * ResourceLoader that the whole class shares.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Controls;
using Microsoft.Windows.ApplicationModel.Resources;

namespace Launcher.Helpers;
internal static class ResourceExtensions
{
    static ResourceLoader _resLoader = new ResourceLoader();
    public static string GetLocalized(this string resourceKey)
    {
        return _resLoader.GetString(resourceKey);
    }
}
