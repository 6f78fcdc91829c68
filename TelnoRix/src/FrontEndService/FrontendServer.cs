/*
 * Implements the frontend gRPC service by passing each request to injected domain services and use
 * cases, then mapping their results back to protocol messages through GrpcMapper. Version queries
 * prefer the resolved package version and fall back to the executing assembly's version.
 * Notifications are streamed per client: each GetNotifications call owns a small bounded channel,
 * registers its writer with the notification service, drains the channel into the response stream,
 * and unregisters the writer when the call ends. Available updates are re-checked only for active
 * environments before being returned.
 */
using System.Threading.Channels;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;

using TelnoRix.Core.dto.UINotifications;
using TelnoRix.Core.exceptions;
using TelnoRix.Core.interfaces;
using TelnoRix.Core.PackageLogic.interfaces;
using TelnoRix.Core.Self;
using TelnoRix.Grpc;
using TelnoRix.PackageInfoService;
using TelnoRix.UpdateServiceFrontendProtocol;

namespace TelnoRix.FrontEndService
{
  public class FrontendServer : UpdateServiceFrontendService.UpdateServiceFrontendServiceBase
  {
    private readonly ILocalEnvironmentService environments;
    private readonly IUINotificationService notificationService;
    private readonly ISelfInformation selfInformation;
    private readonly ICheckForEnvironmentUpdatesUseCase checkEnvUpdates;
    private readonly IInstallPackageUseCase installPackageUseCase;
    private readonly ISetCultureUseCase setCultureUseCase;
    /// <summary>
    /// May be null; GetVersion checks it before using it.
    /// </summary>
    private readonly ITelnoRixPackageInformation packageVersionInfo;
    private readonly ILogger<FrontendServer> logger;

    /// <summary>
    /// Ctor
    /// </summary>
    public FrontendServer(
      ILocalEnvironmentService environments,
      IUINotificationService notificationService,
      ISelfInformation selfInformation,
      ICheckForEnvironmentUpdatesUseCase checkEnvUpdates,
      IInstallPackageUseCase installPackageUseCase,
      ISetCultureUseCase setCultureUseCase,
      ITelnoRixPackageInformation packageVersionInfo,
      ILogger<FrontendServer> logger
    )
      : base()
    {
      this.environments = environments;
      this.notificationService = notificationService;
      this.selfInformation = selfInformation;
      this.checkEnvUpdates = checkEnvUpdates;
      this.installPackageUseCase = installPackageUseCase;
      this.setCultureUseCase = setCultureUseCase;
      this.packageVersionInfo = packageVersionInfo;
      this.logger = logger;
    }

    public override Task<VersionResponse> GetVersion(Empty request, ServerCallContext context)
    {
      // Read up front for the fallback branch, which is the only place it is used.
      var assemblyVersion = selfInformation.Version;
      logger.LogInformation("Recieved GetVersion message");
      // The package version wins only when it resolved to a non-empty value; with
      // TelnoRixPackageInfoService the revision is always 0, so a package 1.4.7 answers Major 1,
      // Minor 4, Build 7, Revision 0.
      if (packageVersionInfo != null && !packageVersionInfo.Version.IsEmpty)
      {
        logger.LogInformation($"Returned packageversion {packageVersionInfo.Version}");
        return Task.FromResult(new VersionResponse
        {
          Major = packageVersionInfo.Version.Major,
          Minor = packageVersionInfo.Version.Minor,
          Build = packageVersionInfo.Version.Build,
          Revision = packageVersionInfo.Version.Revision
        });
      }
      else
      {
        // The ?. keeps this log line working when no package information service was supplied;
        // otherwise VersionResolveResult says why the lookup failed.
        logger.LogInformation($"Package version could not be resolved: {packageVersionInfo?.VersionResolveResult}");

        logger.LogInformation($"Returned assemblyversion {assemblyVersion}");
        return Task.FromResult(new VersionResponse
        {
          Major = assemblyVersion.Major,
          Minor = assemblyVersion.Minor,
          Build = assemblyVersion.Build,
          Revision = assemblyVersion.Revision
        });
      }
    }

    public override async Task<EnvironmentsResponse> GetEnvironments(Empty request, ServerCallContext context)
    {
      var domainEnvironments = await environments.GetEnvironmentsAsync();
      var response = new EnvironmentsResponse();

      // Environments are mapped and added in the order the service returned them.
      foreach (var domainEnvironment in domainEnvironments)
      {
        var grpcEnvironment = GrpcMapper.MapEnvironment(domainEnvironment);
        response.Environments.Add(grpcEnvironment);
      }

      return response;
    }

    public override async Task GetNotifications(Empty request, IServerStreamWriter<Notification> responseStream, ServerCallContext context)
    {
      // The same writer instance is passed to Subscribe and to Unsubscribe, so it serves as this
      // stream's subscription handle.
      var subscription = CreateSubscriptionChannel();
      notificationService.Subscribe(subscription.Writer);
      try
      {
        // When the client cancels or leaves, WaitToReadAsync throws OperationCanceledException,
        // which ends the loop through the catch below; it returns false only if the channel is
        // completed.
        while (await subscription.Reader.WaitToReadAsync(context.CancellationToken))
        {
          // Drains everything buffered before waiting again; each write is awaited before the next
          // because a server stream writer allows only one pending write.
          while (subscription.Reader.TryRead(out var notification))
          {
            var grpcNotification = GrpcMapper.MapToNotification(notification);
            await responseStream.WriteAsync(grpcNotification);
          }
        }
      }
      catch (OperationCanceledException)
      {
        //ignore the client has canceled or left
        return;
      }
      finally
      {
        // Runs on cancellation, on normal completion and on a failed write, so a departed client's
        // writer does not stay subscribed.
        notificationService.Unsubscribe(subscription.Writer);
      }
    }

    private static Channel<UINotification> CreateSubscriptionChannel()
    {
      // Capacity 10 with DropOldest: when an 11th notification arrives before the client has read
      // any, the oldest is discarded, so publishing never waits on a slow client. SingleWriter and
      // SingleReader promise the channel at most one concurrent writer and one concurrent reader.
      var options = new BoundedChannelOptions(10)
      {
        FullMode = BoundedChannelFullMode.DropOldest,
        SingleWriter = true,
        SingleReader = true
      };

      return System.Threading.Channels.Channel.CreateBounded<UINotification>(options);
    }

    public override async Task<AvailableUpdatesResponse> GetAvailableUpdates(AvailabeUpdatesRequest request, ServerCallContext context)
    {
      var domainEnvironments = await environments.GetEnvironmentsAsync();
      // No match gives NotFoundException, while two environments with the same id make
      // SingleOrDefault throw InvalidOperationException; an environment without a CloudEnvironment
      // compares a null id.
      var env = domainEnvironments.SingleOrDefault(e => e.CloudEnvironment?.Id == request.EnvironmentId) ??
        throw new NotFoundException($"Environment for id {request.EnvironmentId} not found");

      if (env.Active)
      {
        // If the environment is already active, we check whether there are any updates available
        await checkEnvUpdates.Check(env);
      }

      // if the environment is not active, the available updates will be already loaded and we directly return the updates in the result.

      return GrpcMapper.MapAvailableUpdates(env.AvailableUpdates);
    }

    public override async Task<Empty> InstallUpdate(InstallUpdateRequest request, ServerCallContext context)
    {
      // Both ids are passed on unchanged; any checking and failure belong to the use case, and the
      // empty reply only signals completion.
      await installPackageUseCase.InstallPackage(request.EnvironmentId, request.SoftwarePackageId);
      return new Empty();
    }


    public override async Task<SetCultureResponse> SetCulture(SetCultureRequest request, ServerCallContext context)
    {
      // The culture name is passed through as given; the use case's result is translated to the
      // protocol reply.
      var result = await setCultureUseCase.SetCulture(request.CultureInfoName);
      return GrpcMapper.MapSetCultureResult(result);
    }

  }
}
