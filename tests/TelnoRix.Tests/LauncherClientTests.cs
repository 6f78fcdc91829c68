/*
 * Drives the launcher's own classes against the running service to check the client side of the
 * protocol. The constructor copies the service's Database.dat to the path the launcher reads, and
 * Dispose removes it again. StateInfo builds the launcher's environment service, loads the last
 * used or first environment through a client on the service's port, and wraps both in an
 * UpdateServiceStateInfoService; Poller puts that behind a poll loop with a one-second timeout.
 * The tests cover a completed poll, polling against a closed port, and an update started from the
 * launcher while the notification stream is read.
 */
using System.Globalization;
using System.IO.Abstractions;
using System.Net;
using System.Net.Sockets;
using Google.Protobuf.WellKnownTypes;
using Grpc.Net.Client;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Models;
using Launcher.Core.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Testing;
using PelteTra.Components.POS.PosSetup;
using PelteTra.Components.POS.PosSetup.Models;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.util;
using TelnoRix.UpdateServiceFrontendProtocol;
using UpdateServiceFrontEnd;
using UpdateServiceFrontEndProtocol;

namespace TelnoRix.Tests;

/// <summary>
/// The launcher's side (Launcher.Core over the protocol library's client) against the service, for the POS
/// administrations of the job tests (one at a time with them): the launcher reads them from database.dat at the path
/// that it builds with backslashes, which on Windows is the service's Database.dat.
/// </summary>
[Collection(nameof(PosAdministrations))]
public sealed class LauncherClientTests : IClassFixture<RunningService>, IClassFixture<PosAdministrations>, IDisposable
{
    /// <summary>
    /// The folder comes from the launcher's own configuration code rather than from
    /// PosAdministrations' path.
    /// </summary>
    private static readonly string PosFolder = DatabaseFileConfiguration.GetPosProductApplicationDataDirectoryName(PosProductIdentifiers.LanmemexQ);
    private static readonly string PosDatabaseDat = PosFolder + "\\" + DatabaseDatFileConfiguration.DatabaseConfigurationsFileName;
    private readonly RunningService service;

    /// <summary>
    /// The PosAdministrations fixture ensures its Database.dat exists before the copy; overwrite is
    /// on so that any copy already there is replaced.
    /// </summary>
    public LauncherClientTests(RunningService service, PosAdministrations administrations)
    {
        this.service = service;
        Directory.CreateDirectory(PosFolder);
        File.Copy(Path.Combine(PosAdministrations.DataDir, "LanmemexQ", "Database.dat"), PosDatabaseDat, true);
    }

    public void Dispose()
    {
        File.Delete(PosDatabaseDat);
        // Directory.Delete without recursion throws if anything else is left in the folder.
        Directory.Delete(PosFolder);
    }

    /// <summary>The channel to the service on this port (the port file may name another test's service).</summary>
    private sealed class Channel(int port) : UpdateServiceGrpcChannelProvider
    {
        public override GrpcChannel GetChannel() => GrpcChannel.ForAddress($"http://127.0.0.1:{port}");
    }

    /// <summary>The key itself stands for the localized text.</summary>
    private sealed class ResourceKeys : IResourceLoaderService
    {
        /// <summary>
        /// Returning the key lets the tests compare state texts such as WaitingForService and
        /// Unknown directly.
        /// </summary>
        public string GetString(string key) => key;
    }

    private ILogger<T> Logger<T>() => service.Host.Services.GetRequiredService<ILogger<T>>();

    private UpdateServiceClientService Client(int port) => new(new Channel(port), Logger<UpdateServiceClientService>());

    /// <summary>
    /// The environment service reads administrations through LanmemexQPosConfigurationService and
    /// uses the host's ILocalEnvironmentService; the settings service gets an empty configuration.
    /// </summary>
    private LauncherEnvironmentService Environments() => new(new LanmemexQPosConfigurationService(),
        service.Host.Services.GetRequiredService<ILocalEnvironmentService>(),
        new LauncherSettingsService(new FileSystem(), new ResourceKeys(), new ConfigurationBuilder().Build()));

    /// <summary>
    /// The one-second poll timeout keeps the tests short; the closed-port test waits 2.5 s to see
    /// two polls with it.
    /// </summary>
    private UpdateServiceStatePollerService Poller(UpdateServiceStateInfoService info) => new(new LauncherAppTimer(),
        new ConfigurationBuilder().AddInMemoryCollection([new("appSettings:UpdateServiceStatePollTimeOutInSeconds", "1")]).Build(),
        new ResourceKeys(), info);

    /// <summary>The state info of the environment that the launcher loads from the service, as at its start.</summary>
    private async Task<UpdateServiceStateInfoService> StateInfo(ILogger<UpdateServiceStateInfoService>? logger = null)
    {
        var environments = Environments();
        var client = Client(service.Port);
        // The environment is loaded before the state info is built, as the launcher does at start.
        await environments.LoadLastUsedOrFirstEnvironment(client);
        return new UpdateServiceStateInfoService(environments, client, logger ?? Logger<UpdateServiceStateInfoService>());
    }

    [Fact]
    public async Task ThePollerEndsWithTheStateOfTheFirstAdministration()
    {
        var poller = Poller(await StateInfo());
        var ended = new TaskCompletionSource<UpdateServiceStateInfo>();
        poller.OnUpdateServiceStatePollingEnd += ended.SetResult;

        poller.Start();
        // If polling never ends, the ten-second wait fails the test.
        var state = await ended.Task.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.False(poller.IsRunning());
        // LastServiceResponse is the message shown when this assertion fails.
        Assert.True(state.IsConnected && state.HasValidState, state.LastServiceResponse);
        Assert.Equal((1001L, "Bakkerij De Korenschoof"), (state.CloudEnvironmentId, state.LicenseDescription));
        Assert.False(state.HasAvailableUpdates); // no licence key file: the environment stays behind the licence check
    }

    [Fact]
    public async Task WithoutTheServiceThePollerKeepsWaitingForIt()
    {
        // Binding port 0 and stopping the listener gives a port that was free a moment ago, so the
        // client meets a refused connection.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // No environment is loaded here, because the client never reaches a service.
        var poller = Poller(new UpdateServiceStateInfoService(Environments(), Client(closedPort), Logger<UpdateServiceStateInfoService>()));
        UpdateServiceStateInfo? waiting = null, ended = null;
        poller.OnUpdateServiceStatePollingStart += state => waiting = state;
        poller.OnUpdateServiceStatePollingEnd += state => ended = state;

        poller.Start();
        await Task.Delay(2500); // two polls

        Assert.True(poller.IsRunning());
        // The start event carries the waiting state, while the end event fires only once Stop is
        // called, reporting Unknown.
        Assert.Equal("WaitingForService", waiting?.AvailableUpdateText);
        Assert.Null(ended);
        poller.Stop();
        Assert.Equal("Unknown", ended?.AvailableUpdateText);
    }

    [Fact]
    public async Task StartUpdateSetsTheCultureAndInstallsWhileTheProgressIsStreamed()
    {
        var log = new FakeLogger<UpdateServiceStateInfoService>();
        var info = await StateInfo(log);
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60));
        using var call = Client(service.Port).GetNotifications(new Empty(), cancellationToken: timeout.Token);
        // Same 'ready' handshake as in JobTests, so the update's notifications are not sent before
        // the stream listens.
        var next = call.ResponseStream.MoveNext(timeout.Token);
        while (!next.IsCompleted) // the server subscribes once the call reaches it
        {
            service.Host.Services.GetRequiredService<IUINotificationService>().SendNotification("ready");
            await Task.WhenAny(next, Task.Delay(100));
        }
        // StartUpdate passes the current culture to the service, so setting nl-NL here fixes the
        // culture that the log check below expects.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("nl-NL");

        // StartUpdate returns a state synchronously; progress and the result come only through the
        // stream read below.
        var state = info.StartUpdate();

        var notifications = new List<Notification>();
        while (notifications.LastOrDefault()?.Result is null && await call.ResponseStream.MoveNext(timeout.Token))
        {
            if (call.ResponseStream.Current.Message is null) notifications.Add(call.ResponseStream.Current);
        }
        Assert.Equal(1001L, state.CloudEnvironmentId);
        // FakeLogger keeps the records, so the culture message that UpdateServiceStateInfoService
        // logged can be checked.
        Assert.Contains("UpdateService culture set to nl-NL", log.Collector.GetSnapshot().Select(r => r.Message));
        Assert.Contains(notifications, n => n.Progress is not null);
        Assert.False(notifications.Last().Result.Success); // the stand-in's download host cannot be reached
    }
}
