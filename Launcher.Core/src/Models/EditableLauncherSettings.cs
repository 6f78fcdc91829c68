/*
 * Editable settings for a form. Each assignment is first checked by ILauncherSettingsService, and
 * the resulting messages are stored per key. ErrorsChanged and PropertyChanged are then raised so
 * a view can show them. DealerImageUriText is a text view over DealerImageUri that accepts either
 * a dealer code or a URI. Repair re-checks the stored values and resets invalid ones through the
 * same setters, which keeps errors and notifications current.
 */
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Launcher.Core.Contracts.Services;

namespace Launcher.Core.Models;

public class EditableLauncherSettings : IEditableLauncherSettings, INotifyPropertyChanged, INotifyDataErrorInfo
{
    private readonly ILauncherSettingsService _launcherSettingsService;

    public string RemoteAssistanceProcessPath
    {
        get => remoteAssistanceProcessStartInfoFileName;
        // Validation runs before the value is stored, and an invalid value is still stored; the
        // failure shows only through GetErrors and HasErrors.
        set
        {
            ValidateRemoteAssistanceProcessPath(value);
            remoteAssistanceProcessStartInfoFileName = value;
            OnPropertyChanged(nameof(RemoteAssistanceProcessPath));
        }
    }

    private string remoteAssistanceProcessStartInfoFileName = "";

    public string DealerSupportPhoneNumber
    {
        get => dealerSupportPhoneNumber;
        set
        {
            ValidateDealerSupportPhoneNumber(value);
            dealerSupportPhoneNumber = value;
            OnPropertyChanged(nameof(DealerSupportPhoneNumber));
        }
    }

    private string dealerSupportPhoneNumber = "";

    public string DealerImageUri
    {
        get => dealerImageUri; 
        set
        {
            ValidateDealerUriInput(value);
            dealerImageUri = value;
            OnPropertyChanged(nameof(DealerImageUri));
        }
    }

    private string dealerImageUri = "";

    public string DealerImageUriText
    {
        // Recomputed from DealerImageUri on every read, so typed text comes back in canonical
        // form: setting "weka" reads back "WEKA", and setting a known image URI reads back its
        // code.
        get
        { 
            dealerImageUriText = DealerImageTextCoder.EncodeDealerImageUri(DealerImageUri);
            return dealerImageUriText;
        }
        set
        {
            // This check and the one in the DealerImageUri setter write the same key. The errors
            // left behind are therefore those for the decoded URI, not for the raw text.
            ValidateDealerUriInput(value);
            DealerImageUri = DealerImageTextCoder.ExtractDealerImageUriValue(value);
            dealerImageUriText = value;
        }
    }

    private string dealerImageUriText = "";

    protected void ValidateRemoteAssistanceProcessPath(string remoteAssistanceProcessPath)
    {
        var messages = _launcherSettingsService.DoRemoteAssistanceProcessPathValidation(remoteAssistanceProcessPath);
        SetErrors(nameof(RemoteAssistanceProcessPath), messages);
    }
    
    protected void ValidateDealerSupportPhoneNumber(string phoneNumber)
    {
        var messages = _launcherSettingsService.DoDealerSupportPhoneNumberValidation(phoneNumber);
        SetErrors(nameof(DealerSupportPhoneNumber), messages);
    }

    protected void ValidateDealerUriInput(string uriInput)
    {
        var messages = _launcherSettingsService.DoDealerUriInputValidation(uriInput);
        // Messages are stored under "DealerImageUrlInput", not under a property name, so GetErrors
        // must be asked with that key to return them.
        SetErrors("DealerImageUrlInput", messages);
    }

    /// <summary>
    /// A key is present only while it has at least one message, which is what lets HasErrors simply
    /// count keys.
    /// </summary>
    private readonly Dictionary<string, ICollection<string>> _validationErrors = new Dictionary<string, ICollection<string>>();
    public EditableLauncherSettings(ILauncherSettingsService launcherSettingsService)
    {
        _launcherSettingsService = launcherSettingsService;
    }

    public bool HasErrors => _validationErrors.Count > 0;

    public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

    private void OnErrorsChanged(string propertyName)
    {
        ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        OnPropertyChanged(nameof(HasErrors));
        OnPropertyChanged(nameof(HasValidData));
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string? name = null)
    {
        PropertyChanged?.Invoke(this, new(name));
    }

    public IEnumerable GetErrors(string? propertyName)
    {
        // A null or empty name returns the whole dictionary, whose enumeration yields key/value
        // pairs rather than message strings. An unknown name returns an empty array.
        if (string.IsNullOrEmpty(propertyName))
        {
            return _validationErrors;
        }
        else
        {
            return _validationErrors.GetValueOrDefault(propertyName) ?? Array.Empty<string>();

        }
    }

    private void SetErrors(string key, ICollection<string> errors)
    {
        // An empty result removes the key, which keeps the invariant above. ErrorsChanged is
        // raised in both cases, even when nothing changed.
        if (errors.Any())
        {
            _validationErrors[key] = errors;
        }
        else
        {
            _validationErrors.Remove(key);
        }
        OnErrorsChanged(key);
    }

    public bool HasValidData
    {
        get
        {
            return !HasErrors;
        }
    }

    public void Repair()
    {
        var validation = _launcherSettingsService.DoDealerUriInputValidation(DealerImageUri);
        if (validation.Count > 0)
        {
            DealerImageUriText = "";
        }
        validation = _launcherSettingsService.DoRemoteAssistanceProcessPathValidation(RemoteAssistanceProcessPath);
        if (validation.Count > 0)
        {
            RemoteAssistanceProcessPath = _launcherSettingsService.GetDefaultRemoteAssistanceProcessFilePath();
        }
        validation = _launcherSettingsService.DoDealerSupportPhoneNumberValidation(DealerSupportPhoneNumber);
        if (validation.Count > 0)
        {
            DealerSupportPhoneNumber = "";
        }
    }

}
