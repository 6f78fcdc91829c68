/*
 * Backs the dealer login screen. The constructor fetches one background brush from the provider
 * service, and the view model exposes it unchanged. StartLauncher stores the access token in a
 * static App property and then navigates to the launcher view model's page.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Launcher.Contracts.Services;
using Launcher.Services;
using Microsoft.UI.Xaml.Media;

namespace Launcher.ViewModels;

public class DealerLoginViewModel : ObservableRecipient
{
    private readonly ImageBrush backGroundBrush;
    private readonly INavigationService navigationService;
    public DealerLoginViewModel(INavigationService navigationService, IBackgroundImageBrushProviderService backgroundImageBrushProviderService)
    {
        this.navigationService = navigationService;
        this.backGroundBrush = backgroundImageBrushProviderService.GetBackgroundImageBrush();
    }

    public Microsoft.UI.Xaml.Media.ImageBrush BackGroundImage { get { return backGroundBrush; } }

    internal void StartLauncher(string accessToken)
    {
        // The token is stored before navigating, so it is already set when the next page loads.
        App.AccessToken = accessToken;
        navigationService.NavigateTo(typeof(LauncherViewModel).FullName, null, false);
    }
}
