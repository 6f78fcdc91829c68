/*
 * Queries the update service over a gRPC client and turns its answers into an
 * UpdateServiceStateInfo for the launcher's selected environment, and can then ask the service to
 * install the next package. GetUpdateServiceStateInfo first checks that the service answers a
 * version call, then matches the selected environment's Id against each service environment's
 * database UUID, then fetches available updates for the matched cloud environment id. Any failure
 * on this path is caught and recorded in the returned object instead of thrown. Several async
 * client calls are waited on through Task.Run(...).Result, so those methods block their caller.
 */
using Grpc.Core;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Exceptions;
using Launcher.Core.Helpers;
using PelteTra.Components.POS.PosSetup.Models;
using TelnoRix.UpdateServiceFrontendProtocol;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Extensions.Logging;
using UpdateServiceFrontEndProtocol;
using System.Threading.Tasks;
using System.Linq;

namespace Launcher.Core.Services;

public class UpdateServiceStateInfoService : IUpdateServiceStateInfoService
{
    private readonly ILauncherEnvironmentService _launcherEnvironmentService;
    private readonly UpdateServiceClientService _updateServiceClient;
    private readonly ILogger<UpdateServiceStateInfoService> _logger;

    public UpdateServiceStateInfoService(
        ILauncherEnvironmentService launcherEnvironmentService,
        UpdateServiceClientService updateServiceClient,
        ILogger<UpdateServiceStateInfoService> logger)
    {
        _launcherEnvironmentService = launcherEnvironmentService;
        _updateServiceClient = updateServiceClient;
        _logger = logger;
    }

    /// <summary>
    /// Returns true when the version call succeeds and false otherwise; it never returns null
    /// despite the nullable type.
    /// </summary>
    public bool? IsUpdateServiceAlive()
    {
        bool? updateServiceIsRunning = false;

        var response = GetUpdateServiceVersion();

        if (response is not null)
        {
            updateServiceIsRunning = true;
        }

        return updateServiceIsRunning;
    }

    public VersionResponse? GetUpdateServiceVersion()
    {
        VersionResponse? getVersionResponse = null;

        // A failing call is logged and reported as null rather than thrown, and
        // IsUpdateServiceAlive reads that null as the service being down.
        if (_updateServiceClient is not null)
        {
            try
            {
                getVersionResponse = _updateServiceClient.GetVersion(new Empty());
                _logger.LogInformation("GetVersion recieved: {version}", getVersionResponse.ToString());
            }
            catch (Exception ex)
            {
                _logger.LogError("GetUpdateServiceVersion: Error calling updateservice: {message}",
                    ex.Message.ToString());
                getVersionResponse = null;
            }
        }

        return getVersionResponse;
    }

    /// <summary>
    /// Copies the response's updates into a list in their received order. Unlike the version and
    /// environment calls, errors here are logged and rethrown.
    /// </summary>
    public List<AvailablePackageUpdate?> GetAvailableUpdates(long environmentId)
    {
        var availablePackages = new List<AvailablePackageUpdate?>();

        try
        {
            var availableUpdatesRequest =
                new AvailabeUpdatesRequest
                {
                    EnvironmentId = environmentId
                };

            var availableUpdatesResponse = _updateServiceClient.GetAvailableUpdates(availableUpdatesRequest);

            if (availableUpdatesResponse is not null)
            {
                if (availableUpdatesResponse.Updates.Count > 0)
                {
                    foreach (var update in availableUpdatesResponse.Updates)
                    {
                        availablePackages.Add(update);
                    }
                }
            }

            _logger.LogInformation("GetAvailableUpdates recieved: {availableCount} available packages",
                availablePackages.Count);
        }
        catch (Exception ex)
        {
            if (_logger is not null)
            {
                _logger.LogError("Error calling updateservice for availableUpdates {error}", ex.Message.ToString());
            }

            // Rethrown so that GetUpdateServiceStateInfo marks the whole state as invalid.
            throw;
        }

        return availablePackages;
    }

    public UpdateServiceStateInfo GetUpdateServiceStateInfo()
    {
        // A null selection matches no service environment, so GetEnvironment later throws and the
        // state comes back invalid.
        var selectedEnvironment = _launcherEnvironmentService.Environment;

        // Starts as disconnected and invalid with -1 ids; the fields are filled only as each step
        // below succeeds.
        var updateServiceStateInfo = new UpdateServiceStateInfo
        {
            AvailableUpdateText = "",
            HasAvailableUpdates = false,
            IsConnected = false,
            HasValidState = false,
            LastServiceResponse = "",
            NextUpdateSoftwarePackageId = -1,
            CloudEnvironmentId = -1
        };

        try
        {
            // Throws UpdateServiceIsDownException when the version call fails, which skips every
            // later step.
            _ = CheckIfUpdateServiceIsAlive();
            // Stays true if a later step throws, because the catch block does not reset it.
            updateServiceStateInfo.IsConnected = true;

            var dbEnv = GetEnvironment(selectedEnvironment);

            // Task.Run moves the call to the thread pool and .Result blocks until it ends; a
            // rethrown error arrives wrapped in an AggregateException, so the message recorded
            // below is that wrapper's.
            var availablePackages
                = Task.Run(() => GetAvailableUpdates(dbEnv.CloudEnvironmentId)).Result;


            updateServiceStateInfo.HasValidState = true;
            updateServiceStateInfo.CloudEnvironmentId = dbEnv.CloudEnvironmentId;
            updateServiceStateInfo.MidetraVersion = dbEnv.MidetraVersion;
            updateServiceStateInfo.LicenseDescription = dbEnv.LicenseDescription;
            updateServiceStateInfo.Workplace.WorkplaceNumber = dbEnv.Workplace.WorkplaceNumber;
            updateServiceStateInfo.Workplace.BranchName = dbEnv.Workplace.BranchName;
            updateServiceStateInfo.Workplace.BranchNumber = dbEnv.Workplace.BranchNumber;

            if (availablePackages.Count > 0)
            {
                updateServiceStateInfo.HasAvailableUpdates = true;
                // The last entry is taken as the next update; with two available updates, the
                // second one's version text and package id are used.
                var availablePackageResponse = availablePackages.Last();
                updateServiceStateInfo.AvailableUpdateText = availablePackageResponse.AvailableVersion.ToString();
                updateServiceStateInfo.NextUpdateSoftwarePackageId = availablePackageResponse.Package.Id;
            }

            _logger.LogInformation("GetUpdateServiceStateInfo : {updateText} ",
                updateServiceStateInfo.AvailableUpdateText);
        }

        catch (Exception ex)
        {
            _logger.LogError("Error in GetUpdateServiceStateInfo : {error} ", ex.Message);
            updateServiceStateInfo.HasValidState = false;
            updateServiceStateInfo.LastServiceResponse = ex.Message.ToString();
            updateServiceStateInfo.HasAvailableUpdates = false;
        }

        return updateServiceStateInfo;
    }

    /// <summary>
    /// Relies on the flag that ReadCloudEnvironment sets only when an environment matched, and
    /// turns its absence into UpdateServiceEnvironmentNotReadException.
    /// </summary>
    private DatabaseEnvironment GetEnvironment(Models.ILauncherEnvironment? selectedEnvironment)
    {
        DatabaseEnvironment databaseEnvironment = ReadCloudEnvironment(selectedEnvironment);

        if (!databaseEnvironment.HasValidCloudEnvironmentId)
        {
            throw new UpdateServiceEnvironmentNotReadException();
        }

        return databaseEnvironment;
    }

    /// <summary>
    /// Blocks on GetEnvironments, which yields null on any error, then fills the result from the
    /// first service environment whose UUID equals the selected Id; with no match or no
    /// environments, the object is returned without any of those fields set.
    /// </summary>
    public DatabaseEnvironment ReadCloudEnvironment(Models.ILauncherEnvironment? selectedEnvironment)
    {
        var newEnv = new DatabaseEnvironment();

        var updateServiceEnvironments = Task.Run(GetEnvironments).Result;

        if (updateServiceEnvironments is not null)
        {
            var environmentDecorator = new UpdateServiceEnvironmentsDecorator(updateServiceEnvironments);
            environmentDecorator.Decorate();

            // new Guid(byte[]) reads the first three groups little-endian, so the service's bytes
            // must use that layout to match, and a UUID that is not exactly 16 bytes makes the
            // constructor throw.
            var env = updateServiceEnvironments.Environments
                .Where(e => new Guid(e.DatabaseUuid.ToByteArray()) == selectedEnvironment?.Id).FirstOrDefault();

            if (env is not null)
            {
                newEnv.DatabaseConfiguration = new DatabaseConfiguration()
                {
                    Naam = env.Name,
                    Id = new Guid(env.DatabaseUuid.ToByteArray())
                };

                newEnv.CloudEnvironmentId = env.EnvironmentId;
                newEnv.HasValidCloudEnvironmentId = true;
                newEnv.MidetraVersion = UpdateServiceEnvironmentMapper.MapVersion(env.MidetraVersion);

                // An absent licence gives an empty description.
                newEnv.LicenseDescription = env.License?.CompanyName ?? "";
                newEnv.Workplace.BranchName = env.Workplace.BranchName;
                newEnv.Workplace.BranchNumber = env.Workplace.PosNumber.Branch;
                newEnv.Workplace.WorkplaceNumber = env.Workplace.PosNumber.Pos;


                _logger.LogInformation("Environment {id} selected {name}", selectedEnvironment.Id, env.Name);
            }
            else
            {
                _logger.LogInformation("ReadCloudEnvironment did not return environment info for env {id}",
                    selectedEnvironment?.Id);
            }
        }
        else
        {
            _logger.LogInformation("ReadCloudEnvironment did not find any environments");
        }

        return newEnv;
    }

    /// <summary>
    /// Any client error is logged and yields null, so callers see a failed call the same way as no
    /// environments.
    /// </summary>
    public async Task<EnvironmentsResponse?> GetEnvironments()
    {
        EnvironmentsResponse? updateServiceEnvironments = null;

        try
        {
            updateServiceEnvironments = await _updateServiceClient.GetEnvironmentsAsync(new Empty());

            var environmentDecorator = new UpdateServiceEnvironmentsDecorator(updateServiceEnvironments);
            environmentDecorator.Decorate();
        }
        catch (Exception ex)
        {
            _logger?.LogError(
                "Error getting update service envirionments {error}",
                ex.Message.ToString());
        }

        return updateServiceEnvironments;
    }

    /// <summary>
    /// Only an explicit false throws; the returned value is not used by its caller.
    /// </summary>
    private bool? CheckIfUpdateServiceIsAlive()
    {
        bool? updateServiceIsAlive = Task.Run(IsUpdateServiceAlive).Result;
        if (updateServiceIsAlive == false)
        {
            throw new UpdateServiceIsDownException();
        }

        return updateServiceIsAlive;
    }

    /// <summary>
    /// Exceptions from StartInstallUpdate reach the caller; otherwise the freshly gathered state is
    /// returned once the install request has been sent, without waiting for the install.
    /// </summary>
    public UpdateServiceStateInfo StartUpdate()
    {
        var updateState = GetUpdateServiceStateInfo();
        StartInstallUpdate(updateState);

        return updateState;
    }

    /// <summary>
    /// CheckForStartUpdate runs on the gathered state before anything is sent. The culture is set
    /// first and its reply waited for, then InstallUpdateAsync is fired without being awaited, so
    /// the returned task is already complete and install errors are not observed here.
    /// </summary>
    private Task StartInstallUpdate(UpdateServiceStateInfo updateState)
    {
        updateState.CheckForStartUpdate();
        SetUpdateServiceCulture();

        _logger.LogInformation("StartInstallUpdate for {branchname}, branch {b}, workplace {wp}",
            updateState.Workplace.BranchName,
            updateState.Workplace.BranchNumber,
            updateState.Workplace.WorkplaceNumber);

       _ =  _updateServiceClient!.InstallUpdateAsync(
               new InstallUpdateRequest { EnvironmentId = updateState.CloudEnvironmentId, SoftwarePackageId = updateState.NextUpdateSoftwarePackageId });

        return Task.CompletedTask;
    }

    private void SetUpdateServiceCulture()
    {
        // ResponseAsync?.Result blocks until the service answers; a null response goes to the
        // success branch and is logged as "<null>".
        SetCultureResponse? setCultureResponse = _updateServiceClient!
            .SetCultureAsync(new SetCultureRequest
                {
                    CultureInfoName = System.Threading.Thread.CurrentThread.CurrentCulture.Name
                })
            .ResponseAsync?.Result;

        // Only a response that explicitly reports failure counts as an error, and it is logged at
        // Information level.
        if (setCultureResponse is not null && !setCultureResponse.Success)
        {
            _logger.LogInformation("Error setting UpdateService culture to " +
                                   $" {System.Threading.Thread.CurrentThread.CurrentCulture.Name}; " +
                                   $"ERROR: {setCultureResponse.ResultDescription}");
        }
        else
        {
            _logger.LogInformation("UpdateService culture set to " + (setCultureResponse?.UpdateServiceCultureInfoName ?? "<null>"));
        }
    }

    /// <summary>
    ///   This functions is used to check the current state of Mplusq and the configuration of the database.
    /// </summary>
    public void ValidateLanmemexQStateForUpdate()
    {
        RunningProcessHelper.CheckLanmemexQRunningState();
        //  throws an exception if database is not master
        CheckMasterSlaveConfiguration();
    }

    private void CheckMasterSlaveConfiguration()
    {
        // Because of the null-forgiving operator, a missing environment throws
        // NullReferenceException here instead of the configuration exception.
        if (_launcherEnvironmentService.Environment!.MasterSlaveConfiguration !=
            Models.MasterOrSlaveConfigurationType.Master)
        {
            throw new UpdatesOnlyOnMasterDbConfigurationSupportedException();
        }
    }
}
