/*
 * Lookup contract that returns a string resource for a key.
 */
namespace Launcher.Core.Contracts.Services
{
    public interface IResourceLoaderService
    {
        string GetString(string key);
    }
}
