/*
 * Exposes the release notes address, read once from the launcher settings, as Url for a web view
 * page.
 */
using Launcher.Core.Contracts.Services;

namespace Launcher.ViewModels;
public class ReleaseNotesViewModel : WebViewNavigationViewModel
{
    public readonly string DefaultUrl;
    public ReleaseNotesViewModel(ILauncherSettingsService settingsService)
    {
        DefaultUrl = settingsService.LanmemexQReleasenotesUrl;
    }
    public string Url => DefaultUrl;
}
