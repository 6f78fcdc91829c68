/*
 * Caches one PosConfiguration built for the fixed product identifier "LanmemexQ".
 * GetPosConfiguration loads it on first use, LoadPosConfiguration always rebuilds and replaces the
 * cache, and ResetPosConfiguration clears it so the next get reloads. The static overload builds a
 * configuration for any identifier from the database file's environments and that product's
 * selected administration.
 */
using PelteTra.Components.POS.PosSetup;
using PelteTra.Components.POS.PosSetup.Models;

namespace Launcher.Core.Services;

public class LanmemexQPosConfigurationService : Contracts.IPosConfigurationService
{
    private PosConfiguration? _posConfiguration;

    public PosConfiguration GetPosConfiguration()
    {
        if (_posConfiguration is null)
        {
            _posConfiguration = LoadPosConfiguration();
        }

        return _posConfiguration;
    }

    public PosConfiguration LoadPosConfiguration()
    {
        _posConfiguration = GetPosConfiguration("LanmemexQ");

        return _posConfiguration;
    }

    public void ResetPosConfiguration()
    {
        _posConfiguration = null;
    }

    public static PosConfiguration GetPosConfiguration(string posProductIdentifier)
    {
        var dbConfigs = new DatabaseFileConfiguration(posProductIdentifier).GetDatabaseEnvironments();

        return new PosConfiguration()
        {
            AvailableDatabaseEnvironments = dbConfigs,
            SelectedAdministration = PosAdministrationHandler.GetAdministration(posProductIdentifier)
        };
    }
}
