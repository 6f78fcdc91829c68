/*
 * Wraps one LocalEnvironmentService built in the constructor and forwards both
 * ILocalEnvironmentService calls to it unchanged. The inner service gets a real FileSystem created
 * here rather than an injected one, so environment reads and config saves act on the actual disk.
 */
using System.IO.Abstractions;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.model;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.PackageLogic.midetra;
using TelnoRix.Core.Self;
using TelnoRix.Core.services;
using TelnoRix.Core.util;
using Microsoft.Extensions.Logging;

namespace Launcher.Core.Services;

public class LanmemexQEnvironmentService : ILocalEnvironmentService
{
    private readonly LocalEnvironmentService envService;

    public LanmemexQEnvironmentService(
        ILogger<LocalEnvironmentService> logger,
        ISelfInformation selfInformation,
        ICloudEnvironmentRepositoryFactory cloudEnvRepoFac,
        IMidetraDatabaseConnectionFactory dbConnFactory,
        IMidetraInstallations mideTraInstallations,
        IMidetraCurrentVersionResolver currentVersionResolver)
    {
        FileSystem fileSystem = new();
        envService = new LocalEnvironmentService(
            fileSystem,
            cloudEnvRepoFac,
            logger,
            dbConnFactory,
            selfInformation,
            mideTraInstallations,
            currentVersionResolver);
    }

    /// <summary>
    /// Awaits the inner call and returns its array as is; SaveConfig instead hands back the inner
    /// task directly without awaiting it.
    /// </summary>
    public async Task<LocalEnvironment[]> GetEnvironmentsAsync() =>
        await envService.GetEnvironmentsAsync();

    public Task SaveConfig(LocalEnvironment environment) => envService.SaveConfig(environment);
}
