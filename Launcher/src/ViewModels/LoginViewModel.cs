/*
 * Exposes the background image brush for the login page, fetched once from the provider service
 * when the view model is created and never refreshed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Launcher.Services;

namespace Launcher.ViewModels;

public class LoginViewModel : ObservableRecipient
{
    private readonly Microsoft.UI.Xaml.Media.ImageBrush backGroundBrush;

    public LoginViewModel(IBackgroundImageBrushProviderService backgroundImageBrushProviderService)
    {
        this.backGroundBrush = backgroundImageBrushProviderService.GetBackgroundImageBrush();
    }

    public Microsoft.UI.Xaml.Media.ImageBrush BackGroundImage
    {
        get => backGroundBrush;
    }
}
