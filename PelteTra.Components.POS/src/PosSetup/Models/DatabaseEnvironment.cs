/*
 * One selectable database setup: the configuration, the file format it came from, and cloud,
 * licence, version and workplace details.
 */
using System.Text.Json.Serialization;

namespace PelteTra.Components.POS.PosSetup.Models
{
    public class DatabaseEnvironment
    {
        /// <summary>
        /// Both readers set this to -1. HasValidCloudEnvironmentId is a separate flag and is not
        /// derived from this value here.
        /// </summary>
        public long CloudEnvironmentId { get; set; }

        public bool HasValidCloudEnvironmentId { get; set; }

        public ConfigurationFileType ConfigurationFileType { get; set; }

        public DatabaseConfiguration DatabaseConfiguration { get; set; } = new DatabaseConfiguration();

        public string LicenseDescription { get; set; } = "";

        public Version MidetraVersion { get; set; } = new Version(0, 0, 0);

        public WorkplaceDetails Workplace { get; set; } = new WorkplaceDetails();

    }
}
