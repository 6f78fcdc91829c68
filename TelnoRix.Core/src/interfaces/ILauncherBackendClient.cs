/*
 * Synchronously returns the available software packages as an ISoftwarePackages.
 */
namespace TelnoRix.Core.interfaces
{
    public interface ILauncherBackendClient
    {
        public ISoftwarePackages GetAvailableSoftwarePackages();
    }
}
