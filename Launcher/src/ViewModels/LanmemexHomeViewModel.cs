/*
 * Supplies the home web page address, read once from launcher settings at construction, for
 * web-view navigation.
 */
using Launcher.Core.Contracts.Services;

namespace Launcher.ViewModels;

public class LanmemexHomeViewModel : WebViewNavigationViewModel
{
    public string DefaultUrl;
    public LanmemexHomeViewModel(ILauncherSettingsService settingsService)
    {
        DefaultUrl = settingsService.LanmemexHomeUrl;
    }

    public string Url => DefaultUrl;
}
