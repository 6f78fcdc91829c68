/*
 * Converts the service's core DTOs and model objects into the generated Protobuf message types
 * that the gRPC frontend protocol sends. All methods are static and hold no state, so calls can
 * come in any order. MapToNotification is the entry point for UI notifications: it type-tests the
 * incoming notification and hands it to one private builder per subtype. Each builder stamps
 * GeneratedAt as a UTC Timestamp and fills one payload field. The other public methods map update
 * lists, environments, versions and culture results, sharing helpers such as MapVersionNumber and
 * MapSoftwarePackage.
 */
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using TelnoRix.Core.dto.UINotifications;
using TelnoRix.Core.model;
using TelnoRix.UpdateServiceFrontendProtocol;
using Environment = TelnoRix.UpdateServiceFrontendProtocol.Environment;
using MessageNotification = TelnoRix.UpdateServiceFrontendProtocol.MessageNotification;
using ProgressNotification = TelnoRix.UpdateServiceFrontendProtocol.ProgressNotification;
using ResultNotification = TelnoRix.UpdateServiceFrontendProtocol.ResultNotification;
using PosNumber = TelnoRix.UpdateServiceFrontendProtocol.PosNumber;
using VersionNumber = TelnoRix.UpdateServiceFrontendProtocol.VersionNumber;
using WorkplaceDetails = TelnoRix.UpdateServiceFrontendProtocol.WorkplaceDetails;
using LicenseDetails = TelnoRix.UpdateServiceFrontendProtocol.LicenseDetails;
using LocalEnvironmentIssue = TelnoRix.UpdateServiceFrontendProtocol.LocalEnvironmentIssue;

namespace TelnoRix.Grpc;

/// <summary>
/// Abstract only so that it cannot be instantiated; every member is static.
/// </summary>
public abstract class GrpcMapper
{
    /// <summary>
    /// Tests the subtypes in a fixed order and returns from the first match. A null notification
    /// matches no pattern, so it throws ApplicationException just as any unhandled subtype does.
    /// </summary>
    public static Notification MapToNotification(UINotification notification)
    {
        if (notification is Core.dto.UINotifications.MessageNotification messageNotification)
        {
            return MapLogMessageToNotification(messageNotification);
        }

        if (notification is Core.dto.UINotifications.ProgressNotification progressNotification)
        {
            return MapProgressToNotification(progressNotification);
        }

        if (notification is Core.dto.UINotifications.ResultNotification resultNotification)
        {
            return MapResultToNotification(resultNotification);
        }

        if (notification is PackageUpdateAvailableNotification packageUpdateAvailableNotification)
        {
            return MapPackageUpdateAvailableToNotification(packageUpdateAvailableNotification);
        }

        throw new ApplicationException("unexpected type");
    }

    /// <summary>
    /// Timestamp.FromDateTime rejects a DateTime whose Kind is not Utc, so GeneratedAt must be
    /// converted to a UTC DateTime first. Step, MaxSteps, Progress and MaxProgress are copied as
    /// they are, with no range check between a value and its maximum.
    /// </summary>
    private static Notification MapProgressToNotification(Core.dto.UINotifications.ProgressNotification progress)
    {
        return new Notification()
               {
                   GeneratedAt = Timestamp.FromDateTime(progress.GeneratedAt.ToDateTimeUtc()),
                   Progress = new ProgressNotification()
                              {
                                  ProcessId = progress.ProcessId,
                                  Message = progress.Message,
                                  Step = progress.Step,
                                  MaxSteps = progress.MaxSteps,
                                  Progress = progress.Progress,
                                  MaxProgress = progress.MaxProgress
                              }
               };
    }

    /// <summary>
    /// A null UpdatedToVersion is not left unset; MapVersionResponse turns it into 0.0.0.0.
    /// </summary>
    private static Notification MapResultToNotification(Core.dto.UINotifications.ResultNotification result)
    {
        return new Notification()
               {
                   GeneratedAt = Timestamp.FromDateTime(result.GeneratedAt.ToDateTimeUtc()),
                   Result = new ResultNotification()
                            {
                                ProcessId = result.ProcessId,
                                Instruction = result.Instruction,
                                ResultCode = result.ResultCode,
                                Success = result.Success,
                                ResultMessage = result.ResultMessage,
                                UpdatedToVersion = MapVersionResponse(result.UpdatedToVersion)
                            }
               };
    }

    /// <summary>
    /// Copies only the text and severity; no process id is carried for plain messages.
    /// </summary>
    private static Notification MapLogMessageToNotification(Core.dto.UINotifications.MessageNotification message)
    {
        return new Notification()
               {
                   GeneratedAt = Timestamp.FromDateTime(message.GeneratedAt.ToDateTimeUtc()),
                   Message = new MessageNotification()
                             {
                                 Message = message.Message,
                                 Severity = message.Severity
                             }
               };
    }

    /// <summary>
    /// Enumerates the sequence once and keeps its order. An empty sequence yields a response with
    /// no updates.
    /// </summary>
    public static AvailableUpdatesResponse MapAvailableUpdates(IEnumerable<AvailableUpdate> updates)
    {
        AvailableUpdatesResponse availableUpdatesResponse = new AvailableUpdatesResponse();
        foreach (var availableUpdate in updates)
        {
            availableUpdatesResponse.Updates.Add(MapAvailableUpdate(availableUpdate));
        }

        return availableUpdatesResponse;
    }

    /// <summary>
    /// Versions are sent as strings from ToString here, whereas MapAvailableSoftwarePackageUpdate
    /// sends structured VersionNumber messages for the same kind of data.
    /// </summary>
    private static AvailablePackageUpdate MapAvailableUpdate(AvailableUpdate update)
    {
        return new AvailablePackageUpdate()
               {
                   Package = MapSoftwarePackage(update.Package),
                   CurrentVersion = update.InstalledVersion.ToString(),
                   AvailableVersion = update.AvailableVersion.ToString()
               };
    }

    /// <summary>
    /// The enum casts keep the numeric value, so the core and protocol enums must share numbering.
    /// An unmatched number still passes through as an unnamed protocol enum value.
    /// </summary>
    private static SoftwarePackage MapSoftwarePackage(Core.dto.SoftwarePackage package)
    {
        return new SoftwarePackage()
               {
                   Id = package.Id,
                   Description = package.Description,
                   Name = package.Name,
                   Publisher = package.Publisher,
                   PackageType = (SoftwarePackageType)package.PackageType,
                   ProductLine = (SoftwareProductLine)package.ProductLine
               };
    }
    /// <summary>
    /// Mirrors the overload above for PackageUpdateInfo. Both overloads produce the same
    /// SoftwarePackage message, so a field added to one usually belongs in the other.
    /// </summary>
    private static SoftwarePackage MapSoftwarePackage(PackageUpdateInfo package)
    {
        return new SoftwarePackage()
               {
                   Id = package.SoftwarePackageId,
                   Description = package.SoftwarePackageDescription,
                   Name = package.SoftwarePackageName,
                   Publisher = package.Publisher,
                   PackageType = (SoftwarePackageType)package.PackageType,
                   ProductLine = (SoftwareProductLine)package.ProductLine
               };
    }

    /// <summary>
    /// Optional parts fall back to defaults. Without CloudEnvironment, EnvironmentId is 0 and
    /// OnlineAccessCode is empty. Without LocalWorkplaceDetails, the POS number comes from a
    /// default-constructed core PosNumber. The empty-string fallbacks matter because generated
    /// string setters throw on null. Administration and MidetraVersion have no guard and must be
    /// non-null. The edition is cast by number.
    /// </summary>
    public static Environment MapEnvironment(LocalEnvironment env)
    {
        var environment = new Environment()
                          {
                              EnvironmentId = env.CloudEnvironment?.Id ?? 0,
                              Name = env.Name,
                              OnlineAccessCode = env.CloudEnvironment?.OnlineAccessCode ?? "",
                              Workplace = new WorkplaceDetails()
                                          {
                                              PosNumber = MapPosNumber(env.LocalWorkplaceDetails?.PosNumber ?? new()),
                                              BranchName = env.LocalWorkplaceDetails?.BranchName ?? "",
                                              WorkplaceName = env.LocalWorkplaceDetails?.WorkplaceName ?? "",
                                              WorkplaceTypeId = env.LocalWorkplaceDetails?.WorkplaceTypeId ?? ""
                                          },
                              MidetraEdition = (MidetraEdition)env.Edition,
                              DatabaseUuid = ByteString.CopyFrom(env.Administration.Id.ToByteArray()),
                              MidetraBinPath = env.MidetraPath ?? "",
                              MidetraVersion = MapVersionNumber(env.MidetraVersion),
                              License = new LicenseDetails()
                                        {
                                            CompanyName = env.LocalLicenseDetails?.CompanyName ?? "",
                                            LicenseNumber = env.LocalLicenseDetails?.LicenseNumber ?? "",
                                            Residence = env.LocalLicenseDetails?.Residence ?? "",
                                        }
                          };

        // Repeated fields have no setter, so items are added one by one. The explicit loop type
        // casts each element of env.Issues to the protocol LocalEnvironmentIssue.
        foreach (LocalEnvironmentIssue issue in env.Issues)
        {
            environment.Issues.Add(issue);
        }

        return environment;
    }

    /// <summary>
    /// Straight field copy; a null posNumber throws NullReferenceException.
    /// </summary>
    public static PosNumber MapPosNumber(Core.model.PosNumber posNumber)
    {
        return new PosNumber()
               {
                   Branch = posNumber.Branch,
                   Pos = posNumber.Pos
               };
    }

    /// <summary>
    /// Unlike MapVersionResponse, this has no null handling, so callers must pass a non-null
    /// version.
    /// </summary>
    public static VersionNumber MapVersionNumber(Core.model.VersionNumber versionNumber)
    {
        return new VersionNumber()
               {
                   Major = versionNumber.Major,
                   Minor = versionNumber.Minor,
                   Build = versionNumber.Build,
                   Revision = versionNumber.Revision
               };
    }

    public static VersionResponse MapVersionResponse(Core.model.VersionNumber? versionNumber)
    {
        VersionResponse versionResponse;
        if (versionNumber is null)
        {
            versionResponse = new VersionResponse()
                              {
                                  Major = 0,
                                  Minor = 0,
                                  Build = 0,
                                  Revision = 0
                              };
        }
        else
        {
            versionResponse = new VersionResponse()
                              {
                                  Major = versionNumber.Major,
                                  Minor = versionNumber.Minor,
                                  Build = versionNumber.Build,
                                  Revision = versionNumber.Revision
                              };
        }
        return versionResponse;
    }

    /// <summary>
    /// All three values are copied unchanged. A null ResultDescription or culture name would be
    /// rejected by the generated string setters.
    /// </summary>
    public static SetCultureResponse MapSetCultureResult(SetCultureResult setCultureResult)
    {
        return new SetCultureResponse()
               {
                   ResultDescription = setCultureResult.ResultDescription,
                   Success = setCultureResult.Success,
                   UpdateServiceCultureInfoName = setCultureResult.UpdateServiceCultureInfoName,
               };
    }

    /// <summary>
    /// DatabaseUuid is built from the administration id's byte array, the same way MapEnvironment
    /// builds Environment.DatabaseUuid. The two values therefore compare byte for byte.
    /// </summary>
    private static Notification MapPackageUpdateAvailableToNotification(
        PackageUpdateAvailableNotification packageUpdateAvailable)
    {
        var notification = new Notification()
                           {
                               GeneratedAt = Timestamp.FromDateTime(packageUpdateAvailable.GeneratedAt.ToDateTimeUtc()),
                               SoftwareUpdateAvailable = new SoftwarePackageUpdateAvailableNotification
                                                         {
                                                             DatabaseUuid =
                                                                 ByteString.CopyFrom(packageUpdateAvailable
                                                                                         .AdministrationId.ToByteArray()),
                                                             EnvironmentId = packageUpdateAvailable.EnvironmentId
                                                         }
                           };
        
        // The repeated AvailableUpdates field is filled after construction, keeping source order.
        // An empty list leaves it empty.
        foreach (var availablePackageUpdate in packageUpdateAvailable.AvailablePackageUpdates)
        {
            notification.SoftwareUpdateAvailable.AvailableUpdates.Add(MapAvailableSoftwarePackageUpdate(availablePackageUpdate));
        }

        return notification;
    }

    /// <summary>
    /// Uses the PackageUpdateInfo overload of MapSoftwarePackage. Both InstalledVersion and
    /// AvailableVersion go through MapVersionNumber, so neither may be null.
    /// </summary>
    private static AvailableSoftwarePackageUpdate MapAvailableSoftwarePackageUpdate(PackageUpdateInfo package)
    {
        return new AvailableSoftwarePackageUpdate()
               {
                   SoftwarePackage = MapSoftwarePackage(package),
                   InstalledVersion = MapVersionNumber(package.InstalledVersion),
                   AvailableVersion = MapVersionNumber(package.AvailableVersion)
               };
    }
}
