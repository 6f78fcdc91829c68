/*
 * Opens a PostgreSQL connection from the config's connection string and wraps it in
 * MidetraDatabaseConnection, whose constructor loads the properties table. An NpgsqlException
 * caught here disposes the half-made connection and is rethrown as MidetraDatabaseConnectException
 * with an empty message.
 */
using System.Diagnostics.CodeAnalysis;
using Npgsql;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Infra.util;
using TelnoRix.Core.util;
using TelnoRix.Core.exceptions;

namespace TelnoRix.Infra.repositories;

class MidetraDatabaseConnectionFactory : IMidetraDatabaseConnectionFactory
{
    public async Task<IMidetraDatabaseConnection> CreateConnectionAsync(DatabaseConnectionConfig config)
    {
        NpgsqlConnection? dbConnection = null;
        try
        {
            dbConnection = new NpgsqlConnection(
                config.GetConnString());
            await dbConnection.OpenAsync();
            return new MidetraDatabaseConnection(dbConnection);
        }
        catch (NpgsqlException exception)
        {
            dbConnection?.Dispose();
            throw new MidetraDatabaseConnectException("", exception);
        }
    }
}
