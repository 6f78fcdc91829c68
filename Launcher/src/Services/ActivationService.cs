/*
 * Activates the app: loads the saved theme, puts the shell page (whose frame the navigation service
 * uses) into the main window, lets the default handler pick the first page, then shows the window
 * and applies the theme.
 */
using Autofac;

using Launcher.Activation;
using Launcher.Contracts.Services;
using Launcher.Views;

using Microsoft.UI.Xaml;

namespace Launcher.Services;

public class ActivationService : IActivationService
{
    private readonly ActivationHandler<LaunchActivatedEventArgs> _defaultHandler;
    private readonly IThemeSelectorService _themeSelectorService;

    public ActivationService(ActivationHandler<LaunchActivatedEventArgs> defaultHandler, IThemeSelectorService themeSelectorService)
    {
        _defaultHandler = defaultHandler;
        _themeSelectorService = themeSelectorService;
    }

    public async Task ActivateAsync(object activationArgs)
    {
        await _themeSelectorService.InitializeAsync();

        if (App.MainWindow.Content == null)
        {
            App.MainWindow.Content = App.Container.Resolve<ShellPage>();
        }

        if (_defaultHandler.CanHandle(activationArgs))
        {
            await _defaultHandler.HandleAsync(activationArgs);
        }

        App.MainWindow.Activate();

        await _themeSelectorService.SetRequestedThemeAsync();
    }
}
