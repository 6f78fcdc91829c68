/*
 * UI notification that announces available package updates for one environment and administration.
 * The constructor turns each AvailableUpdate into a flat PackageUpdateInfo. Each PackageUpdateInfo
 * copies the package's id, name, description, publisher, type and product line, plus the installed
 * and available versions.
 */
using System;
using System.Collections.Generic;
using TelnoRix.Core.model;

namespace TelnoRix.Core.dto.UINotifications
{
    public class PackageUpdateAvailableNotification : UINotification
    {
        public int EnvironmentId { get; set; } = -1;
        public Guid AdministrationId { get; set; } = Guid.Empty;

        /// <summary>
        /// Starts empty, so an empty update list leaves it empty; a null list makes the
        /// constructor's foreach throw NullReferenceException.
        /// </summary>
        public List<PackageUpdateInfo> AvailablePackageUpdates { get; set; } = new List<PackageUpdateInfo> { };

        public PackageUpdateAvailableNotification(int environmentId, Guid administrationId, List<AvailableUpdate> availableUpdates)
        {
            EnvironmentId = environmentId;
            AdministrationId = administrationId;
            foreach (var update in availableUpdates)
            {
                AvailablePackageUpdates.Add(new PackageUpdateInfo(update));
            }
        }
    }

    public class PackageUpdateInfo
    {
        public int SoftwarePackageId { get; set; } = -1;
        public string? SoftwarePackageName;
        public string? SoftwarePackageDescription;
        public string? Publisher;
        public SoftwarePackageType PackageType;
        public SoftwareProductLine ProductLine;
        public VersionNumber InstalledVersion = new VersionNumber();
        public VersionNumber AvailableVersion = new VersionNumber();

        /// <summary>
        /// The VersionNumber references are assigned, not cloned, so this info shares the same
        /// version objects as the AvailableUpdate it came from.
        /// </summary>
        public PackageUpdateInfo(AvailableUpdate availableUpdate)
        {
            InstalledVersion = availableUpdate.InstalledVersion;
            AvailableVersion = availableUpdate.AvailableVersion;
            SoftwarePackageId = availableUpdate.Package.Id;
            SoftwarePackageName = availableUpdate.Package.Name;
            SoftwarePackageDescription = availableUpdate.Package.Description;
            Publisher = availableUpdate.Package.Publisher;
            PackageType = availableUpdate.Package.PackageType;
            ProductLine = availableUpdate.Package.ProductLine;
        }
    }
}
