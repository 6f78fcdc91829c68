/*
 * The launcher's settings from the "appSettings" section of its configuration (appsettings.json in
 * the launcher's program-data folder), each falling back to its default when it is not set or blank. Saving
 * writes the edited values into that section and the whole section to appsettings.json.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;
using Microsoft.Extensions.Configuration;
using PelteTra.Components.POS.BackgroundImageService.Pixabay;

namespace Launcher.Core.Services;

/// <summary>
/// No value is cached: each getter reads through the writer on every call, so a write shows up at
/// once.
/// </summary>
public class LauncherSettingsService : BaseSettingsService
{
    private readonly IConfiguration _configuration;
    private readonly LauncherSettingsWriterService _writer;

    public LauncherSettingsService(IFileSystem fileSystem, IResourceLoaderService resourceLoaderService, IConfiguration configuration)
        : base(fileSystem, resourceLoaderService)
    {
        _configuration = configuration;
        _writer = new LauncherSettingsWriterService(configuration);
        // The base constructor set the default program path. Here it is replaced by the configured
        // path, which is itself the default when the setting is blank.
        remoteAssistanceProcessStartInfo.FileName = RemoteAssistanceProcessPath;
    }

    /// <summary>
    /// The key is the property name. A missing or empty value gives the default, for example
    /// PixabayQuery gives "" either way.
    /// </summary>
    private string GetSetting(string key, string defaultValue)
    {
        var value = _writer.Read(key);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }

    private void SetSetting(string key, string value)
    {
        _writer.Write(key, value);
        // Raises PropertyChanged and ErrorsChanged with this key, so bound views check this
        // property again through GetErrors.
        OnPropertyChanged(key);
    }

    public override string RemoteAssistanceProcessPath
    {
        get => GetSetting(nameof(RemoteAssistanceProcessPath), GetDefaultRemoteAssistanceProcessFilePath());
        set
        {
            SetSetting(nameof(RemoteAssistanceProcessPath), value);
            // Keeps the start info in step with the path, so RemoteAssistanceProcess starts the
            // new program. The path is not validated at this point.
            remoteAssistanceProcessStartInfo.FileName = value;
        }
    }

    public override string DealerSupportPhoneNumber
    {
        get => GetSetting(nameof(DealerSupportPhoneNumber), DefaultLauncherSettings.DealerSupportPhoneNumber);
        set => SetSetting(nameof(DealerSupportPhoneNumber), value);
    }

    public override string DealerImageUri
    {
        get => GetSetting(nameof(DealerImageUri), DefaultLauncherSettings.DealerImageUri);
        set => SetSetting(nameof(DealerImageUri), value);
    }

    public override string DealerImageUriText
    {
        get => DealerImageTextCoder.EncodeDealerImageUri(DealerImageUri);
        // Goes through the DealerImageUri setter, so the notifications carry the name
        // DealerImageUri, not DealerImageUriText.
        set => DealerImageUri = DealerImageTextCoder.ExtractDealerImageUriValue(value);
    }

    /// <summary>
    /// Each read returns a new default object; this service keeps none of them.
    /// </summary>
    public override ICustomerLicence Licence => new CustomerLicence();
    public override IDealer Dealer => new Dealer();
    public override ICustomerBranch Branch => new CustomerBranch();
    public override ICustomerWorkplace Workplace => new CustomerWorkplace();
    public override ProcessStartInfo RemoteAssistanceProcess => remoteAssistanceProcessStartInfo;

    public override string LanmemexHomeUrl => GetSetting(nameof(LanmemexHomeUrl), DefaultLauncherSettings.LanmemexHomeUrl);
    public override string LanmemexOnlineUrl => GetSetting(nameof(LanmemexOnlineUrl), DefaultLauncherSettings.LanmemexOnlineUrl);
    public override string LanmemexQReleasenotesUrl => GetSetting(nameof(LanmemexQReleasenotesUrl), DefaultLauncherSettings.LanmemexQReleasenotesUrl);
    public override string NewsUrl => GetSetting(nameof(NewsUrl), DefaultLauncherSettings.NewsUrl);
    public override string PixabayUrl => GetSetting(nameof(PixabayUrl), PixabayDefaultSettings.HostUrl);
    public override string PixabayApiKey => GetSetting(nameof(PixabayApiKey), PixabayDefaultSettings.DefaultEncryptedApiKey);
    public override string PixabayExcludedTags => GetSetting(nameof(PixabayExcludedTags), PixabayDefaultSettings.ExcludedTags);
    public override string PixabayCategory => GetSetting(nameof(PixabayCategory), PixabayDefaultSettings.Category);
    public override string PixabayQuery => GetSetting(nameof(PixabayQuery), "");
    public override string PixabayMinWidth => GetSetting(nameof(PixabayMinWidth), PixabayDefaultSettings.MinWidth);
    public override string PixabayPageSize => GetSetting(nameof(PixabayPageSize), PixabayDefaultSettings.PageSize);
    /// <summary>
    /// These flags stay strings here. The base class counts anything that does not parse as true as
    /// switched off.
    /// </summary>
    public override string UpdatesEnabled => GetSetting(nameof(UpdatesEnabled), DefaultLauncherSettings.UpdatesEnabled);
    public override string LanmemexQSetupEnabled => GetSetting(nameof(LanmemexQSetupEnabled), DefaultLauncherSettings.LanmemexQSetupEnabled);

    /// <summary>
    /// The edited values go into the configuration first, so the file gets them together with every
    /// other setting that the configuration holds.
    /// </summary>
    public override void SaveAsync(IEditableLauncherSettings settings)
    {
        var appSettings = SettingsPropertyIterator.WriteSettings(settings, _writer);
        // Binds the configuration's appSettings section onto the object built by the writer.
        _configuration.GetSection("appSettings").Bind(appSettings.appSettings);
        _writer.SaveSettings(appSettings);
        // Refreshed from the setting as saved, which falls back to the default path when it is
        // blank.
        remoteAssistanceProcessStartInfo.FileName = RemoteAssistanceProcessPath;
        // An empty name tells listeners that every property changed. GetErrors with "" takes the
        // default branch and checks all three editable values.
        OnPropertyChanged(string.Empty);
    }
}
