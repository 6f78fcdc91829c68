using TelnoRix.Core.dto;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.PackageLogic.midetra;

namespace TelnoRix.Core.model;

public class LocalEnvironment(AdministrationConfig cfg)
{
    public LicenseDetails LocalLicenseDetails { get; set; } = new();
    public WorkplaceDetails LocalWorkplaceDetails { get; set; } = new();
    public CloudCredentials Credentials { get; set; } = new();
    public ISet<LocalEnvironmentIssue> Issues { get; } = new SortedSet<LocalEnvironmentIssue>();
    public LauncherEnvironmentConfig LauncherMaintained { get; set; } = new();
    public List<AvailableUpdate> AvailableUpdates { get; } = new();
    public string MidetraPath { get; set; } = "";
    public VersionNumber MidetraVersion { get; set; } = new();
    public AdministrationConfig Administration { get; init; } = cfg;
    public MidetraEdition Edition { get; set; }
    public bool IsSlaveInDbConfiguration { get; set; }
    public CloudEnvironment? CloudEnvironment { get; set; } = null;

    /// <summary>
    /// If this is in Issues to the point that we could not get the necessary values from the peltetra database, the Environment is not active and certain functions cannot work. (f.e. Check for Updates)
    /// </summary>
    public bool Active => Issues.Count == 0;

    public bool IsSlaveInAdministrationConfiguration => Administration.HasLeader;

    public PosType PosType => IsSlaveInAdministrationConfiguration || IsSlaveInDbConfiguration
        ? PosType.MidetraSlave
        : PosType.MidetraMaster;

    /// <summary>
    /// If the Db and ini file settings are not the same we have a conflict
    /// </summary>
    public bool HasSlaveConfigurationConflict => IsSlaveInAdministrationConfiguration != IsSlaveInDbConfiguration;
    public string Name => Administration.Name;
}
