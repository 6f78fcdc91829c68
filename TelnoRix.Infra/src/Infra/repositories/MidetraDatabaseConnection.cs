/*
 * Reads licence, workplace, version and settings data from a PostgreSQL database over one open
 * connection that it owns. The constructor blocks while it loads every row of public.eigenschappen
 * into a dictionary, then derives the schema version from it. Property lookups and the schema
 * check therefore never query the database again. GetWorkplaceDetailsAsync uses that schema
 * version to pick the query that matches the table layout, and Dispose releases the connection.
 */
using Npgsql;
using System.Diagnostics.CodeAnalysis;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Infra.util;
using TelnoRix.Core.model;
using TelnoRix.Core.util;
using NodaTime;
using Vanara.PInvoke;

namespace TelnoRix.Infra.repositories;

class MidetraDatabaseConnection : IMidetraDatabaseConnection
{
    private readonly NpgsqlConnection dbConnection;
    
    public MidetraDatabaseConnection(NpgsqlConnection dbConnection)
    {
        this.dbConnection = dbConnection;
        // Properties must be loaded before the schema version is read, because GetSchemaVersion
        // looks only in the dictionary; swapping these lines would always give a default version.
        // Blocking with Wait and Result means a loading failure leaves the constructor as an
        // AggregateException.
        LoadPropertiesAsync().Wait();
        this.schemaVersion = GetSchemaVersion().Result;
    }

    /// <summary>
    /// Set once Dispose has run, so repeated Dispose calls do not dispose the connection twice.
    /// </summary>
    private bool disposedValue;

    /// <summary>
    /// Fixed at construction, so later changes to the properties table are not seen by this
    /// instance.
    /// </summary>
    private readonly VersionNumber schemaVersion;

    /**
     * Taken from table 'eigenschappen' and cached per session
     */
    private Dictionary<string, string> properties = new Dictionary<string, string>();

    public async Task<string?> GetLicenseNumberAsync()
    {
        try
        {
            const string sql = @"SELECT licentie_nr FROM cfg.licentie";
            using (var cmd = new NpgsqlCommand(sql, dbConnection))
            {
                using (var reader = await cmd.ExecuteReaderAsync())
                {
                    // Only the first row is read, and an empty licence table gives null.
                    if (await reader.ReadAsync()) return reader.GetString(0);
                }
            }

            return null;
        }
        catch (PostgresException exception)
        {
            const string msg = "Unexpected error occurred when loading active programs";
            throw new InvalidMidetraDatabaseException(msg, exception);
        }
    }

    public async Task<LicenseDetails?> GetLicenseDetailsAsync()
    {
        try
        {
            const string sql = @"SELECT licentie_nr, bedrijfsnaam, plaats FROM cfg.licentie";
            using (var cmd = new NpgsqlCommand(sql, dbConnection))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    // Details come from the first row only; a null in any of the three columns
                    // makes GetString throw, and an empty table gives null.
                    if (await reader.ReadAsync())
                    {
                        return new LicenseDetails
                        {
                            LicenseNumber = reader.GetString(0),
                            CompanyName = reader.GetString(1),
                            Residence = reader.GetString(2)
                        };
                    }
                }
            }

            return null;
        }
        catch (PostgresException exception)
        {
            const string msg = "Unexpected error occurred when loading active programs";
            throw new InvalidMidetraDatabaseException(msg, exception);
        }
    }

    public async Task<WorkplaceDetails?> GetWorkplaceDetailsAsync(PosNumber posnumber)
    {
        // The choice rests on the version derived at construction: major 40 and up reads
        // werkplek_type directly, and anything lower takes the V1 query.
        if (this.schemaVersion.Major >= 40)
        {
            return await GetWorkplaceDetailsAsyncV40(posnumber);
        }

        return await GetWorkplaceDetailsAsyncV1(posnumber);
    }

    public async Task<WorkplaceDetails?> GetWorkplaceDetailsAsyncV40(PosNumber posnumber)
    {
        const string sql = @"SELECT 
                                f.nr as branchNumber, 
                                f.naam as branchName, 
                                w.werkplek_nr as workplaceNumber, 
                                w.naam as workplaceName,
                                w.werkplek_type as workplaceType
                            FROM cfg.filiaal as f
                            LEFT JOIN cfg.werkplek w
                            ON f.nr = w.filiaal_nr
                            WHERE f.nr = @branch AND w.werkplek_nr = @pos";
        
        using (var cmd = new NpgsqlCommand(sql, dbConnection))
        {
            cmd.Parameters.Add("branch", NpgsqlTypes.NpgsqlDbType.Integer).Value = posnumber.Branch;
            cmd.Parameters.Add("pos", NpgsqlTypes.NpgsqlDbType.Integer).Value = posnumber.Pos;
            
            using (var reader = await cmd.ExecuteReaderAsync())
            {
                if (await reader.ReadAsync())
                {
                    // A null branch number is treated like no row at all.
                    if (!reader.IsDBNull(0))
                    {
                        return new WorkplaceDetails
                        {
                            PosNumber = new PosNumber {
                                Branch = reader.GetInt32(0), 
                                Pos = reader.GetInt32(2) },
                            BranchName = reader.GetString(1),
                            WorkplaceName = reader.GetString(3),
                            WorkplaceTypeId = reader.GetString(4)
                        };
                    }
                }
                
                // With no matching row an empty WorkplaceDetails is returned, so this method never
                // returns null.
                return new WorkplaceDetails();
            }
        }
    }

    public async Task<WorkplaceDetails?> GetWorkplaceDetailsAsyncV1(PosNumber posnumber)
    {
        const string sql = @"SELECT 
                                f.nr as branchNumber, 
                                f.naam as branchName, 
                                w.werkplek_nr as workplaceNumber, 
                                w.naam as workplaceName,
                                w.is_mobiel as isMobileWorkplace
                            FROM cfg.filiaal as f
                            LEFT JOIN cfg.werkplek w
                            ON f.nr = w.filiaal_nr
                            WHERE f.nr = @branch AND w.werkplek_nr = @pos";
        
        using (var cmd = new NpgsqlCommand(sql, dbConnection))
        {
            cmd.Parameters.Add("branch", NpgsqlTypes.NpgsqlDbType.Integer).Value = posnumber.Branch;
            cmd.Parameters.Add("pos", NpgsqlTypes.NpgsqlDbType.Integer).Value = posnumber.Pos;
            
            using (var reader = await cmd.ExecuteReaderAsync())
            {
                if (await reader.ReadAsync())
                {
                    if (!reader.IsDBNull(0))
                    {
                        // The older schema has only a boolean mobile flag, so it is turned into
                        // the type id string "MOBIEL" or "STANDAARD".
                        return new WorkplaceDetails
                        {
                            PosNumber = new PosNumber {
                                Branch = reader.GetInt32(0), 
                                Pos = reader.GetInt32(2) },
                            BranchName = reader.GetString(1),
                            WorkplaceName = reader.GetString(3),
                            WorkplaceTypeId = reader.GetBoolean(4) ? "MOBIEL" : "STANDAARD"
                        };
                    }
                }
                
                return new WorkplaceDetails();
            }
        }
    }

    public Task<VersionNumber> GetSchemaVersion()
    {
        // Reads the cached Q_SCHEMA_VERSIE property; a missing key and a value VersionNumber
        // cannot parse both fall back to a default VersionNumber.
        if (properties.TryGetValue("Q_SCHEMA_VERSIE", out var schemaStr))
        {
            if (VersionNumber.TryParse(schemaStr, out var schemaVersion))
            {
                return Task.FromResult(schemaVersion);
            }
        }

        return Task.FromResult(new VersionNumber());
    }

    public async Task<VersionNumber> GetSoftwareVersion(PosNumber posnumber)
    {
        const string sql = @"SELECT software_versie 
FROM cfg.werkplek
WHERE filiaal_nr=@branch AND werkplek_nr=@pos";

        using (var cmd = new NpgsqlCommand(sql, dbConnection))
        {
            cmd.Parameters.Add("branch", NpgsqlTypes.NpgsqlDbType.Integer).Value = posnumber.Branch;
            cmd.Parameters.Add("pos", NpgsqlTypes.NpgsqlDbType.Integer).Value = posnumber.Pos;
            
            using (var reader = await cmd.ExecuteReaderAsync())
            {
                if (await reader.ReadAsync())
                {
                    // A null column or unparsable text yields a default VersionNumber, as does a
                    // missing workplace row.
                    if (!reader.IsDBNull(0) && VersionNumber.TryParse(reader.GetString(0), out VersionNumber version))
                    {
                        return version;
                    }
                }
                return new VersionNumber();
            }
        }
    }

    public Task<bool> IsGKS()
    {
        try
        {
            // Matches articles whose number and description are exactly (1, 'ARBEID IN') or (2,
            // 'ARBEID UIT').
            const string sql = @"SELECT COUNT(*) 
    FROM public.artikel a 
    WHERE (a.nr, a.omschrijving) 
    IN ((1, 'ARBEID IN'), (2, 'ARBEID UIT'));";

            var count = 0L;
            using (var cmd = new NpgsqlCommand(sql, dbConnection))
            {
                // COUNT(*) comes back as a PostgreSQL bigint, hence the cast to long.
                count = (long)(cmd.ExecuteScalar() ?? 0L);
            }

            // True only when exactly 2 rows match; no rows, a single match or more than two
            // matching rows all give false.
            return Task.FromResult(count == 2);
        }
        catch (PostgresException exception)
        {
            const string msg = "Unexpected error occurred when reading database";
            throw new InvalidMidetraDatabaseException(msg, exception);
        }
    }

    public Task<bool> IsConfiguredAsSlave()
    {
        // Reads the SLAVE property from the cache; a missing property gives false, and otherwise
        // the parser is called with false as its fallback.
        if (TryGetPropertySettingString("SLAVE", out var enabledAsSlaveSettingString))
        {
            return Task.FromResult(StringSettingsParser.ParseBoolean(enabledAsSlaveSettingString, false));
        }
        else
        {
            return Task.FromResult(false);
        }
    }

    /// <summary>
    /// MaybeNullWhen(false) tells the nullable analysis that settingString holds a value only when
    /// true is returned.
    /// </summary>
    private bool TryGetPropertySettingString(string settingCode,
        [MaybeNullWhen(false)] out string settingString)
    {
        return properties.TryGetValue(settingCode, out settingString);
    }


    private async Task LoadPropertiesAsync()
    {
        const string sql = @"SELECT eigenschap, waarde 
FROM public.eigenschappen";

        using (var cmd = new NpgsqlCommand(sql, dbConnection))
        {
            using (var reader = await cmd.ExecuteReaderAsync())
            {
                properties.Clear();
                while (await reader.ReadAsync())
                {
                    var k = reader.GetString(0);
                    var v = reader.GetString(1);
                    // Dictionary.Add throws on a duplicate property name and GetString throws on a
                    // null value, so either one aborts the load and with it the constructor.
                    properties.Add(k, v);
                }
            }
        }
    }

    /// <summary>
    /// The connection is disposed only when disposing is true, that is through the public Dispose.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                dbConnection.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        // Do not change this code. Put clean-up code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Closes the connection without marking this object disposed, so a later Dispose still
    /// disposes the connection.
    /// </summary>
    public async Task CloseAsync()
    {
        await dbConnection.CloseAsync();
    }
}
