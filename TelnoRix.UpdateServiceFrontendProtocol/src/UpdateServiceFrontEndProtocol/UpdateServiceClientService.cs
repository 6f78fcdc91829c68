/*
 * Wraps a generated gRPC client for the update service frontend so each RPC either reaches the
 * server or returns a default response. The client is built lazily from the channel provider the
 * first time Client is read and kept in _client. Every public method passes a Do* method to
 * AutoRetry, which runs it once; if that throws, the cached client is dropped and the call runs
 * once more on a fresh client. Each Do* method checks Client and, when no client can be built,
 * returns an empty message, a completed call or an empty stream instead of throwing. For async and
 * streaming calls, only errors thrown while starting the call are retried; errors that show up
 * when the caller awaits the result happen outside AutoRetry.
 */
using TelnoRix.UpdateServiceFrontendProtocol;

using System;
using System.Threading;
using System.Threading.Tasks;

using Google.Protobuf.WellKnownTypes;

using Grpc.Core;

using Microsoft.Extensions.Logging;

using UpdateServiceFrontEnd;

using static TelnoRix.UpdateServiceFrontendProtocol.UpdateServiceFrontendService;

namespace UpdateServiceFrontEndProtocol;

public class UpdateServiceClientService
{
  /// <summary>
  /// Cached client. Null means it has not been built yet, the last build failed, or ResetClient
  /// cleared it after a failed call; the Client getter rebuilds it on the next read.
  /// </summary>
  UpdateServiceFrontendServiceClient? _client;
  private readonly UpdateServiceGrpcChannelProvider _channelProvider;
  private readonly ILogger<UpdateServiceClientService> _logger;

  public UpdateServiceClientService(
    UpdateServiceGrpcChannelProvider channelProvider,
    ILogger<UpdateServiceClientService> logger)
  {
    _channelProvider = channelProvider;
    _logger = logger;
    // Reading Client here tries the first build right away, so a broken channel is logged at
    // construction. A null result is not fatal, because every later read of Client tries again.
    if (Client is null)
    {
      _logger.LogError( "UpdateService client not created" );
    }
  }

  /// <summary>
  /// Client
  /// </summary>
  public UpdateServiceFrontendServiceClient? Client
  {
    get
    {
      // ??= calls CreateNewClient only while _client is null. A failed build stores null, so the
      // next read tries again instead of keeping the failure.
      _client ??= CreateNewClient();
      return _client;
    }
  }

  private UpdateServiceFrontendServiceClient? CreateNewClient()
  {
    try
    {
      // Any exception from the channel provider or from the client constructor is caught below and
      // turned into a null return, so the Client getter never throws.
      var client = new UpdateServiceFrontendServiceClient( _channelProvider.GetChannel() );

      _logger.LogInformation( "UpdateServiceClient Created, channel address: {address}", _channelProvider.GetAddress() );
      return client;
    }
    catch (Exception ex)
    {
      _logger.LogError( "error in creating UpdateService client {error}", ex.Message );
      return null;
    }
  }

  /// <summary>
  /// GetAvailableUpdates
  /// </summary>
  public AvailableUpdatesResponse GetAvailableUpdates(
      AvailabeUpdatesRequest request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoGetAvailableUpdates( request, headers, deadline, cancellationToken );
    } );
  }

  /// <summary>
  /// Runs func at most twice. For example, if the first call throws on a broken channel,
  /// ResetClient logs the error and clears _client, and the second call reads Client again, which
  /// builds a new client from the provider. The second attempt is not guarded, so its exception
  /// reaches the caller.
  /// </summary>
  private TResponse AutoRetry<TResponse>(Func<TResponse> func)
  {
    try
    {
      return func();
    }
    catch (Exception ex)
    {
      ResetClient( ex );
      // The same request, headers, deadline and token captured by the lambda are used again here.
      return func();  // retry if exception is thrown by auto-generated client
    }
  }

  private void ResetClient(Exception exception)
  {
    _logger.LogError( "Reset UpdateServiceClient. Error: {error}", exception.Message );
    // Setting this to null is what makes the next read of Client build a new client instead of
    // reusing the one that just failed.
    _client = null;
  }

  private AvailableUpdatesResponse DoGetAvailableUpdates(
      AvailabeUpdatesRequest request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    AvailableUpdatesResponse response;
    // When no client can be built, the caller gets an empty AvailableUpdatesResponse and no
    // exception. An empty response can therefore also mean the server was never reached.
    if (Client != null)
    {
      response = Client.GetAvailableUpdates( request, headers, deadline, cancellationToken );
    }
    else
    {
      response = new AvailableUpdatesResponse();
    }
    return response;
  }


  public AsyncUnaryCall<AvailableUpdatesResponse> GetAvailableUpdatesAsync(
      AvailabeUpdatesRequest request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoGetAvailableUpdatesAsync( request, headers, deadline, cancellationToken );
    } );
  }

  private AsyncUnaryCall<AvailableUpdatesResponse> DoGetAvailableUpdatesAsync(
      AvailabeUpdatesRequest request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    AsyncUnaryCall<AvailableUpdatesResponse> response;
    if (Client != null)
    {
      // This only starts the RPC. Errors from the server surface when the caller awaits the
      // returned call, after AutoRetry has already returned.
      response = Client.GetAvailableUpdatesAsync( request, headers, deadline, cancellationToken );
    }
    else
    {
      // Without a client, the call looks completed and successful: awaiting it yields an empty
      // response.
      response = GetAsyncUnaryResponse( new AvailableUpdatesResponse() );
    }
    return response;
  }

  /// <summary>
  /// Builds an already completed call whose response task and header task are finished. Its status
  /// reports Unavailable with an empty detail, its trailers are empty and disposing it does
  /// nothing. A caller that only awaits the response sees a default message; only GetStatus shows
  /// that no server answered.
  /// </summary>
  private static AsyncUnaryCall<TResponseType> GetAsyncUnaryResponse<TResponseType>(TResponseType response)
  {
    return new AsyncUnaryCall<TResponseType>(
        Task.FromResult( response ),
        Task.FromResult( new Metadata() ),
        () => new Status( StatusCode.Unavailable, "" ),
        () => new Metadata(),
        () => { /*client call are not disposed here*/}
    );
  }

  public EnvironmentsResponse GetEnvironments(
      Empty request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoGetEnvironments( request, headers, deadline, cancellationToken );
    } );
  }

  private EnvironmentsResponse DoGetEnvironments(
      Empty request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    EnvironmentsResponse response;
    if (Client != null)
    {
      response = Client.GetEnvironments( request, headers, deadline, cancellationToken );
    }
    else
    {
      response = new EnvironmentsResponse();
    }
    return response;
  }

  /// <summary>
  /// Same flow as the headers/deadline overload above, but the CallOptions are passed to the client
  /// unchanged.
  /// </summary>
  public EnvironmentsResponse GetEnvironments(Empty request, CallOptions options)
  {
    return AutoRetry( () =>
    {
      return DoGetEnvironments( request, options );
    } );
  }

  private EnvironmentsResponse DoGetEnvironments(Empty request, CallOptions options)
  {
    EnvironmentsResponse response;
    if (Client != null)
    {
      response = Client.GetEnvironments( request, options );
    }
    else
    {
      response = new EnvironmentsResponse();
    }
    return response;
  }

  public AsyncUnaryCall<EnvironmentsResponse> GetEnvironmentsAsync(
      Empty request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoGetEnvironmentsAsync( request, headers, deadline, cancellationToken );
    } );
  }

  private AsyncUnaryCall<EnvironmentsResponse> DoGetEnvironmentsAsync(
    Empty request,
    Metadata? headers,
    DateTime? deadline,
    CancellationToken cancellationToken)
  {
    AsyncUnaryCall<EnvironmentsResponse> response;
    if (Client != null)
    {
      response = Client.GetEnvironmentsAsync( request, headers, deadline, cancellationToken );
    }
    else
    {
      // Same fallback as the other async methods: a finished call holding an empty
      // EnvironmentsResponse with status Unavailable.
      response = GetAsyncUnaryResponse(
        new EnvironmentsResponse() );
    }
    return response;
  }

  public VersionResponse GetVersion(
      Empty request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoGetVersion( request, headers, deadline, cancellationToken );
    } );
  }

  private VersionResponse DoGetVersion(
      Empty request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    VersionResponse response;
    if (Client != null)
    {
      response = Client.GetVersion( request, headers, deadline, cancellationToken );
    }
    else
    {
      response = new VersionResponse();
    }
    return response;
  }

  /// <summary>
  /// CallOptions form of GetVersion. Without a client it returns an empty VersionResponse, just
  /// like the other overload.
  /// </summary>
  public VersionResponse GetVersion(Empty request, CallOptions options)
  {
    return AutoRetry( () =>
    {
      return DoGetVersion( request, options );
    } );
  }

  private VersionResponse DoGetVersion(Empty request, CallOptions options)
  {
    VersionResponse response;
    if (Client != null)
    {
      response = Client.GetVersion( request, options );
    }
    else
    {
      response = new VersionResponse();
    }
    return response;
  }

  public AsyncUnaryCall<VersionResponse> GetVersionAsync(
      Empty request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoGetVersionAsync( request, headers, deadline, cancellationToken );
    } );
  }

  private AsyncUnaryCall<VersionResponse> DoGetVersionAsync(
      Empty request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    AsyncUnaryCall<VersionResponse> response;
    if (Client != null)
    {
      response = Client.GetVersionAsync( request, headers, deadline, cancellationToken );
    }
    else
    {
      response = GetAsyncUnaryResponse( new VersionResponse() );
    }
    return response;
  }

  public Empty InstallUpdate(
      InstallUpdateRequest request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    // If the first attempt throws, the same InstallUpdateRequest is sent again through a new
    // client.
    return AutoRetry( () =>
    {
      return DoInstallUpdate( request, headers, deadline, cancellationToken );
    } );
  }

  private Empty DoInstallUpdate(
      InstallUpdateRequest request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    Empty response;
    if (Client != null)
    {
      response = Client.InstallUpdate( request, headers, deadline, cancellationToken );
    }
    else
    {
      // Without a client, this Empty looks exactly like a successful InstallUpdate.
      response = new Empty();
    }
    return response;
  }

  public AsyncUnaryCall<Empty> InstallUpdateAsync(
      InstallUpdateRequest request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoInstallUpdateAsync( request, headers, deadline, cancellationToken );
    } );
  }

  private AsyncUnaryCall<Empty> DoInstallUpdateAsync(
      InstallUpdateRequest request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    AsyncUnaryCall<Empty> response;
    if (Client != null)
    {
      response = Client.InstallUpdateAsync( request, headers, deadline, cancellationToken );
    }
    else
    {
      // The fallback call completes at once, so awaiting InstallUpdateAsync without a client does
      // not throw.
      response = GetAsyncUnaryResponse( new Empty() );
    }
    return response;
  }

  public SetCultureResponse SetCulture(
      SetCultureRequest request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoSetCulture( request, headers, deadline, cancellationToken );
    } );
  }

  private SetCultureResponse DoSetCulture(
      SetCultureRequest request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    SetCultureResponse response;
    if (Client != null)
    {
      response = Client.SetCulture( request, headers, deadline, cancellationToken );
    }
    else
    {
      // Without a client, an empty SetCultureResponse is returned in place of the server's answer.
      response = new SetCultureResponse();
    }
    return response;
  }

  public AsyncUnaryCall<SetCultureResponse> SetCultureAsync(
      SetCultureRequest request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoSetCultureAsync( request, headers, deadline, cancellationToken );
    } );
  }

  private AsyncUnaryCall<SetCultureResponse> DoSetCultureAsync(
      SetCultureRequest request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    AsyncUnaryCall<SetCultureResponse> response;
    if (Client != null)
    {
      response = Client.SetCultureAsync( request, headers, deadline, cancellationToken );
    }
    else
    {
      response = GetAsyncUnaryResponse( new SetCultureResponse() );
    }
    return response;
  }

  /// <summary>
  /// Opens a server stream. Retrying covers only a failure while opening the stream; errors during
  /// later reads go to the caller's read loop.
  /// </summary>
  public AsyncServerStreamingCall<Notification> GetNotifications(Empty request, CallOptions options)
  {
    return AutoRetry( () =>
    {
      return DoGetNotifications( request, options );
    } );
  }

  private AsyncServerStreamingCall<Notification> DoGetNotifications(Empty request, CallOptions options)
  {
    AsyncServerStreamingCall<Notification> response;
    if (Client != null)
    {
      response = Client.GetNotifications( request, options );
    }
    else
    {
      // Without a client, a stream with no items is returned, so the caller's read loop ends at
      // once without error.
      response = GetAsyncServerStreamingCall( new Notification() );
    }
    return response;
  }

  /// <summary>
  /// The response argument is not placed in the result. The stream comes from
  /// DummyNotificationStreamReader and always has no items, and the status reports Unavailable.
  /// </summary>
  private static AsyncServerStreamingCall<Notification> GetAsyncServerStreamingCall(Notification response)
  {
    return new AsyncServerStreamingCall<Notification>(
      new DummyNotificationStreamReader(),
      Task.FromResult( new Metadata() ),
      () => new Status( StatusCode.Unavailable, "" ),
      () => new Metadata(),
      () => { /*client call are not disposed here*/}
    );
  }


  public AsyncServerStreamingCall<Notification> GetNotifications(
      Empty request,
      Metadata? headers = null,
      DateTime? deadline = null,
      CancellationToken cancellationToken = default)
  {
    return AutoRetry( () =>
    {
      return DoGetNotifications( request, headers, deadline, cancellationToken );
    } );
  }

  private AsyncServerStreamingCall<Notification> DoGetNotifications(
      Empty request,
      Metadata? headers,
      DateTime? deadline,
      CancellationToken cancellationToken)
  {
    AsyncServerStreamingCall<Notification> response;
    if (Client != null)
    {
      response = Client.GetNotifications( request, headers, deadline, cancellationToken );
    }
    else
    {
      // Same empty-stream fallback as the CallOptions overload above.
      response = GetAsyncServerStreamingCall( new Notification() );
    }
    return response;
  }
}

/// <summary>
/// Empty notification stream: MoveNext completes with false on its first call, so a read loop runs
/// zero times.
/// </summary>
public class DummyNotificationStreamReader : IAsyncStreamReader<Notification>
{
  /// <summary>
  /// Each read creates a new default Notification; no value is kept between reads.
  /// </summary>
  public Notification Current => new();

  public Task<bool> MoveNext(CancellationToken cancellationToken)
  {
    return Task.FromResult( false );
  }
}
