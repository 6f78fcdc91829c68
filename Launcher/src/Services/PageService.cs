/*
 * Maps each view model's full type name, the key that navigation uses, to the page that shows it.
 */
using Launcher.Contracts.Services;
using Launcher.ViewModels;
using Launcher.Views;

using Microsoft.UI.Xaml.Controls;

namespace Launcher.Services;

public class PageService : IPageService
{
    /// <summary>
    /// Keyed by view model full type name, e.g. Launcher.ViewModels.MainViewModel maps to MainPage;
    /// only the constructor fills it, through Configure.
    /// </summary>
    private readonly Dictionary<string, Type> _pages = new();

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so configuring one view model twice fails when the
    /// service is constructed.
    /// </summary>
    public PageService()
    {
        Configure<MainViewModel, MainPage>();
        Configure<LauncherViewModel, LauncherPage>();
        Configure<LoginViewModel, LoginPage>();
        Configure<DealerLoginViewModel, DealerLoginPage>();
        Configure<ServicePartnerLoginViewModel, ServicePartnerLoginPage>();
        Configure<SelectLicenceViewModel, SelectLicencePage>();
        Configure<SelectBranchViewModel, SelectBranchPage>();
        Configure<SelectWorkplaceViewModel, SelectWorkplacePage>();
        Configure<LanmemexHomeViewModel, LanmemexHomePage>();
        Configure<LanmemexOnlineViewModel, LanmemexOnlinePage>();
        Configure<ReleaseNotesViewModel, ReleaseNotesPage>();
        Configure<LanmemexQUpdateViewModel, LanmemexQUpdatePage>();
        Configure<NotificationViewModel, NotificationPage>();
        Configure<SettingsViewModel, SettingsPage>();
    }

    /// <summary>
    /// Never returns null: an unknown key throws ArgumentException, which also surfaces through
    /// NavigationViewService's menu item search.
    /// </summary>
    public Type GetPageType(string key)
    {
        if (!_pages.TryGetValue(key, out var pageType))
        {
            throw new ArgumentException($"Page not found: {key}. Did you forget to call PageService.Configure?");
        }

        return pageType;
    }

    /// <summary>
    /// The TPage constraint rejects non-Page types at compile time; TViewModel is used only for its
    /// name, so any type can serve as a key.
    /// </summary>
    private void Configure<TViewModel, TPage>()
        where TPage : Page
    {
        _pages.Add(typeof(TViewModel).FullName!, typeof(TPage));
    }
}
