/*
 * Builds an ICloudEnvironmentRepository from the given CloudCredentials.
 */
using TelnoRix.Core.LanmemexQ;

namespace TelnoRix.Core.interfaces
{
    public interface ICloudEnvironmentRepositoryFactory
    {
        public ICloudEnvironmentRepository Create(CloudCredentials cloudCredentials);
    }
}
