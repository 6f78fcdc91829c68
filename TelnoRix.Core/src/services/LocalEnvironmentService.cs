/*
 * Builds the list of local administration environments and caches it for the lifetime of the
 * service. The configs come from the JSON file Database.dat in the LanmemexQ data folder when it
 * exists, and otherwise from a database.ini file read by DatabaseIniFile. Each config becomes a
 * LocalEnvironment, and these are built concurrently. Problems in the individual steps are
 * recorded as issues on that environment or logged, rather than failing the whole list. SaveConfig
 * writes an environment's launcher settings to the per-environment file that ReadLauncherConfig
 * reads back on a later load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net.Http;
using System.Security.Authentication;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.Self;
using TelnoRix.Core.util;

namespace TelnoRix.Core.services
{
    public class LocalEnvironmentService : ILocalEnvironmentService
    {
        private readonly IFileSystem filesystem;
        private readonly ICloudEnvironmentRepositoryFactory cloudEnvironmentsFactory;
        private readonly ILogger logger;
        private readonly IMidetraDatabaseConnectionFactory midetraConnectionFactory;
        private readonly ISelfInformation selfInformation;
        private readonly IMidetraInstallations midetraInstallations;
        private readonly IMidetraCurrentVersionResolver midetraVersionResolver;
        /// <summary>
        /// Cached result. It is null until the first GetEnvironmentsAsync call fills it, and later
        /// calls reuse it.
        /// </summary>
        private LocalEnvironment[] environments;
        private readonly string commonAppDataPath;

        public LocalEnvironmentService(IFileSystem filesystem, ICloudEnvironmentRepositoryFactory cloudEnvironments, ILogger<LocalEnvironmentService> logger, IMidetraDatabaseConnectionFactory midetraConnectionFactory, ISelfInformation selfInformation, IMidetraInstallations midetraInstallations,
            IMidetraCurrentVersionResolver midetraVersionResolver)
        {
            this.filesystem = filesystem;
            cloudEnvironmentsFactory = cloudEnvironments;
            this.logger = logger;
            this.midetraConnectionFactory = midetraConnectionFactory;
            // Machine-wide application data folder. The LanmemexQ files are read below it, while
            // launcher settings files use the self-information data path instead.
            commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            this.selfInformation = selfInformation;
            this.midetraInstallations = midetraInstallations;
            this.midetraVersionResolver = midetraVersionResolver;
        }

        public Task<LocalEnvironment[]> GetEnvironmentsAsync()
        {
            // Concurrent first callers queue on this lock while one of them blocks on the read, so
            // the configs are loaded once; later calls find the cached array and return it at
            // once.
            lock (filesystem) // only synchronous access
            {
                if (environments == null)
                    ReadEnvironmentsAsync().Wait();
            }

            return Task.FromResult(environments);
        }

        public async Task SaveConfig(LocalEnvironment environment)
        {
            // Each environment has its own env-{id}.dat file, and only the LauncherMaintained part
            // of the environment is written to it.
            string fileName = GetEnvironmentConfigFilename(environment.Administration.Id);
            using var target = filesystem.File.Create(fileName);
            await JsonSerializer.SerializeAsync(target, environment.LauncherMaintained);
        }

        private async Task ReadEnvironmentsAsync()
        {
            var path = filesystem.Path.Combine(commonAppDataPath, "LanmemexQ");
            string filePath = filesystem.Path.Combine(path, "Database.dat");
            List<AdministrationConfig> configs;
            // When both files exist, the JSON file wins; the ini file is only consulted when
            // Database.dat is absent.
            if (filesystem.File.Exists(filePath)) // new format, we can read directly from the JSON
            {
                using var strm = filesystem.File.Open(filePath, FileMode.Open);
                var serializedconfigs = JsonSerializer.Deserialize<List<AdministrationConfig>>(strm);
                strm.Close();
                if (serializedconfigs!=null)
                {
                    configs = serializedconfigs.ToList();
                }
                else
                {
                    // A JSON null yields an empty environment list, and no further work is done.
                    environments = Array.Empty<LocalEnvironment>();
                    return;
                }
            }
            else // disk database.ini
            {
                configs = new DatabaseIniFile(filesystem, path, "database").ReadAdministrationConfigs();
                if (configs.Count == 0)
                {
                    // An ini file with no administrations likewise yields an empty array.
                    environments = Array.Empty<LocalEnvironment>();
                    return;
                }
            }

            await FillEnvironmentsFromConfigs(configs);
        }

        private async Task FillEnvironmentsFromConfigs(List<AdministrationConfig> configs)
        {
            // Select is lazy; Task.WhenAll enumerates it, which starts every MakeEnvironment call,
            // and the results come back in config order.
            var tasks = configs.Select(cfg => MakeEnvironment(cfg));
            environments = await Task.WhenAll(tasks);
        }

        private async Task<LocalEnvironment> MakeEnvironment(AdministrationConfig cfg)
        {
            var env = new LocalEnvironment(cfg);
            try
            {
                // The order of these steps matters. The local database supplies the license number
                // and edition. The launcher settings supply DeploymentEnv, which picks the
                // credentials file. Credentials are required for the cloud lookup. The license
                // number names the key file that yields the POS number, and that POS number
                // selects the workplace details. The binary path comes last because it needs the
                // edition and the resolved version.
                await LoadLocalDbDetailsAsync(env);
                ReadLauncherConfig(env);
                ReadAdminSpecificDat(env);
                await RetrieveCloudDetails(cfg, env);
                await DeterminePosNumber(env);
                await LoadWorkplaceDetails(env);

                env.MidetraVersion = await midetraVersionResolver.ResolveAsync(env);
                env.MidetraPath = midetraInstallations.GetBinPath(env.Edition, env.MidetraVersion);
            }
            catch (Exception ex)
            {
                // Any exception that a step does not handle itself skips the remaining steps and
                // becomes UnexpectedError. The partly filled environment is still returned, so one
                // bad config does not drop the others.
                logger.LogWarning(ex, "Unexpected exception");
                env.Issues.Add(LocalEnvironmentIssue.UnexpectedError);
            }
            return env;
        }

        private async Task LoadLocalDbDetailsAsync(LocalEnvironment env)
        {

            try
            {
                // Opens a connection that is disposed when this block ends; LoadWorkplaceDetails
                // later opens its own connection.
                using var db = await midetraConnectionFactory.CreateConnectionAsync(env.Administration.LocalDB!);
                await LoadLicenseNumber(db, env);
                // Edition becomes GKS when the database reports it and Standard otherwise; on a
                // database error this line is not reached, so Edition is left unchanged.
                env.Edition = await db.IsGKS() ? MidetraEdition.GKS : MidetraEdition.Standard;
            }
            catch (InvalidMidetraDatabaseException)
            {
                // Database problems become issues rather than exceptions, so the remaining steps
                // still run.
                env.Issues.Add(LocalEnvironmentIssue.InvalidMidetraDatabase);
            }
            catch (MidetraDatabaseConnectException ex)
            {
                logger.LogInformation(ex, "Kon niet verbinden met midetra database");
                env.Issues.Add(LocalEnvironmentIssue.MidetraDatabaseConnectError);
            }
        }
                
        /// <summary>
        /// Runs after DeterminePosNumber has set the POS number, and records the same issues as
        /// LoadLocalDbDetailsAsync when the database cannot be used.
        /// </summary>
        private async Task LoadWorkplaceDetails(LocalEnvironment env)
        {
            try
            {
                using var db = await midetraConnectionFactory.CreateConnectionAsync(env.Administration.LocalDB!);
                await LoadWorkplaceDetails(db, env);
            }
            catch (InvalidMidetraDatabaseException)
            {
                env.Issues.Add(LocalEnvironmentIssue.InvalidMidetraDatabase);
            }
            catch (MidetraDatabaseConnectException ex)
            {
                logger.LogInformation(ex, "Kon niet verbinden met midetra database");
                env.Issues.Add(LocalEnvironmentIssue.MidetraDatabaseConnectError);
            }
        }

        private void ReadLauncherConfig(LocalEnvironment env)
        {
            var fileName = GetEnvironmentConfigFilename(env.Administration.Id);
            try
            {

                // A missing settings file is normal and leaves the defaults in place. An
                // unreadable or malformed file is only logged and adds no issue.
                using var target = filesystem.File.Open(fileName, FileMode.Open);
                var content = JsonSerializer.Deserialize<LauncherEnvironmentConfig>(target);
                // A file that holds JSON null keeps the existing LauncherMaintained.
                if (content != null)
                {
                    env.LauncherMaintained = content;
                }
            }
            catch (FileNotFoundException)
            {
                // no problem
                return;
            }
            catch (Exception ex) when (ex is IOException || ex is JsonException)
            {
                logger.LogWarning(ex, $"Error while reading {fileName}");
                return;
            }
        }

        private string GetEnvironmentConfigFilename(Guid id)
        {
            // For example, an id X gives <data folder>\env-X.dat.
            return filesystem
                .Path
                .Combine(selfInformation.CommonAppDataPath, $"env-{id}.dat");
        }

        private void ReadAdminSpecificDat(LocalEnvironment env)
        {
            // The file name depends on DeploymentEnv from the launcher settings, which is why
            // ReadLauncherConfig must run first.
            string datFileName = GetCloudCredentialsFileName(env);

            try
            {
                using var fileStream = filesystem.File.Open(commonAppDataPath + @"\LanmemexQ\" + datFileName, FileMode.Open);
                var credentials = JsonSerializer.Deserialize<CloudCredentials>(fileStream);
                if (credentials != null)
                {
                    env.Credentials = credentials;
                    logger.LogInformation($"Connection {env.Administration.Name} credentials loaded from {datFileName}");
                }
                else
                {
                    // A null result is only logged: Credentials keeps its previous value and no
                    // issue is added.
                    logger.LogWarning($"Connection {env.Administration.Name} credentials file {datFileName} is empty or corrupt");
                }
            }
            catch (FileNotFoundException)
            {
                // Unlike a missing launcher settings file, a missing credentials file is recorded
                // as an issue.
                env.Issues.Add(LocalEnvironmentIssue.NoCredentialFile);
                logger.LogInformation($"Connection {env.Administration.Name} credentials file {datFileName} does not exist");
            }
            catch (Exception ex) when (ex is IOException || ex is JsonException)
            {
                env.Issues.Add(LocalEnvironmentIssue.ErrorReadingCredentialFile);
                logger.LogWarning(ex, $"Connection {env.Administration.Name} error while reading the associated credentials from " + $" {datFileName} ");
            }
        }

        private string GetCloudCredentialsFileName(LocalEnvironment env)
        {
            // The default name is Database.{id}.dat, but a deployment-specific
            // Database.{id}-{DeploymentEnv}.dat takes precedence when it exists. For example, with
            // DeploymentEnv X and that file present in LanmemexQ, the X-suffixed name is used;
            // otherwise the plain one is used.
            string ret = $"Database.{env.Administration.Id}.dat";
            if (HasExplicitCloudCredentials(env))
            {
                ret = GetExplicitFileName(env);
            }
            return ret;
        }

        /// <summary>
        /// Returns true only when the deployment-specific credentials file exists in the LanmemexQ
        /// folder below the machine-wide data folder.
        /// </summary>
        public bool HasExplicitCloudCredentials(LocalEnvironment env)
        {
            bool ret = false;
            string explicitFilePath = GetExplicitFilePath(env);
            if (filesystem.File.Exists(explicitFilePath))
            {
                ret = true;
            }
            return ret;
        }

        private string GetExplicitFilePath(LocalEnvironment env)
        {
            string fileName = GetExplicitFileName(env);
            return commonAppDataPath + @"\LanmemexQ\" + fileName;
        }

        private string GetExplicitFileName(LocalEnvironment env)
        {
            return $"Database.{env.Administration.Id}-{env.LauncherMaintained.DeploymentEnv}.dat";
        }

        private Task DeterminePosNumber(LocalEnvironment env)
        {
            // Without a license number there is no key file to look for, so the POS number is left
            // as it was. Otherwise the key file is {license number}.key in the LanmemexQ folder.
            if (!string.IsNullOrEmpty(env.LocalLicenseDetails.LicenseNumber))
            {
                string CurrentLicensePath = commonAppDataPath
                                       + "\\LanmemexQ\\"
                                       + env.LocalLicenseDetails.LicenseNumber
                                       + ".key";
                try
                {
                    // Only a missing key file is handled here; other errors reach the catch in
                    // MakeEnvironment and become UnexpectedError.
                    var stream = filesystem.FileStream.Create(CurrentLicensePath, FileMode.Open, FileAccess.Read);
                    env.LocalWorkplaceDetails.PosNumber = LicenseKey.ReadPosNumberFromKey(stream);
                }
                catch (FileNotFoundException e)
                {
                    env.Issues.Add(LocalEnvironmentIssue.NoLicenseKey);
                    logger.LogWarning(e, $"Key file {CurrentLicensePath} not found.");
                }
            }
            // The work is synchronous; returning a Task only lets it fit into the awaited step
            // sequence.
            return Task.CompletedTask;
        }

        private static async Task LoadLicenseNumber(IMidetraDatabaseConnection db, LocalEnvironment env)
        {
            var LicenseDetails = await db.GetLicenseDetailsAsync();
            // A null result and an empty license number both count as NoLicenseNumber; in the null
            // case LocalLicenseDetails is not replaced.
            if (LicenseDetails != null)
            {
                env.LocalLicenseDetails = LicenseDetails;
                if (string.IsNullOrEmpty(env.LocalLicenseDetails.LicenseNumber))
                {
                    env.Issues.Add(LocalEnvironmentIssue.NoLicenseNumber);
                }
            }
            else
            {
                env.Issues.Add(LocalEnvironmentIssue.NoLicenseNumber);
            }
        }

        private static async Task LoadWorkplaceDetails(IMidetraDatabaseConnection db, LocalEnvironment env)
        {
            // Queries by the POS number read from the license key; a null answer leaves the
            // existing workplace details untouched.
            var WorkplaceDetails = await db.GetWorkplaceDetailsAsync(env.LocalWorkplaceDetails.PosNumber);
            if (WorkplaceDetails != null)
            {
                env.LocalWorkplaceDetails = WorkplaceDetails;
            }
        }

        private async Task RetrieveCloudDetails(AdministrationConfig cfg, LocalEnvironment env)
        {
            // Without credentials the cloud lookup is skipped and no issue is added here; a
            // missing or unreadable credentials file was already recorded by ReadAdminSpecificDat.
            if (env.Credentials.IsEmpty)
            {
                return;
            }

            ICloudEnvironmentRepository cloudEnvRepo = cloudEnvironmentsFactory.Create(env.Credentials);
            try
            {

                // Not-found, HTTP and authentication failures each map to their own issue and are
                // logged as errors. Other exceptions fall through to MakeEnvironment.
                env.CloudEnvironment = await cloudEnvRepo.GetEnvironmentAsync();
            }
            catch (NotFoundException ex)
            {
                env.Issues.Add(LocalEnvironmentIssue.NoCloudEnvironmentFound);
                logger.LogError(ex, $"Connection {cfg.Name} cloud environment not found" +
                                    $" for {GetPosIdAndFilenameText(env)}");
            }
            catch (HttpRequestException ex)
            {
                env.Issues.Add(LocalEnvironmentIssue.ErrorAccessingCloud);
                logger.LogError(ex, $"Connection {cfg.Name} cloud environment request failed" +
                                    $" for {GetPosIdAndFilenameText(env)}");
            }
            catch (AuthenticationException ex)
            {
                env.Issues.Add(LocalEnvironmentIssue.CloudAuthenticationFailure);
                logger.LogError(ex, $"Connection {cfg.Name} cloud authentication failure" +
                                    $" for {GetPosIdAndFilenameText(env)}");
            }
        }

        private static string GetPosIdAndFilenameText(LocalEnvironment env)
        {
            // Builds the shared suffix for cloud error logs from the POS user id and the default
            // credentials file name.
            return $"PosUserId {env.Credentials.PosUserId} in Database.{env.Administration.Id}.dat";
        }
    }
}
