/*
 * View model of the shell page: hands the shell its navigation services and keeps the back button
 * and the selected menu item in step with each navigation.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Launcher.Contracts.Services;
using Launcher.Core.Contracts.Services;
using Launcher.Helpers;
using Launcher.Views;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Navigation;

namespace Launcher.ViewModels;

public class ShellViewModel : ObservableRecipient
{
    private readonly ILauncherEnvironmentService _launcherEnvironmentService;
    private bool _isBackEnabled;
    private object? _selected;

    public INavigationService NavigationService { get; }

    public INavigationViewService NavigationViewService { get; }

    /// <summary>
    /// From construction on, OnNavigated runs after every navigation that the navigation service
    /// reports.
    /// </summary>
    public ShellViewModel(INavigationService navigationService, INavigationViewService navigationViewService, ILauncherEnvironmentService launcherEnvironmentService)
    {
        NavigationService = navigationService;
        NavigationService.Navigated += OnNavigated;
        NavigationViewService = navigationViewService;
        _launcherEnvironmentService = launcherEnvironmentService;
    }

    public bool IsBackEnabled
    {
        get => _isBackEnabled;
        set => SetProperty(ref _isBackEnabled, value);
    }

    public object? Selected
    {
        get => _selected;
        set => SetProperty(ref _selected, value);
    }

    public string AppMenuDisplayName => "AppDisplayName".GetLocalized();

    /// <summary>
    /// Computed on each read: Collapsed when no environment is loaded or its flag is anything other
    /// than true.
    /// </summary>
    public Visibility InAppBrowserPagesVisibility =>
        _launcherEnvironmentService.Environment?.UseInAppBrowserPagesEnabled == true ? Visibility.Visible : Visibility.Collapsed;

    private void OnNavigated(object sender, NavigationEventArgs e)
    {
        // CanGoBack is read after the navigation, so the back button reflects the new back stack.
        IsBackEnabled = NavigationService.CanGoBack;

        // The settings item is held apart from MenuItems, so GetSelectedItem would not find it;
        // the settings page is matched by type and selects SettingsItem instead.
        if (e.SourcePageType == typeof(SettingsPage))
        {
            Selected = NavigationViewService.SettingsItem;
            return;
        }

        // When no menu item leads to the new page, Selected keeps its previous item, because a
        // null result is not assigned here.
        var selectedItem = NavigationViewService.GetSelectedItem(e.SourcePageType);
        if (selectedItem != null)
        {
            Selected = selectedItem;
        }
    }
}
