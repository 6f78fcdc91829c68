/*
 * Keeps the chosen element theme in the app's local settings and applies it to the main window's
 * content.
 */
using Launcher.Contracts.Services;

using Microsoft.UI.Xaml;

using Windows.Storage;

namespace Launcher.Services;

public class ThemeSelectorService : IThemeSelectorService
{
    /// <summary>
    /// Local settings entry holding the theme's enum name as a string, e.g. "Dark".
    /// </summary>
    private const string SettingsKey = "AppBackgroundRequestedTheme";

    public ElementTheme Theme { get; private set; } = ElementTheme.Default;

    /// <summary>
    /// Only reads the stored theme: a missing or unparsable value leaves Default, and nothing is
    /// applied to the window until SetRequestedThemeAsync runs.
    /// </summary>
    public async Task InitializeAsync()
    {
        if (ApplicationData.Current.LocalSettings.Values[SettingsKey] is string themeName
            && Enum.TryParse(themeName, out ElementTheme theme))
        {
            Theme = theme;
        }

        await Task.CompletedTask;
    }

    public async Task SetThemeAsync(ElementTheme theme)
    {
        Theme = theme;
        await SetRequestedThemeAsync();
        ApplicationData.Current.LocalSettings.Values[SettingsKey] = theme.ToString();
    }

    public async Task SetRequestedThemeAsync()
    {
        // Does nothing when the window's content is not a FrameworkElement, so the theme is kept
        // but not shown.
        if (App.MainWindow.Content is FrameworkElement rootElement)
        {
            rootElement.RequestedTheme = Theme;
        }

        await Task.CompletedTask;
    }
}
