/*
 * Intercepts unary gRPC server calls, logging any exception the handler throws and rethrowing it
 * to the client as an RpcException with status Internal.
 */
using Grpc.Core;
using Grpc.Core.Interceptors;

namespace TelnoRix.FrontEndService
{
  public class ExceptionInterceptor : Interceptor
  {
    private readonly ILogger<ExceptionInterceptor> logger;

    /// <summary>
    ///Ctor
    /// </summary>
    public ExceptionInterceptor(ILogger<ExceptionInterceptor> logger)
    {
      this.logger = logger;
    }

    public override async Task<TResponse> UnaryServerHandler<TRequest, TResponse>(TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
    {
      try
      {
        return await continuation(request, context);
      }
      catch (Exception ex)
      {
        logger.LogInformation(ex, "Uncaught exception in FrontendServer");
        // Every exception becomes Internal, including an RpcException carrying its own status;
        // ex.ToString() puts the type, message and stack trace into the status detail.
        throw new RpcException(new Status(StatusCode.Internal, ex.ToString()));
      }
    }
  }
}
