/*
 * Reads the current page's ViewModel property by reflection; the result is null if the frame, its
 * content or the property is missing.
 */
using Microsoft.UI.Xaml.Controls;

namespace Launcher.Helpers;

public static class FrameExtensions
{
    public static object? GetPageViewModel(this Frame frame)
        => frame?.Content?.GetType().GetProperty("ViewModel")?.GetValue(frame.Content, null);
}
