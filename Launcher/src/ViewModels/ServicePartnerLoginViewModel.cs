/*
 * Holds the background brush for the service partner login page and, once a token is obtained,
 * stores it app-wide and moves on to licence selection.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Launcher.Contracts.Services;
using Launcher.Services;
using Microsoft.UI.Xaml.Media;

namespace Launcher.ViewModels;

public class ServicePartnerLoginViewModel : ObservableRecipient
{
    private readonly INavigationService navigationService;
    private readonly ImageBrush backGroundBrush;

    public ServicePartnerLoginViewModel(INavigationService navigationService, IBackgroundImageBrushProviderService backgroundImageBrushProviderService)
    {
        this.backGroundBrush = backgroundImageBrushProviderService.GetBackgroundImageBrush();
        this.navigationService = navigationService;
    }

    /// <summary>
    /// The token goes into the static App.AccessToken before navigation, so it is already set when
    /// the licence selection page is requested.
    /// </summary>
    internal void StartInstallation(string accessToken)
    {
        App.AccessToken = accessToken;
        navigationService.NavigateTo(typeof(SelectLicenceViewModel).FullName, null, false);
    }

    public ImageBrush BackGroundImage => backGroundBrush;
}
