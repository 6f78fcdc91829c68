/*
 * Connects the shell's NavigationView to navigation: its back button goes back, an invoked item
 * navigates to the key set on it with NavHelper.NavigateTo (the settings item to the settings page),
 * and the item for a page is found through the same keys.
 */
using Launcher.Contracts.Services;
using Launcher.Helpers;
using Launcher.ViewModels;

using Microsoft.UI.Xaml.Controls;

namespace Launcher.Services;

public class NavigationViewService : INavigationViewService
{
    private readonly INavigationService _navigationService;
    private readonly IPageService _pageService;
    /// <summary>
    /// Null until Initialize. MenuItems and SettingsItem dereference it with ! and so throw if read
    /// before then, while UnregisterEvents and GetSelectedItem check it first.
    /// </summary>
    private NavigationView? _navigationView;

    public IList<object> MenuItems => _navigationView!.MenuItems;

    public object SettingsItem => _navigationView!.SettingsItem;

    public NavigationViewService(INavigationService navigationService, IPageService pageService)
    {
        _navigationService = navigationService;
        _pageService = pageService;
    }

    public void Initialize(NavigationView navigationView)
    {
        _navigationView = navigationView;
        _navigationView.BackRequested += OnBackRequested;
        _navigationView.ItemInvoked += OnItemInvoked;
    }

    /// <summary>
    /// Does nothing before Initialize; otherwise detaches the two handlers that Initialize
    /// attached, so the view no longer drives navigation.
    /// </summary>
    public void UnregisterEvents()
    {
        if (_navigationView != null)
        {
            _navigationView.BackRequested -= OnBackRequested;
            _navigationView.ItemInvoked -= OnItemInvoked;
        }
    }

    public NavigationViewItem GetSelectedItem(Type pageType)
    {
        // Returns null, despite the non-nullable return type, both before Initialize and when no
        // item in the tree leads to pageType.
        return _navigationView == null ? null! : GetSelectedItem(_navigationView.MenuItems, pageType)!;
    }

    private void OnBackRequested(NavigationView sender, NavigationViewBackRequestedEventArgs args) => _navigationService.GoBack();

    private void OnItemInvoked(NavigationView sender, NavigationViewItemInvokedEventArgs args)
    {
        if (args.IsSettingsInvoked)
        {
            // The settings item carries no NavHelper key, so the key is built the way PageService
            // builds its keys, from SettingsViewModel's full type name, which maps to
            // SettingsPage.
            _navigationService.NavigateTo(typeof(SettingsViewModel).FullName!);
        }
        else if (args.InvokedItemContainer is NavigationViewItem item && NavHelper.GetNavigateTo(item) is string pageKey)
        {
            _navigationService.NavigateTo(pageKey);
        }
    }

    /// <summary>
    /// Depth-first search: each item is tested before its children, and the first match wins, so a
    /// parent whose key resolves to pageType is returned ahead of a child with the same target.
    /// </summary>
    private NavigationViewItem? GetSelectedItem(IEnumerable<object> menuItems, Type pageType)
    {
        foreach (var item in menuItems.OfType<NavigationViewItem>())
        {
            // GetPageType throws ArgumentException for a key PageService does not know, so one
            // item with an unknown key makes the whole search throw.
            if (NavHelper.GetNavigateTo(item) is string pageKey && _pageService.GetPageType(pageKey) == pageType)
            {
                return item;
            }

            var selectedChild = GetSelectedItem(item.MenuItems, pageType);
            if (selectedChild != null)
            {
                return selectedChild;
            }
        }

        return null;
    }
}
