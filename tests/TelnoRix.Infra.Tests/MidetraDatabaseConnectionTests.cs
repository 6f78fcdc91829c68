using Npgsql;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.model;
using TelnoRix.Infra.repositories;
using TelnoRix.Infra.util;

namespace TelnoRix.Infra.Tests;

/// <summary>
/// The POS database connection against stubs/pos-database/schema.sql, loaded for each test into a database of
/// its own on the server that the libpq variables (PGHOST, PGPORT, PGUSER, PGPASSWORD) name.
/// </summary>
public class MidetraDatabaseConnectionTests : IAsyncLifetime
{
    private const string Db = "pos_infra_tests";
    private static readonly PosNumber Till = new() { Branch = 1, Pos = 1 };
    private static readonly PosNumber Handheld = new() { Branch = 1, Pos = 2 };

    public async Task InitializeAsync()
    {
        NpgsqlConnection.ClearAllPools();
        await Sql("postgres", $"DROP DATABASE IF EXISTS {Db} WITH (FORCE)", $"CREATE DATABASE {Db}");
        await Sql(Db, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
    }

    public Task DisposeAsync() => Task.CompletedTask;

    [Fact]
    public async Task LicenceAndSoftwareVersionAreRead()
    {
        using var db = await Connect();
        var licence = await db.GetLicenseDetailsAsync();
        Assert.Equal(("100423", "Bakkerij De Korenschoof", "Amersfoort"), (licence.LicenseNumber, licence.CompanyName, licence.Residence));
        Assert.Equal(new VersionNumber("41.2.0"), await db.GetSoftwareVersion(Till));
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
            Assert.Equal("", (await db.GetWorkplaceDetailsAsync(new PosNumber { Branch = 3, Pos = 1 })).WorkplaceName);
        }

        await Sql(Db, "UPDATE public.eigenschappen SET waarde = '39.4' WHERE eigenschap = 'Q_SCHEMA_VERSIE'");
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

        await Sql(Db, "INSERT INTO public.artikel VALUES (1, 'ARBEID IN')");
        using (var db = await Connect())
        {
            Assert.True(await db.IsGKS());
        }
    }

    [Fact]
    public async Task ARefusedConnectionIsAConnectError()
    {
        var config = Config(Db);
        config.Port = 1;
        await Assert.ThrowsAsync<MidetraDatabaseConnectException>(() => new MidetraDatabaseConnectionFactory().CreateConnectionAsync(config));
    }

    private static Task<IMidetraDatabaseConnection> Connect() =>
        new MidetraDatabaseConnectionFactory().CreateConnectionAsync(Config(Db));

    private static DatabaseConnectionConfig Config(string database) => new()
    {
        HostAddress = Env("PGHOST", "127.0.0.1"),
        Port = int.Parse(Env("PGPORT", "5432")),
        Username = Env("PGUSER", "postgres"),
        Password = Env("PGPASSWORD", "postgres"),
        DBName = database
    };

    private static string Env(string name, string fallback) =>
        Environment.GetEnvironmentVariable(name) is { Length: > 0 } value ? value : fallback;

    private static async Task Sql(string database, params string[] statements)
    {
        await using var connection = new NpgsqlConnection(Config(database).GetConnString());
        await connection.OpenAsync();
        foreach (var sql in statements)
        {
            await using var command = new NpgsqlCommand(sql, connection);
            await command.ExecuteNonQueryAsync();
        }
    }
}
