/*
 * View model of the settings page: an editable copy of the launcher's settings, each value validated
 * as it is set, saved through the settings service, after which the environment is read again with
 * the new dealer values. It also gives the OIDC options with which the dealer logs in to the KMS.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using IdentityModel.OidcClient;

using Launcher.Core.Contracts.Services;

namespace Launcher.ViewModels;

public class SettingsViewModel : ObservableRecipient
{
    private readonly ILauncherSettingsService _settingsService;
    private readonly ILauncherEnvironmentService _launcherEnvironmentService;
    private IEditableLauncherSettings _settingsData;

    public SettingsViewModel(ILauncherSettingsService settingsService, ILauncherEnvironmentService launcherEnvironmentService)
    {
        _settingsService = settingsService;
        _launcherEnvironmentService = launcherEnvironmentService;
        _settingsData = settingsService.GetEditableLauncherSettings();
    }

    public IEditableLauncherSettings SettingsData
    {
        get => _settingsData;
        private set => SetProperty(ref _settingsData, value);
    }

    /// <summary>
    /// A fresh copy of the saved settings; edits to an earlier copy are dropped.
    /// </summary>
    public void LoadSettings() => SettingsData = _settingsService.GetEditableLauncherSettings();

    public Task LoadAsync()
    {
        LoadSettings();
        return Task.CompletedTask;
    }

    public void SaveAsync() => _settingsService.SaveAsync(SettingsData);

    public void ReloadEnvironment() => _launcherEnvironmentService.ReloadEnvironment();

    /// <summary>
    /// The same KMS client as the service partner's login; the page adds the browser.
    /// </summary>
    public static OidcClientOptions GetDefaultOidcKMSClientOptions(string authority) => new()
    {
        Authority = authority,
        ClientId = "dealer_support",
        Scope = "openid kms",
        RedirectUri = "http://localhost/winforms.client",
    };
}
