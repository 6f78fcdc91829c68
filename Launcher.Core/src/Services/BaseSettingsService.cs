/*
 * What every launcher settings service shares: the validation of the editable settings (remote
 * assistance program, dealer support phone number, dealer image address or dealer shortcut), the
 * editable copy for the settings page, the feature flags and the change notifications. Where the
 * values come from and how they are saved is up to the service that derives from it.
 */
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Abstractions;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;

namespace Launcher.Core.Services;

public abstract class BaseSettingsService : ILauncherSettingsService
{
    protected readonly IFileSystem _fileSystem;
    protected readonly IResourceLoaderService _resourceLoaderService;
    protected ProcessStartInfo remoteAssistanceProcessStartInfo;

    protected BaseSettingsService(IFileSystem fileSystem, IResourceLoaderService resourceLoaderService)
    {
        _fileSystem = fileSystem;
        _resourceLoaderService = resourceLoaderService;
        remoteAssistanceProcessStartInfo = new ProcessStartInfo(GetDefaultRemoteAssistanceProcessFilePath());
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

    public abstract string RemoteAssistanceProcessPath { get; set; }
    public abstract string DealerSupportPhoneNumber { get; set; }
    public abstract string DealerImageUri { get; set; }
    public abstract string DealerImageUriText { get; set; }
    public abstract ICustomerLicence Licence { get; }
    public abstract IDealer Dealer { get; }
    public abstract ICustomerBranch Branch { get; }
    public abstract ICustomerWorkplace Workplace { get; }
    public abstract ProcessStartInfo RemoteAssistanceProcess { get; }
    public abstract string LanmemexHomeUrl { get; }
    public abstract string LanmemexOnlineUrl { get; }
    public abstract string LanmemexQReleasenotesUrl { get; }
    public abstract string NewsUrl { get; }
    public abstract string PixabayUrl { get; }
    public abstract string PixabayApiKey { get; }
    public abstract string PixabayExcludedTags { get; }
    public abstract string PixabayCategory { get; }
    public abstract string PixabayQuery { get; }
    public abstract string PixabayMinWidth { get; }
    public abstract string PixabayPageSize { get; }
    public abstract string UpdatesEnabled { get; }
    public abstract string LanmemexQSetupEnabled { get; }

    public abstract void SaveAsync(IEditableLauncherSettings settings);

    public bool UpdatesFeatureEnabled => bool.TryParse(UpdatesEnabled, out var enabled) && enabled;

    public bool LanmemexQSetupFeatureEnabled => bool.TryParse(LanmemexQSetupEnabled, out var enabled) && enabled;

    /// <summary>
    /// A copy of the current values to edit; each value is validated as it is set.
    /// </summary>
    public IEditableLauncherSettings GetEditableLauncherSettings()
    {
        return new EditableLauncherSettings(this)
        {
            RemoteAssistanceProcessPath = RemoteAssistanceProcessPath,
            DealerSupportPhoneNumber = DealerSupportPhoneNumber,
            DealerImageUri = DealerImageUri,
        };
    }

    public string GetDefaultRemoteAssistanceProcessFilePath()
    {
        return DefaultLauncherSettings.GetDefaultRemoteAssistanceProcessFilePath(_fileSystem);
    }

    /// <summary>
    /// Empty means no remote assistance; otherwise the program must exist.
    /// </summary>
    public List<string> DoRemoteAssistanceProcessPathValidation(string remoteAssistanceProcessPath)
    {
        var messages = new List<string>();
        if (!string.IsNullOrEmpty(remoteAssistanceProcessPath) && !_fileSystem.File.Exists(remoteAssistanceProcessPath))
        {
            messages.Add(_resourceLoaderService.GetString("InvalidRemoteAssistanceProcessPath"));
        }
        return messages;
    }

    /// <summary>
    /// Empty means no phone number; otherwise digits, spaces, '(', ')' and '-', after an optional '+'.
    /// </summary>
    public List<string> DoDealerSupportPhoneNumberValidation(string phoneNumber)
    {
        var messages = new List<string>();
        if (!string.IsNullOrEmpty(phoneNumber) && !Regex.IsMatch(phoneNumber, @"^\+?[0-9 ()-]+$"))
        {
            messages.Add(_resourceLoaderService.GetString("InvalidDealerSupportPhoneNumber"));
        }
        return messages;
    }

    /// <summary>
    /// Empty means no dealer image; otherwise a dealer shortcut or an absolute address.
    /// </summary>
    public List<string> DoDealerUriInputValidation(string uriInput)
    {
        var messages = new List<string>();
        if (!string.IsNullOrEmpty(uriInput) && !DefaultLauncherSettings.IsValidDealerShortcut(uriInput)
            && !Uri.IsWellFormedUriString(uriInput, UriKind.Absolute))
        {
            messages.Add(_resourceLoaderService.GetString("InvalidDealerImageUri"));
        }
        return messages;
    }

    public bool HasValidData => !GetErrors(null).Cast<string>().Any();

    public bool HasErrors => !HasValidData;

    public IEnumerable GetErrors(string? propertyName) => propertyName switch
    {
        nameof(RemoteAssistanceProcessPath) => DoRemoteAssistanceProcessPathValidation(RemoteAssistanceProcessPath),
        nameof(DealerSupportPhoneNumber) => DoDealerSupportPhoneNumberValidation(DealerSupportPhoneNumber),
        nameof(DealerImageUri) => DoDealerUriInputValidation(DealerImageUri),
        _ => DoRemoteAssistanceProcessPathValidation(RemoteAssistanceProcessPath)
            .Concat(DoDealerSupportPhoneNumberValidation(DealerSupportPhoneNumber))
            .Concat(DoDealerUriInputValidation(DealerImageUri)).ToList()
    };

    protected void OnPropertyChanged([CallerMemberName] string? name = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(name));
    }
}
