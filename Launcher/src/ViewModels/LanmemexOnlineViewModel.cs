/*
 * Supplies the online web page address, read once from launcher settings at construction, for
 * web-view navigation.
 */
using Launcher.Core.Contracts.Services;

namespace Launcher.ViewModels;

public class LanmemexOnlineViewModel : WebViewNavigationViewModel
{
    public string DefaultUrl;
    public LanmemexOnlineViewModel(ILauncherSettingsService settingsService)
    {
        DefaultUrl = settingsService.LanmemexOnlineUrl;
    }

    public string Url => DefaultUrl;
}
