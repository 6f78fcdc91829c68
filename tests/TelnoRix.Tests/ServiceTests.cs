using System.Collections.Concurrent;
using Google.Protobuf.WellKnownTypes;
using Grpc.Net.Client;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.JobScheduler;
using TelnoRix.Core.services;
using TelnoRix.Core.util;
using TelnoRix.UpdateServiceFrontendProtocol;
using Serilog.Core;
using Serilog.Events;
using UpdateServiceFrontEnd;

namespace TelnoRix.Tests;

/// <summary>
/// The update service as Program builds it (its appsettings.json, Startup, Autofac container, FrontendServer),
/// started in this process on a free loopback port, with the cloud stand-in on another; a gRPC client on that
/// port, and the log events of the services in this process (Serilog's static logger is the last one built).
/// </summary>
public sealed class RunningService : IAsyncLifetime, ILogEventSink
{
    private WebApplication cloud = null!;
    public IHost Host { get; private set; } = null!;
    public static ConcurrentQueue<LogEvent> LogEvents { get; } = new();
    public int Port { get; private set; }
    public int PortInPortFile { get; private set; }
    public UpdateServiceFrontendService.UpdateServiceFrontendServiceClient Client { get; private set; } = null!;

    public async Task InitializeAsync()
    {
        // the test's output holds the service's appsettings.json: the stand-in gets an endpoint of its own
        cloud = CloudStandIn.CloudApp.Create(["--Kestrel:Endpoints:Grpc:Url=http://127.0.0.1:0", "--Kestrel:Endpoints:Grpc:Protocols=Http1"]);
        await cloud.StartAsync();
        Host = Program.CreateHostBuilder([])
            .ConfigureAppConfiguration(config => config.AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["Kestrel:Endpoints:Grpc:Url"] = "http://127.0.0.1:0",
                ["KMS:graphQLEndpoint"] = cloud.Urls.First() + "/graphql",
                ["IAM:Endpoint"] = cloud.Urls.First() + "/iam",
            }))
            .ConfigureServices(services => services.AddSingleton<ILogEventSink>(this))
            .Build();
        await Host.StartAsync();
        var address = Host.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.Single();
        Port = new Uri(address).Port;
        // the port file is written once the host has started (other test runs may write it later)
        for (var waited = 0; (PortInPortFile = UpdateServiceGrpcChannelProvider.GetBoundPort()) != Port && waited < 100; waited++)
        {
            await Task.Delay(100);
        }
        Client = new UpdateServiceFrontendService.UpdateServiceFrontendServiceClient(GrpcChannel.ForAddress(address));
    }

    public async Task DisposeAsync()
    {
        await Host.StopAsync();
        Host.Dispose();
        await cloud.DisposeAsync();
    }

    public void Emit(LogEvent logEvent) => LogEvents.Enqueue(logEvent);
}

[Collection(nameof(PosAdministrations))] // one running service at a time: each writes the port file
public class ServiceTests(RunningService service) : IClassFixture<RunningService>
{
    [Fact]
    public void PortFileHoldsTheListeningPort()
    {
        Assert.Equal(service.Port, service.PortInPortFile);
    }

    [Fact]
    public async Task GetVersionAnswersTheProgramsVersion()
    {
        var version = await service.Client.GetVersionAsync(new Empty());

        Assert.Equal(System.Reflection.Assembly.GetEntryAssembly()!.GetName().Version,
            new Version(version.Major, version.Minor, version.Build, version.Revision));
    }

    [Fact]
    public async Task GetNotificationsStreamsWhatTheServiceNotifies()
    {
        var notifications = service.Host.Services.GetRequiredService<IUINotificationService>();
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        using var call = service.Client.GetNotifications(new Empty(), cancellationToken: timeout.Token);

        var next = call.ResponseStream.MoveNext(timeout.Token);
        while (!next.IsCompleted) // the server subscribes once the call reaches it
        {
            notifications.SendNotification("hello");
            await Task.WhenAny(next, Task.Delay(100));
        }

        Assert.True(await next);
        var notification = call.ResponseStream.Current;
        Assert.Equal("hello", notification.Message.Message);
        Assert.InRange(notification.GeneratedAt.ToDateTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow);
    }

    [Fact]
    public async Task SchedulerRunsAJobAgainAfterItFailed()
    {
        var job = new FailingOnceJob();
        service.Host.Services.GetRequiredService<IJobScheduler>().AddJob(job, NodaTime.Duration.FromMilliseconds(50));

        for (var waited = 0; job.Runs < 2 && waited < 100; waited++)
        {
            await Task.Delay(50);
        }

        Assert.True(job.Runs >= 2);
    }

    private sealed class FailingOnceJob : IJob
    {
        public int Runs;

        public void Execute()
        {
            if (Interlocked.Increment(ref Runs) == 1)
            {
                throw new InvalidOperationException("first run fails");
            }
        }
    }
}

/// <summary>The service started over an update-state file that an unfinished write left empty.</summary>
[Collection(nameof(PosAdministrations))]
public class ServiceStartTests
{
    [Fact]
    public async Task AFailingStepAfterTheServerStartedIsLoggedAndTheServiceKeepsAnswering()
    {
        var stateFile = Path.Combine(PosAdministrations.DataDir, "TelnoRix", ".updatestate");
        Directory.CreateDirectory(Path.GetDirectoryName(stateFile)!);
        File.WriteAllText(stateFile, "");
        var service = new RunningService();
        try
        {
            await service.InitializeAsync();

            await service.Client.GetVersionAsync(new Empty());
            Assert.Contains(RunningService.LogEvents, e => e.MessageTemplate.Text == "Start application failure");
        }
        finally
        {
            await service.DisposeAsync();
            File.Delete(stateFile);
        }
    }
}
