/*
 * Tests the launcher core against in-memory or real inputs. Settings are edited, validated, saved
 * and read back from the shared appsettings.json file. A launcher environment is filled from a
 * local POS environment, and update-service environments are named. Repeated launches must not
 * report an earlier exit code, and search text is parsed for branch numbers. Settings come from
 * the two helpers below, which build configuration under "appSettings:" with a resource loader
 * that echoes keys. The save test works on the real settings file, and the launch test runs
 * /bin/false, so it needs a Unix-like host.
 */
using System.IO.Abstractions;
using Launcher.Core.Contracts.Services;
using Launcher.Core.Helpers;
using Launcher.Core.Models;
using Launcher.Core.Services;
using Microsoft.Extensions.Configuration;
using TelnoRix.Core.dto;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.midetra;
using Protocol = TelnoRix.UpdateServiceFrontendProtocol;

namespace Launcher.Core.Tests;

public class LauncherCoreTests
{
    /// <summary>The key itself stands for the localized text.</summary>
    private sealed class ResourceKeys : IResourceLoaderService
    {
        /// <summary>
        /// Returning the key lets the asserts compare validation errors directly with resource keys
        /// such as "InvalidDealerSupportPhoneNumber".
        /// </summary>
        public string GetString(string key) => key;
    }

    /// <summary>
    /// Uses the real file system, so saving writes to disk.
    /// </summary>
    private static LauncherSettingsService Settings(IConfiguration configuration) =>
        new(new FileSystem(), new ResourceKeys(), configuration);

    /// <summary>
    /// Each key gets the "appSettings:" prefix, so ("NewsUrl", x) becomes appSettings:NewsUrl and
    /// "KMS:graphQLEndpoint" nests one level deeper. The value is cast to string? because
    /// AddInMemoryCollection takes nullable values.
    /// </summary>
    private static IConfiguration AppSettings(params (string Key, string Value)[] settings) =>
        new ConfigurationBuilder()
            .AddInMemoryCollection(settings.Select(s => KeyValuePair.Create("appSettings:" + s.Key, (string?)s.Value)))
            .Build();

    [Fact]
    public void EditedSettingsAreValidated()
    {
        var edit = Settings(AppSettings()).GetEditableLauncherSettings();

        edit.DealerSupportPhoneNumber = "call me";
        edit.DealerImageUriText = "no address";
        Assert.False(edit.HasValidData);
        // Errors are read per property name. The image error is reported under
        // "DealerImageUrlInput", not under DealerImageUriText, the property that was set.
        Assert.Equal(["InvalidDealerSupportPhoneNumber"], edit.GetErrors(nameof(edit.DealerSupportPhoneNumber)).Cast<string>());
        Assert.Equal(["InvalidDealerImageUri"], edit.GetErrors("DealerImageUrlInput").Cast<string>());
        Assert.Empty(edit.GetErrors(nameof(edit.RemoteAssistanceProcessPath)).Cast<object>()); // valid: none of the others' errors

        edit.DealerSupportPhoneNumber = "+31 (0)58 123-4567";
        edit.DealerImageUriText = "bolt"; // a dealer's shortcut
        Assert.True(edit.HasValidData);
        // The shortcut text resolves to the stored Bolt image address instead of being read as a
        // URI.
        Assert.Equal(DefaultLauncherSettings.BoltDealerImageUri, edit.DealerImageUri);
    }

    [Fact]
    public async Task SavedSettingsAreReadBackWithTheOtherSettingsKept()
    {
        // The real settings file under CommonApplicationData. Any existing copy is kept in memory
        // and written back in finally, so the machine is left as it was found.
        var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LanmemexLauncher", "appsettings.json");
        var earlier = File.Exists(file) ? File.ReadAllText(file) : null;
        if (earlier is not null) File.Delete(file);
        try
        {
            var settings = Settings(AppSettings(("NewsUrl", "https://news.example"), ("KMS:graphQLEndpoint", "https://kms.example/graphql")));
            var edit = settings.GetEditableLauncherSettings();
            edit.DealerSupportPhoneNumber = "012 345 6789";
            edit.DealerImageUriText = "WEKA";

            // SaveAsync is not awaited. The assert right after expects the in-memory values to
            // change at once, while the file only appears later.
            settings.SaveAsync(edit);

            Assert.Equal(("012 345 6789", DefaultLauncherSettings.WekaDealerImageUri), (settings.DealerSupportPhoneNumber, settings.DealerImageUri));
            // Up to 50 tries 100 ms apart, about 5 seconds in all. Reading throws while the file
            // is missing or half written, so exceptions are swallowed and the loop retries.
            IConfiguration? saved = null;
            for (var waited = 0; saved is null && waited < 50; waited++) // the file is written in the background
            {
                await Task.Delay(100);
                try { saved = new ConfigurationBuilder().AddJsonFile(file).Build(); } catch (Exception) { }
            }
            var reread = Settings(saved!);
            // The reread values show that the edits were written, including the raw "WEKA" text
            // rather than the resolved address. The untouched NewsUrl was kept as well.
            Assert.Equal(("012 345 6789", "WEKA", "https://news.example"), (reread.DealerSupportPhoneNumber, reread.DealerImageUriText, reread.NewsUrl));
            Assert.Equal(DefaultLauncherSettings.LanmemexHomeUrl, reread.LanmemexHomeUrl); // not edited: its default
            // The nested KMS endpoint also survives the save and comes back as a Uri through the
            // configuration handler.
            Assert.Equal(new Uri("https://kms.example/graphql"), new LauncherConfigurationHandler(saved!).GetKMSGraphQLEndpoint());
        }
        finally
        {
            if (earlier is not null) File.WriteAllText(file, earlier);
            else if (File.Exists(file)) File.Delete(file);
        }
    }

    [Fact]
    public void PopulateTakesTheLocalEnvironmentOfTheAdministration()
    {
        var id = Guid.NewGuid();
        var local = new LocalEnvironment(new AdministrationConfig { Id = id, Name = "Kassa", HasLeader = true })
        {
            Edition = MidetraEdition.GKS,
            MidetraVersion = new VersionNumber("41.10.2"),
            LocalLicenseDetails = new LicenseDetails { LicenseNumber = "100423", CompanyName = "Bakkerij" },
            LocalWorkplaceDetails = new WorkplaceDetails { PosNumber = new PosNumber { Branch = 2, Pos = 3 }, BranchName = "Dokkum" },
            CloudEnvironment = new CloudEnvironment { Id = 1001, OnlineAccessCode = "OAC-1" },
        };
        var environment = new LauncherEnvironment();

        // A fresh PosConfiguration is passed, and every asserted value matches what local carries.
        environment.Populate(new PelteTra.Components.POS.PosSetup.Models.PosConfiguration(), local);

        // Checks each mapping at once. Edition GKS becomes the text "GKS", the company name
        // becomes the licence description and the online access code the POS user id. Branch 2,
        // POS 3 and "Dokkum" become the branch, workplace and relation name.
        Assert.Equal((id, "41.10.2", "GKS", "Bakkerij", "OAC-1", 2, 3, "Dokkum"),
            (environment.Id, environment.CurrentPosVersion, environment.GKSVersionText, environment.LicenceDescription,
             environment.CurrentPosUserId, environment.CurrentBranchNumber, environment.CurrentWorkplaceNumber, environment.RelationName));
        // a slave in Database.dat whose database does not say so
        Assert.Equal(MasterOrSlaveConfigurationType.Slave, environment.MasterSlaveConfiguration);
        Assert.True(environment.HasSlaveConfigurationConflict);

        // Only the licence number is cleared, and the same environment is populated again. The
        // version set by the first call must therefore be replaced by an empty string.
        local.LocalLicenseDetails.LicenseNumber = "";
        environment.Populate(new PelteTra.Components.POS.PosSetup.Models.PosConfiguration(), local);
        Assert.Equal("", environment.CurrentPosVersion); // no version without a licence
    }

    [Fact]
    public void UpdateServiceEnvironmentsAreNamedWithOrWithoutALicence()
    {
        // One environment without a licence and one with an empty licence, to see how Decorate
        // names each.
        var response = new Protocol.EnvironmentsResponse
        {
            Environments = { new Protocol.Environment(), new Protocol.Environment { License = new Protocol.LicenseDetails() } }
        };

        new UpdateServiceEnvironmentsDecorator(response).Decorate();

        // Both get a name from their position, "Administration 1" and "Administration 2". Only the
        // licensed one gets "PelteTra" as its company name, while the other keeps a null licence.
        Assert.Equal(("Administration 1", null, "Administration 2", "PelteTra"),
            (response.Environments[0].Name, response.Environments[0].License, response.Environments[1].Name, response.Environments[1].License.CompanyName));
    }

    [Fact]
    public async Task ALaunchReturnsNoExitCodeOfAnEarlierRun()
    {
        var launcher = new AppLauncherService("/bin/false", "", "", true, false, false); // exits with 1
        // -1 straight after starting, and again after a second in which the first run has had time
        // to exit with 1. A later launch must not report that earlier code.
        Assert.Equal(-1, launcher.Launch());
        await Task.Delay(1000);
        Assert.Equal(-1, launcher.Launch());
    }

    [Theory]
    [InlineData("F12", 12)]
    [InlineData("F", -1)]
    [InlineData("Filiaal", -1)]
    [InlineData("12", -1)]
    public void ABranchIsSearchedByItsNumberAfterAnF(string searchPart, int branchNumber)
    {
        var service = new MockSelectWorkplaceService();

        // Only an F followed by digits counts: "F12" gives 12. A bare "F", a word starting with F
        // and plain digits all give -1 and are not branch entries.
        Assert.Equal(branchNumber >= 0, service.IsSearchPartBranchNumberEntry(searchPart));
        Assert.Equal(branchNumber, service.GetSearchPartBranchNumberEntry(searchPart));
    }
}
