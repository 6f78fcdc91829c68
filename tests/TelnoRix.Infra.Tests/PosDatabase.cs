/*
 * Builds throwaway PostgreSQL databases for the tests. CreateAsync drops and recreates a database
 * through the postgres maintenance database and then runs schema.sql in it. Config turns the PG*
 * environment variables, with local defaults, into a connection config, and Sql runs statements in
 * order on one connection.
 */
using Npgsql;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Infra.util;

namespace TelnoRix.Infra.Tests;

/// <summary>
/// POS databases loaded from stubs/pos-database/schema.sql on the server that the libpq variables (PGHOST, PGPORT,
/// PGUSER, PGPASSWORD) name.
/// </summary>
public static class PosDatabase
{
    /// <summary>The database, made anew from the schema.</summary>
    public static async Task CreateAsync(string database)
    {
        // Pooled connections would keep the database open, so they are cleared before the DROP;
        // FORCE then ends any other sessions.
        NpgsqlConnection.ClearAllPools();
        // The name goes into the SQL unquoted, so it must be a plain identifier.
        await Sql("postgres", $"DROP DATABASE IF EXISTS {database} WITH (FORCE)", $"CREATE DATABASE {database}");
        await Sql(database, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql")));
    }

    public static DatabaseConnectionConfig Config(string database) => new()
    {
        HostAddress = Env("PGHOST", "127.0.0.1"),
        Port = int.Parse(Env("PGPORT", "5432")),
        Username = Env("PGUSER", "postgres"),
        Password = Env("PGPASSWORD", "postgres"),
        DBName = database
    };

    /// <summary>
    /// An unset variable and an empty one both take the fallback.
    /// </summary>
    private static string Env(string name, string fallback) =>
        Environment.GetEnvironmentVariable(name) is { Length: > 0 } value ? value : fallback;

    /// <summary>
    /// Statements run one by one in the given order; the first that fails throws and the rest are
    /// not run.
    /// </summary>
    public static async Task Sql(string database, params string[] statements)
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
