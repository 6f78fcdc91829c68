/*
 * Links a SoftwarePackage and its download URL with the installed and available versions. Both
 * versions start empty, and the constructor leaves them untouched.
 */
using TelnoRix.Core.dto;

namespace TelnoRix.Core.model
{
    public class AvailableUpdate
    {
        public SoftwarePackage Package { get; set; }
        public Uri DownloadUrl { get; set; }
        public VersionNumber InstalledVersion { get; set; } = new VersionNumber();
        public VersionNumber AvailableVersion { get; set; } = new VersionNumber();
        
        public AvailableUpdate(SoftwarePackage package, Uri downloadUrl)
        {
            Package = package;
            DownloadUrl = downloadUrl;
        }
    }
}
