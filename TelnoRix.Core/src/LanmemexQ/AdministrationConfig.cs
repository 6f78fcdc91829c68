/*
 * Models one administration's JSON settings: an identifier, a name, connection settings for a
 * local and a master PostgreSQL database, and a flag for whether a master is used. Each property
 * is bound to the JSON key named in its attribute. Keys that match no property are collected in
 * the extension dictionaries, so reading and writing the settings back keeps them.
 */
namespace TelnoRix.Core.LanmemexQ;

using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

public class AdministrationConfig
{
    [JsonPropertyName("id")]
    public Guid Id { get; set; }

    [JsonPropertyName("naam")]
    public string Name { get; set; } = string.Empty;

    [JsonPropertyName("localdb")]
    public DatabaseConnectionConfig LocalDB { get; set; } = new();

    [JsonPropertyName("masterdb")]
    public DatabaseConnectionConfig MasterDB { get; set; } = new();

    [JsonPropertyName("heeft-master")]
    public bool HasLeader { get; set; }

    /// <summary>
    /// Collects every JSON key not bound to a property above; it stays null when there are no such
    /// keys.
    /// </summary>
    [JsonExtensionData]
    public Dictionary<string, JsonElement>? extraStuff { get; set; } = null;
}

public class DatabaseConnectionConfig
{
    /// <summary>
    /// Note this is the Actual Name of the DB, in Postgres, and rarely the same as the
    /// environment name or anything else.
    ///
    /// This is not an error.
    /// </summary>
    [JsonPropertyName("dbnaam")]
    public string DBName { get; set; } = string.Empty;

    [JsonPropertyName("hostadres")]
    public string HostAddress { get; set; } = string.Empty;

    [JsonPropertyName("poort")]
    public int Port { get; set; }

    [JsonPropertyName("user")]
    public string Username { get; set; } = string.Empty;

    [JsonPropertyName("pw")]
    public string Password { get; set; } = string.Empty;

    /// <summary>
    /// Read from the keys "ssl" and "auth_method". No converter attribute is set here, so how the
    /// enum values appear in JSON depends on the serializer options in use.
    /// </summary>
    [JsonPropertyName("ssl")]
    public PostgresSslMode SslMode { get; set; }

    [JsonPropertyName("auth_method")]
    public PostgresAuthorizationMethod AuthorizationMethod { get; set; }

    [JsonExtensionData]
    public Dictionary<string, JsonElement>? extraStuff { get; set; } = null;
}
