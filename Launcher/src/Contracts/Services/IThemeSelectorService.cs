/*
 * Holds the current element theme; it is initialized, changed and applied asynchronously.
 */
using Microsoft.UI.Xaml;

namespace Launcher.Contracts.Services;

public interface IThemeSelectorService
{
    ElementTheme Theme
    {
        get;
    }

    Task InitializeAsync();

    Task SetThemeAsync(ElementTheme theme);

    Task SetRequestedThemeAsync();
}
