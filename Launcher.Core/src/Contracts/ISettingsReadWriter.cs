/*
 * Settings store contract: key-value write and read, plus saving a whole LauncherAppSettings
 * object.
 */
using Launcher.Core.Models;
namespace Launcher.Core.Contracts
{
    public interface ISettingsReadWriter
    {
        void Write(string key, string value);
        string Read(string key);
        void SaveSettings(LauncherAppSettings settings);
    }
}
