/*
 * Defines enums for cloud environment tiers, local environment problems and POS roles.
 */
using System.Text.Json.Serialization;

namespace TelnoRix.Core.model;

/// <summary>
/// The converter makes System.Text.Json write and read these values by name, e.g. "Staging", not as
/// integers.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CloudEnvironmentType {
    Production,
    Staging,
    Test,
    Development
}


public enum LocalEnvironmentIssue {
    ErrorReadingCredentialFile,
    NoCredentialFile,
    NoLicenseKey,
    NoLicenseNumber,
    ErrorAccessingCloud,
    InvalidMidetraDatabase,
    MidetraDatabaseConnectError,
    NoCloudEnvironmentFound,
    CloudAuthenticationFailure,
    UnexpectedError
}

public enum PosType {
    MidetraMaster,
    MidetraSlave
}
