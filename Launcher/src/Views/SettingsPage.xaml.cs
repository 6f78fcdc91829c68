/*
 * Code-behind for the settings page, built on a view model resolved from the Autofac container.
 * The constructor loads the settings, and the Loaded event loads them again asynchronously.
 * Navigating to the page reads the Windows startup task and sets the launch-on-startup switch from
 * it; flipping the switch asks that task to change state and writes the resulting state back into
 * the switch. Saving reloads the environment and returns to the main view; reconfiguring first
 * asks for confirmation and then opens dealer login. The file picker only fills in the remote
 * assistance path on the view model, and nothing is persisted until Save.
 */
using System.Collections.ObjectModel;

using Autofac;

using Launcher.Contracts.Services;
using Launcher.Core.Models;
using Launcher.Helpers;
using Launcher.ViewModels;

using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;

using Windows.ApplicationModel;
using Windows.Storage;
using Windows.Storage.Pickers;

using WinRT.Interop;

namespace Launcher.Views;

public sealed partial class SettingsPage
{
    public Microsoft.Windows.ApplicationModel.Resources.ResourceLoader PageResourceLoader;
    public SettingsViewModel ViewModel { get; }

    public SettingsPage()
    {
        ViewModel = App.Container.Resolve<SettingsViewModel>();
        InitializeComponent();

        PageResourceLoader = new Microsoft.Windows.ApplicationModel.Resources.ResourceLoader();

        // The breadcrumb has two levels, and the second shows the localized "Settings" title.
        BreadcrumbBar.ItemsSource = new ObservableCollection<Folder>()
        {
            new Folder() { Name = ""},
            new Folder() { Name = PageResourceLoader.GetString("Settings") },
        };

        ViewModel.LoadSettings();

        // The grid receives the shadow, and lifting the rectangle 32 units along Z gives it the
        // depth from which that shadow is cast.
        StatusBarButtonShadow.Receivers.Add(StatusBarShadowGrid);
        StatusBarShadowRectangle.Translation += new System.Numerics.Vector3(0, 0, 32);
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        ViewModel.LoadAsync();
    }

    private void Logo_Tapped(object sender, TappedRoutedEventArgs e)
    {
        NavigateToMain();
    }

    /// <summary>
    /// Navigation is keyed by the view model's full type name, and FullName is nullable, so an
    /// empty string is passed in its place.
    /// </summary>
    public static void NavigateToMain()
    {
        App.Container.Resolve<INavigationService>()
                     .NavigateToCommand(typeof(LauncherViewModel).FullName ?? "",
                                        "", false);
    }

    private void RemoteAssistancePathInput_TextChanged(object sender, TextChangedEventArgs e)
    {
    }

    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.SaveAsync();
        ViewModel.ReloadEnvironment();

        NavigateToMain();
    }

    private async void ReInitializeButton_Click(object sender, RoutedEventArgs e)
    {
        // Only the confirm (primary) button proceeds; Back, the default button, returns Close and
        // leaves the user on this page.
        if (await HandleReconfigureLanmemexQConfirmation()== ContentDialogResult.Primary)
        {
            App.Container.Resolve<INavigationService>()
                .NavigateToCommand(typeof(DealerLoginViewModel).FullName
                                   ?? "",
                                   "", false);

        }
    }

    public async Task<ContentDialogResult> HandleReconfigureLanmemexQConfirmation()
    {
        // A ContentDialog needs the page's XamlRoot to know which window to appear in.
        ContentDialog dialog = new ContentDialog()
        {
            XamlRoot = XamlRoot,
            Style = Microsoft.UI.Xaml.Application.Current.Resources["DefaultContentDialogStyle"] as Microsoft.UI.Xaml.Style,
            Title = PageResourceLoader.GetString("ReconfigureLanmemexQConfirmation"),
            PrimaryButtonText = PageResourceLoader.GetString("ConfirmReconfiguration"),
            SecondaryButtonText = "",
            CloseButtonText = PageResourceLoader.GetString("Back"),
            DefaultButton = ContentDialogButton.Close,
            Content = new ConfirmReconfigureLanmemexQDialog()
        };

        return await dialog.ShowAsync();
    }

    private async void RemoteAssistancePathInputSearchIcon_Tapped(object sender, TappedRoutedEventArgs e)
    {
        // In a desktop WinUI app the picker must be tied to the main window handle before it is
        // shown, or showing it fails.
        var picker = new FileOpenPicker();
        var hWnd = WindowNative.GetWindowHandle(App.MainWindow);
        InitializeWithWindow.Initialize(picker, hWnd);
        picker.ViewMode = PickerViewMode.List;
        // The "*" filter lets any file type be chosen.
        picker.FileTypeFilter.Add("*");

        // Show the file picker.
        StorageFile file = await picker.PickSingleFileAsync();

        // only if we got a file
        if (file != null)
        {
            // The file is null when the user cancels, so a cancelled pick keeps the previous path.
            this.ViewModel.SettingsData.RemoteAssistanceProcessPath = file.Path;
        }
    }

    private static void LogError(string message, params object[] args)
    {
        App.Container.Resolve<ILogger<SettingsPage>>().LogError(message, args);
    }

    protected override async void OnNavigatedTo(NavigationEventArgs e)
    {
        try
        {
            // The id must match a startup task declared in the package manifest. If the lookup
            // fails, the error is logged and the switch keeps its XAML state.
            this.UpdateLaunchOnStartupToggleState((await StartupTask.GetAsync("LaunchOnStartupTaskId")).State);
        }
        catch (Exception ex)
        {
            LogError("Could not set launch on startup {error}", ex.Message);
        }
        base.OnNavigatedTo(e);
    }

    private async void OpenOnStartupToggleButtonStatusChanged(object sender, RoutedEventArgs e)
    {
        await this.ToggleLaunchOnStartupSetting(this.openOnStartupToggleButton.IsOn);
    }

    private async Task ToggleLaunchOnStartupSetting(bool enable)
    {
        try
        {
            StartupTask? startupTask = await StartupTask.GetAsync("LaunchOnStartupTaskId");

            // The cases are tested in order, and the first whose state and guard both match runs.
            switch (startupTask.State)
            {
                // The switch already shows the task's state, as when the page itself set it.
                case StartupTaskState.Enabled when enable:
                case StartupTaskState.Disabled or StartupTaskState.DisabledByUser when !enable:
                    break;
                // Disabling needs no user consent, so the switch is left as the user set it.
                case StartupTaskState.Enabled when !enable:
                    startupTask.Disable();
                    break;
                case StartupTaskState.Disabled when enable: {
                    // Enabling can prompt the user, who may refuse, so the switch is set from the
                    // returned state and not from the request. For example, a refusal that returns
                    // DisabledByUser turns it back off.
                    StartupTaskState newState = await startupTask.RequestEnableAsync();

                    this.UpdateLaunchOnStartupToggleState(newState);

                    break;
                }
                case StartupTaskState.DisabledByUser when enable: {
                    // Once the user has disabled the task outside the app, the app does not
                    // request enabling. It shows an explanation and turns the switch back off.
                    await this
                        .WinUIDialog
                        .ShowError("UnableToChangeStartupStateViaApplication1",
                                   "UnableToChangeStartupStateViaApplication2",
                                   new Exception(this
                                                     .PageResourceLoader
                                                     .GetString("UnableToChangeStartupStateViaApplication3")));

                    this.UpdateLaunchOnStartupToggleState(StartupTaskState.Disabled);

                    break;
                }
                case StartupTaskState.Enabled:
                case StartupTaskState.Disabled:
                case StartupTaskState.DisabledByUser:
                // and also possible the StartupTaskState can be in an unhandled state
                default:
                    LogError("ToggleLaunchOnStartup got unexpected state {state}", startupTask.State.ToString());

                    await this.WinUIDialog.ShowError("UnableToChangeStartupState", "", new Exception(startupTask.State.ToString()));

                    break;
            }
        }
        catch (Exception error)
        {
            LogError("ToggleLaunchOnStartup exception {error}", error.Message);
            await this.WinUIDialog.ShowError("UnableToChangeStartupState", "", error);

            this.UpdateLaunchOnStartupToggleState(StartupTaskState.Disabled);
        }
    }

    /// <summary>
    /// A new dialog helper is built on each access, bound to the page's current XamlRoot and
    /// resource loader.
    /// </summary>
    private WinUIDialog WinUIDialog => new WinUIDialog(this.XamlRoot, this.PageResourceLoader);

    private void UpdateLaunchOnStartupToggleState(StartupTaskState state)
    {
        // The switch is re-enabled first so that a policy-locked state shown earlier does not stay
        // after the state changes.
        this.openOnStartupToggleButton.IsEnabled = true;

        switch (state)
        {
            case StartupTaskState.Disabled:
            case StartupTaskState.DisabledByUser:
                this.openOnStartupToggleButton.IsOn = false;

                break;
            case StartupTaskState.Enabled:
                this.openOnStartupToggleButton.IsOn = true;

                break;
            // fall through for:
            case StartupTaskState.DisabledByPolicy:
            // DisabledByPolicy and any other state lock the switch and leave IsOn as it was,
            // because the app cannot change those states.
            default:
                this.openOnStartupToggleButton.IsEnabled = false;

                break;
        }
    }
}
