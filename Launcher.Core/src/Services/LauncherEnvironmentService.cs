/*
 * Holds the launcher's environment: the POS administration that was used last (or the first one),
 * read from the update service or, without it, from the POS database, with the administrations of
 * the POS configuration to choose from and the dealer details of the settings.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Google.Protobuf.WellKnownTypes;
using Launcher.Core.Contracts;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Exceptions;
using Launcher.Core.Helpers;
using Launcher.Core.Models;
using PelteTra.Components.POS.PosSetup;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;
using UpdateServiceFrontEndProtocol;

namespace Launcher.Core.Services;

/// <summary>
/// Every switch raises OnEnvironmentChanged, even when the environment is the same one.
/// SwitchEnvironment(Guid) and ReloadEnvironment only search the environments of the last load, so
/// one of the Load methods has to run before they can find anything.
/// </summary>
public class LauncherEnvironmentService : ILauncherEnvironmentService
{
    private readonly IPosConfigurationService _posConfigurationService;
    private readonly ILocalEnvironmentService _localEnvironmentService;
    private readonly ILauncherSettingsService _settingsService;
    /// <summary>
    /// Empty until the first load succeeds, and replaced as a whole by each later load.
    /// </summary>
    private LocalEnvironment[] _localEnvironments = Array.Empty<LocalEnvironment>();

    public event OnCultureChangedEventHandler? OnCultureChanged;
    public event OnEnvironmentChangedEventHandler? OnEnvironmentChanged;

    public LauncherEnvironmentService(
        IPosConfigurationService posConfigurationService,
        ILocalEnvironmentService localEnvironmentService,
        ILauncherSettingsService settingsService)
    {
        _posConfigurationService = posConfigurationService;
        _localEnvironmentService = localEnvironmentService;
        _settingsService = settingsService;
    }

    /// <summary>
    /// Until a load runs, this is an empty environment whose Id is Guid.Empty.
    /// </summary>
    public ILauncherEnvironment Environment { get; set; } = new LauncherEnvironment();

    public void SwitchEnvironment(ILauncherEnvironment environment)
    {
        // There is no comparison with the current environment here; the event is raised on every
        // call.
        Environment = environment;
        OnEnvironmentChanged?.Invoke();
    }

    /// <summary>
    /// Switches to the environment of the administration with this id; false when that is the
    /// current one or none of the environments read.
    /// </summary>
    public bool SwitchEnvironment(Guid id)
    {
        var localEnvironment = _localEnvironments.FirstOrDefault(e => e.Administration.Id == id);
        if (localEnvironment is null || id == Environment.Id)
        {
            return false;
        }
        SwitchEnvironment(CreateEnvironment(localEnvironment));
        return true;
    }

    /// <summary>
    /// Depends only on the POS configuration handler, not on the loaded environments.
    /// </summary>
    public bool HasValidPOSConfiguration() => PosConfigurationHandler.HasValidLanmemexQConfiguration();

    public bool RequiresPOSInstallation() => !HasValidPOSConfiguration();

    public async Task LoadLastUsedOrFirstEnvironment()
    {
        LoadLastUsedOrFirstEnvironment(await _localEnvironmentService.GetEnvironmentsAsync());
    }

    public async Task<LocalEnvironment> LoadLastUsedOrFirstEnvironment(UpdateServiceClientService updateServiceClient)
    {
        // The response goes through the decorator before its environments are mapped into local
        // environments.
        var response = await updateServiceClient.GetEnvironmentsAsync(new Empty());
        new UpdateServiceEnvironmentsDecorator(response).Decorate();
        return LoadLastUsedOrFirstEnvironment(response.Environments.Select(UpdateServiceEnvironmentMapper.Map).ToArray());
    }

    private LocalEnvironment LoadLastUsedOrFirstEnvironment(LocalEnvironment[] localEnvironments)
    {
        // The database configuration id of the administration selected in the POS configuration.
        // It is null when that administration has no database environment, and then no environment
        // matches by id.
        var lastUsedId = _posConfigurationService.GetPosConfiguration().SelectedAdministration.DatabaseEnvironment?.DatabaseConfiguration.Id;
        // Example: with environments A and B, a last-used id of B picks B, and an unknown id picks
        // A. An empty array throws before _localEnvironments or Environment change.
        var localEnvironment = localEnvironments.FirstOrDefault(e => e.Administration.Id == lastUsedId)
            ?? localEnvironments.FirstOrDefault()
            ?? throw new NoAdministrationsFoundException();
        _localEnvironments = localEnvironments;
        SwitchEnvironment(CreateEnvironment(localEnvironment));
        return localEnvironment;
    }

    /// <summary>
    /// Reads the POS configuration and the settings again for the current environment.
    /// </summary>
    public void ReloadEnvironment()
    {
        // The POS configuration is reset first, so CreateEnvironment reads it again rather than
        // reusing the earlier one.
        _posConfigurationService.ResetPosConfiguration();
        var localEnvironment = _localEnvironments.FirstOrDefault(e => e.Administration.Id == Environment.Id);
        // When the current id is not among the loaded environments, for example before any load,
        // nothing changes and no event is raised.
        if (localEnvironment is not null)
        {
            SwitchEnvironment(CreateEnvironment(localEnvironment));
        }
    }

    public void SetCurrentCulture(CultureInfo culture)
    {
        // Sets both the culture and the UI culture, for the current thread and as the default for
        // threads created later, before listeners are told.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
        OnCultureChanged?.Invoke();
    }

    /// <summary>
    /// Administrations are numbered from 1 in the order of the configuration's database
    /// environments and are named after each configuration. The dealer phone is assigned before
    /// Populate and still takes effect, because Populate clears only the customer's dealer phone,
    /// not the value kept by the setter.
    /// </summary>
    private LauncherEnvironment CreateEnvironment(LocalEnvironment localEnvironment)
    {
        var posConfiguration = _posConfigurationService.GetPosConfiguration();
        var environment = new LauncherEnvironment
        {
            DealerImageUri = _settingsService.DealerImageUri,
            DealerPhone = _settingsService.DealerSupportPhoneNumber,
            PosAdministrations = new ObservableCollection<IAdministration>(
                posConfiguration.AvailableDatabaseEnvironments.DatabaseEnvironments.Select((e, index) =>
                    new Administration("Administration", index + 1)
                    {
                        ConfigId = e.DatabaseConfiguration.Id,
                        Name = e.DatabaseConfiguration.Naam,
                    }))
        };
        environment.Populate(posConfiguration, localEnvironment);
        // Selects the administration whose ConfigId equals the environment's administration id.
        // Without a match, the placeholder from LauncherEnvironment stays selected.
        environment.SelectedPosAdministration = environment.PosAdministrations
            .FirstOrDefault(a => a.ConfigId == localEnvironment.Administration.Id) ?? environment.SelectedPosAdministration;
        return environment;
    }
}
