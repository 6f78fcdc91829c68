/*
 * Contract for listing database environments, reading the first or last used configuration, and
 * selecting one by id.
 */
using PelteTra.Components.POS.PosSetup.Models;
using System;

namespace PelteTra.Components.POS.Contracts;

public interface IDatabaseFileConfiguration
{
    DatabaseEnvironment ReadFirstOrLastUsedDatabaseConfiguration(DatabaseEnvironmentRoot configurationsEnvs);
    DatabaseEnvironmentRoot GetDatabaseEnvironments();
    void SetDatabaseConfigurationToUse(Guid id);
}
