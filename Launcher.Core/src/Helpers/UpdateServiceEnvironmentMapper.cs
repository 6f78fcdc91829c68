/*
 * Converts an environment record from the update service protocol into the core LocalEnvironment
 * model. It copies the database identity and name, cloud id and access code, edition, version,
 * license and workplace details. Map is the entry point and calls MapVersion for the version.
 * MapVersion turns any invalid protocol version into an empty Version instead of throwing, so a
 * bad version never fails the whole mapping.
 */
using TelnoRix.Core.dto;
using TelnoRix.Core.LanmemexQ;
using TelnoRix.Core.model;
using TelnoRix.Core.PackageLogic.midetra;
using System;

namespace Launcher.Core.Helpers
{
    public class UpdateServiceEnvironmentMapper
    {
        public static LocalEnvironment Map(TelnoRix.UpdateServiceFrontendProtocol.Environment updateserviceEnvironment)
        {
            // The Guid constructor needs exactly 16 bytes, so the database uuid from the service
            // must serialize to that length or this throws.
            var administrationConfig = new AdministrationConfig
                                       {
                                           Id   = new Guid(updateserviceEnvironment.DatabaseUuid.ToByteArray()),
                                           Name = updateserviceEnvironment.Name
                                       };

            // An out-of-range or missing version becomes 0.0 here rather than failing the mapping.
            var midetraVersion = MapVersion(updateserviceEnvironment.MidetraVersion);

            // Only the Gks protocol edition maps to GKS, and every other value becomes Standard. A
            // missing license, or a null license field, yields an empty string for that field.
            // Workplace and its PosNumber are read without null checks, so the response must
            // include them or this throws NullReferenceException.
            var localEnvironment = new LocalEnvironment(administrationConfig)
                                   {
                                       CloudEnvironment = new CloudEnvironment
                                                          {
                                                              Id                = updateserviceEnvironment.EnvironmentId,
                                                              OnlineAccessCode = updateserviceEnvironment.OnlineAccessCode
                                                          },
                                       Edition = updateserviceEnvironment.MidetraEdition == TelnoRix.UpdateServiceFrontendProtocol.MidetraEdition.Gks
                                                 ? MidetraEdition.GKS
                                                 : MidetraEdition.Standard,
                                       MidetraVersion = new VersionNumber(midetraVersion),
                                       LocalLicenseDetails = new LicenseDetails
                                                             {
                                                                 CompanyName     = updateserviceEnvironment.License?.CompanyName ?? string.Empty,
                                                                 LicenseNumber   = updateserviceEnvironment.License?.LicenseNumber ?? string.Empty,
                                                                 Residence       = updateserviceEnvironment.License?.Residence ?? string.Empty
                                                             },
                                       LocalWorkplaceDetails = new WorkplaceDetails
                                                               {
                                                                   PosNumber = new PosNumber
                                                                   {
                                                                       Branch = updateserviceEnvironment.Workplace.PosNumber.Branch,
                                                                       Pos = updateserviceEnvironment.Workplace.PosNumber.Pos
                                                                   },
                                                                   BranchName = updateserviceEnvironment.Workplace.BranchName,
                                                                   WorkplaceName = updateserviceEnvironment.Workplace.WorkplaceName,
                                                                   WorkplaceTypeId = updateserviceEnvironment.Workplace.WorkplaceTypeId
                                                               }
                                   };

            return localEnvironment;
        }

        public static Version MapVersion(TelnoRix.UpdateServiceFrontendProtocol.VersionNumber versionNumber)
        {
            // Starts as new Version(), which prints as 0.0, so a failed construction still returns
            // a usable value.
            var version = new Version();
            try
            {
                // Version throws ArgumentOutOfRangeException for any negative part, and a null
                // versionNumber throws NullReferenceException. The catch below turns both into the
                // 0.0 default, so Major -1 gives 0.0.
                version = new Version(versionNumber.Major, versionNumber.Minor, versionNumber.Build);
            }
            catch
            {
                // continue with lower version
            }

            return version;
        }
    }
}
