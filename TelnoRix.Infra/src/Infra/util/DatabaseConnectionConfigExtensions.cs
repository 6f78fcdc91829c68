using Npgsql;
using TelnoRix.Core.LanmemexQ;

namespace TelnoRix.Infra.util;

public static class DatabaseConnectionConfigExtensions
{
    /// <summary>
    /// The Npgsql connection string of a POS database: host, port (the default when 0), database and SSL mode,
    /// with the password for password authentication; for SSPI the user (the Windows user when none is
    /// configured) in the case that the method names, and no password.
    /// </summary>
    public static string GetConnString(this DatabaseConnectionConfig config)
    {
        var user = config.AuthorizationMethod == PostgresAuthorizationMethod.Password || config.Username != ""
            ? config.Username
            : Environment.UserName;
        var builder = new NpgsqlConnectionStringBuilder
        {
            Host = config.HostAddress,
            Database = config.DBName,
            Username = config.AuthorizationMethod switch
            {
                PostgresAuthorizationMethod.SspiLowercase => user.ToLowerInvariant(),
                PostgresAuthorizationMethod.SspiUppercase => user.ToUpperInvariant(),
                _ => user
            },
            SslMode = config.SslMode switch
            {
                PostgresSslMode.Allow => SslMode.Allow,
                PostgresSslMode.Prefer => SslMode.Prefer,
                PostgresSslMode.Require => SslMode.Require,
                _ => SslMode.Disable
            }
        };
        if (config.Port > 0)
        {
            builder.Port = config.Port;
        }
        if (config.AuthorizationMethod == PostgresAuthorizationMethod.Password)
        {
            builder.Password = config.Password;
        }
        return builder.ConnectionString;
    }
}
