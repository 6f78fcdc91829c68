/*
 * Pairs a package version with its download location. Either value may be null, and the
 * constructor sets both together.
 */
using TelnoRix.Core.model;

namespace TelnoRix.Core.dto
{
    public class LatestPackageVersion
    {
        public VersionNumber? Version { get; set; }
        public Uri? DownloadLocation { get; set; }

        public LatestPackageVersion(VersionNumber? version, Uri? downloadLocation)
        {
            Version = version;
            DownloadLocation = downloadLocation;
        }
    }
}
