/*
 * Asynchronously opens an IMidetraDatabaseConnection from a DatabaseConnectionConfig; the result
 * is IDisposable, so the caller disposes it.
 */
namespace TelnoRix.Core.LanmemexQ;

public interface IMidetraDatabaseConnectionFactory
{
    Task<IMidetraDatabaseConnection> CreateConnectionAsync(DatabaseConnectionConfig config);

}
