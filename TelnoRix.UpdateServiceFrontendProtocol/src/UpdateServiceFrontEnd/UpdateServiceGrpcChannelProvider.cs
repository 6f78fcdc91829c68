/*
 * Builds a gRPC channel to the update service on the loopback address, reading the port from the
 * shared configuration file each time an address is requested.
 */
using Grpc.Core;
using Grpc.Net.Client;
using TelnoRix.UpdateServiceFrontendProtocol;

namespace UpdateServiceFrontEnd
{
    public class UpdateServiceGrpcChannelProvider
    {
        public UpdateServiceGrpcChannelProvider()
        {

        }

        /// <summary>
        /// Virtual, so a derived class can supply a different channel.
        /// </summary>
        public virtual GrpcChannel GetChannel()
        {
            return GrpcChannel.ForAddress(GetAddress());
        }

        public string GetAddress()
        {
            return GetAddress(GetBoundPort());
        }

        private static string GetAddress(int port)
        {
            return "http://127.0.0.1:" + port;
        }

        public static int GetBoundPort()
        {
            return UpdateServiceFrontendConfigManager.GetBoundPort();
        }
    }
}
