/*
 * Opens connections through MidetraDatabaseConnectionFactory against a POS database that
 * InitializeAsync rebuilds from the schema before each test, and checks the licence, software
 * version, workplace and GKS queries. Tests that change rows through PosDatabase.Sql open a fresh
 * connection afterwards, so those checks run on a connection made after the change. The last test
 * points the config at port 1 to get a refused connection.
 */
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.model;
using TelnoRix.Infra.repositories;

namespace TelnoRix.Infra.Tests;

/// <summary>
/// The POS database connection against stubs/pos-database/schema.sql, loaded for each test into a database of
/// its own (see PosDatabase).
/// </summary>
public class MidetraDatabaseConnectionTests : IAsyncLifetime
{
    /// <summary>
    /// One name serves every test: xUnit runs the tests of one class one after another, so
    /// recreating the database in InitializeAsync keeps each test apart.
    /// </summary>
    private const string Db = "pos_infra_tests";
    /// <summary>
    /// In the loaded schema, branch 1 has a software version recorded for pos 1 and none for pos 2,
    /// as the first test asserts.
    /// </summary>
    private static readonly PosNumber Till = new() { Branch = 1, Pos = 1 };
    private static readonly PosNumber Handheld = new() { Branch = 1, Pos = 2 };

    public Task InitializeAsync() => PosDatabase.CreateAsync(Db);

    /// <summary>
    /// Nothing to clean up here, because the next test's CreateAsync drops the database with FORCE.
    /// </summary>
    public Task DisposeAsync() => Task.CompletedTask;

    [Fact]
    public async Task LicenceAndSoftwareVersionAreRead()
    {
        using var db = await Connect();
        var licence = await db.GetLicenseDetailsAsync();
        Assert.Equal(("100423", "Bakkerij De Korenschoof", "Amersfoort"), (licence.LicenseNumber, licence.CompanyName, licence.Residence));
        Assert.Equal(new VersionNumber("41.2.0"), await db.GetSoftwareVersion(Till));
        // A workplace with no recorded version gives an empty VersionNumber, not an exception.
        Assert.True((await db.GetSoftwareVersion(Handheld)).IsEmpty);
    }

    [Fact]
    public async Task WorkplaceDetailsFollowTheSchemaVersion()
    {
        using (var db = await Connect())
        {
            var handheld = await db.GetWorkplaceDetailsAsync(Handheld);
            Assert.Equal((1, 2, "Hoofdwinkel", "Handheld", "HANDHELD"),
                (handheld.PosNumber.Branch, handheld.PosNumber.Pos, handheld.BranchName, handheld.WorkplaceName, handheld.WorkplaceTypeId));
            // An unknown branch yields details with an empty workplace name rather than throwing.
            Assert.Equal("", (await db.GetWorkplaceDetailsAsync(new PosNumber { Branch = 3, Pos = 1 })).WorkplaceName);
        }

        // With the schema version property set to 39.4, the workplace query reports other type ids
        // (MOBIEL, STANDAARD), so the connection that checks this must be opened after the update.
        await PosDatabase.Sql(Db, "UPDATE public.eigenschappen SET waarde = '39.4' WHERE eigenschap = 'Q_SCHEMA_VERSIE'");
        using (var db = await Connect())
        {
            Assert.Equal("MOBIEL", (await db.GetWorkplaceDetailsAsync(Handheld)).WorkplaceTypeId);
            Assert.Equal("STANDAARD", (await db.GetWorkplaceDetailsAsync(Till)).WorkplaceTypeId);
        }
    }

    [Fact]
    public async Task GksIsDetectedByBothLabourArticles()
    {
        using (var db = await Connect())
        {
            Assert.False(await db.IsGKS());
        }

        // IsGKS needs both labour articles, and this row adds the one that the schema lacks.
        await PosDatabase.Sql(Db, "INSERT INTO public.artikel VALUES (1, 'ARBEID IN')");
        using (var db = await Connect())
        {
            Assert.True(await db.IsGKS());
        }
    }

    [Fact]
    public async Task ARefusedConnectionIsAConnectError()
    {
        var config = PosDatabase.Config(Db);
        // Nothing is expected to listen on port 1, so the factory must turn the refused socket
        // into MidetraDatabaseConnectException.
        config.Port = 1;
        await Assert.ThrowsAsync<MidetraDatabaseConnectException>(() => new MidetraDatabaseConnectionFactory().CreateConnectionAsync(config));
    }

    private static Task<IMidetraDatabaseConnection> Connect() =>
        new MidetraDatabaseConnectionFactory().CreateConnectionAsync(PosDatabase.Config(Db));
}
