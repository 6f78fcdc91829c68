/*
 * Reads and writes single keys in the "appSettings" section of the loaded IConfiguration, and
 * separately serialises a whole LauncherAppSettings object as indented JSON to appsettings.json in
 * a LanmemexLauncher folder under the common application data directory. Write changes only the
 * in-memory configuration, while SaveSettings runs the file write on a worker thread that the
 * caller does not wait for.
 */
using System.Configuration;
using System.IO;
using System.Text.Json;
using Launcher.Core.Contracts;
using Launcher.Core.Models;
using Microsoft.Extensions.Configuration;

namespace Launcher.Core.Services;

internal class LauncherSettingsWriterService : ISettingsReadWriter
{
    private readonly IConfiguration _configuration;

    public LauncherSettingsWriterService(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public void Write(string key, string value)
    {
        _configuration.GetSection("appSettings")[key] = value;
    }

    public string Read(string key)
    {
        return _configuration.GetSection("appSettings")[key];
    }

    /// <summary>
    /// Control returns to the caller at the first await; IO and access errors from the worker are
    /// swallowed here, so a failed save leaves no trace.
    /// </summary>
    public async void SaveSettings(LauncherAppSettings settings)
    {
        try
        {
            await Task.Run(() =>
            {
                Save(settings);
            });
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // Not written: the configuration keeps the saved settings until the launcher ends.
        }
    }

    private static void Save(LauncherAppSettings settings)
    {
        try
        {
            var options = new JsonSerializerOptions { WriteIndented = true };

            var json = JsonSerializer.Serialize(settings, options);

            var pathName = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "LanmemexLauncher");

            // Creates the folder on the first save so WriteAllText has a place to write.
            if (!Directory.Exists(pathName))
            {
                Directory.CreateDirectory(pathName);
            }

            // Replaces any earlier file completely with the new JSON.
            File.WriteAllText(Path.Combine(pathName, "appsettings.json"), json);
        }
        catch (ConfigurationErrorsException)
        {
            throw;
        }
    }
}
