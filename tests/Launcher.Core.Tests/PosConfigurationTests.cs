/*
 * Tests the POS configuration and administration handlers against real files. Each test writes
 * database.dat JSON into a folder named after a unique product, and Dispose removes the file and
 * both folders. xUnit creates a new instance per test, so every test gets its own product name and
 * GUIDs. The switch test listens to the shared handler's change event and unsubscribes in finally.
 */
using Launcher.Core.Services;
using PelteTra.Components.POS.PosSetup;

namespace Launcher.Core.Tests;

/// <summary>
/// The POS configuration files of a product of its own (its folders under CommonApplicationData and
/// LocalApplicationData, at the paths the code builds with backslashes), so the LanmemexQ files stay untouched.
/// </summary>
public sealed class PosConfigurationTests : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps product folders apart between tests and runs.
    /// </summary>
    private readonly string product = "LanmemexQTest" + Guid.NewGuid().ToString("N");
    /// <summary>
    /// kassa is listed first in the file and is the administration read before any switch. kantine
    /// is the one marked "heeft-master".
    /// </summary>
    private readonly Guid kassa = Guid.NewGuid(), kantine = Guid.NewGuid();

    private string Folder => DatabaseFileConfiguration.GetPosProductApplicationDataDirectoryName(product);
    private string LastUsedFolder => DatabaseFileConfiguration.GetPosProductLocalAppDataDirectoryName(product);

    public void Dispose()
    {
        // The file goes first because Directory.Delete without recursion only removes an empty
        // folder.
        foreach (var folder in new[] { Folder, LastUsedFolder })
        {
            File.Delete(folder + "\\" + DatabaseDatFileConfiguration.DatabaseConfigurationsFileName);
            if (Directory.Exists(folder)) Directory.Delete(folder);
        }
    }

    private void WriteDatabaseDat(string json)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Folder + "\\" + DatabaseDatFileConfiguration.DatabaseConfigurationsFileName, json);
    }

    /// <summary>
    /// The keys "id", "naam" and "heeft-master" are read back below as the Id and Heeftmaster of
    /// the database configuration.
    /// </summary>
    private void WriteTwoAdministrations() =>
        WriteDatabaseDat($$"""[{ "id": "{{kassa}}", "naam": "Kassa" }, { "id": "{{kantine}}", "naam": "Kantine", "heeft-master": true }]""");

    [Fact]
    public void ConfigurationIsValidOnlyWithAdministrationsInTheProductFolder()
    {
        Assert.False(PosConfigurationHandler.HasValidPosConfiguration(product)); // no POS folder at all
        Directory.CreateDirectory(Folder);
        Assert.False(PosConfigurationHandler.HasValidPosConfiguration(product)); // no database.dat (nor .ini)
        // An empty array still counts as invalid, so the file must list at least one
        // administration.
        WriteDatabaseDat("[]");
        Assert.False(PosConfigurationHandler.HasValidPosConfiguration(product));
        WriteTwoAdministrations();
        Assert.True(PosConfigurationHandler.HasValidPosConfiguration(product));
    }

    [Fact]
    public void SwitchingTheAdministrationMakesItTheLastUsedOne()
    {
        WriteTwoAdministrations();
        var changes = 0;
        void Changed() => changes++;
        PosAdministrationHandler.Instance.OnPosAdministrationChanged += Changed;
        try
        {
            Assert.Equal(kassa, PosAdministrationHandler.GetAdministration(product).DatabaseEnvironment.DatabaseConfiguration.Id);

            PosAdministrationHandler.Instance.SetAdministration(product, kantine);
            PosAdministrationHandler.Instance.SetAdministration(product, kantine); // already the last used one

            // Two identical calls raise one change event: only the call that actually changes the
            // last used administration raises it.
            Assert.Equal(1, changes);
            // Reading the configuration again must show both administrations, with kantine
            // selected along with its heeft-master flag.
            var configuration = LanmemexQPosConfigurationService.GetPosConfiguration(product);
            Assert.Equal(2, configuration.AvailableDatabaseEnvironments.DatabaseEnvironments.Count);
            Assert.Equal(kantine, configuration.SelectedAdministration.DatabaseEnvironment.DatabaseConfiguration.Id);
            Assert.True(configuration.SelectedAdministration.DatabaseEnvironment.DatabaseConfiguration.Heeftmaster);
        }
        finally
        {
            // The handler is a shared instance. Removing the listener even after a failed assert
            // keeps later switches from counting here.
            PosAdministrationHandler.Instance.OnPosAdministrationChanged -= Changed;
        }
    }
}
