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

        public virtual GrpcChannel GetChannel()
        {
            return GrpcChannel.ForAddress(GetAddress());
        }

        public string GetAddress()
        {
            return GetAddress(GetBoundPort());
        }

        private static string GetAddress(int p)
        {
            return "http://127.0.0.1:" + p;
        }

        public static int GetBoundPort()
        {
            return UpdateServiceFrontendConfigManager.GetBoundPort();
        }
    }
}
